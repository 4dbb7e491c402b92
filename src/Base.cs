/*
 * Provides shared helpers: an empty input class, an output class with a result flag and error
 * text, XML (de)serialization that forwards to XmlSerialization, a logger, and two static
 * converters between a numeric slot index and a row-x-y slot code. Both converters use 162 slots
 * per row and 6 per x, so for indexes of 1 and up each one maps the other's result back to the
 * same number.
 */
using System;
using CommonClassLib;

namespace SelraLix
{
    public class Base
    {
        private static int MAX_X = 15;
        private static int MAX_Y = 4;


        public class InPara
        {
            public InPara()
            {

            }
        }

        //出参基类
        public class OutPara
        {
            public OutPara() { }
            private string _result_flag;
            private string _error_info;

            /// <summary>
            /// 操作结果
            /// </summary>
            public string RESULT_FLAG
            {
                get { return _result_flag; }
                set { _result_flag = value; }
            }

            /// <summary>
            /// 错误描述
            /// </summary>
            public string ERROR_INFO
            {
                get { return _error_info; }
                set { _error_info = value; }
            }
        }

        public T DeSerialize<T>(string xml)
        {
            return XmlSerialization.DeSerialize<T>(xml);
        }

        public string Serializer<T>(T t)
        {
            return XmlSerialization.Serializer<T>(t);
        }

        /// <summary>
        /// The initializer runs inside Base's constructor, so the logger is named after Base even
        /// on a subclass instance.
        /// </summary>
        public log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static string GetWarehouseIndex()
        {
            return StaticClass.GetWarehouseIndex();
        }

        public static string getWCS_LOC_NO(string WMS_LOC_NO)//自动化立体库库位编码转换WCS库位编码  XX-XX-XX
        {
            if (WMS_LOC_NO == "")
                return "";
            var iwms_index = 0;

            int.TryParse(WMS_LOC_NO, out iwms_index);

            // Each row holds 27 x positions of 6 y slots. Example: 170 gives row 169/162+1=2, x
            // 7/6+1=2 and y 1+1=2, so the result is 02-02-02.
            int row = (iwms_index - 1) / 162 + 1;
            int x = (iwms_index - 1) % 162 / 6 + 1;
            int y = (iwms_index - 1) % 6 + 1;

            return string.Format("{0:D2}-{1:D2}-{2:D2}", row, x, y);
        }

        public static string getWMS_LOC_NO(string WCS_LOC_NO)//自动化立体库库位编码转换WMS库位编码   XXX
        {
            if (WCS_LOC_NO == "")
                return "";
            int row = int.Parse(WCS_LOC_NO.Split('-')[0]);
            int x = int.Parse(WCS_LOC_NO.Split('-')[1]);
            int y = int.Parse(WCS_LOC_NO.Split('-')[2]);

            // Reverses the split: 02-02-02 gives 162+6+1+1=170, padded to at least three digits.
            int wms_index = (row - 1) * 162 + (x - 1) * 6 + (y - 1) + 1;
            return string.Format("{0:D3}", wms_index);
        }
    }
}
