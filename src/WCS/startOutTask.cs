/*
 * Handles an outbound task request. The XML is parsed into PARA, and the warehouse, equipment
 * type, task number, platform, in/out type, IS_PAST and location list go to START_OUTTASK together
 * with the raw request XML. The call's flag and message, or those of a parse failure or caught
 * exception, are serialized into a DATA reply in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelraLix.WCS {
    public class startOutTask : HouseBase
    {

        [Serializable]
        public class PARA
        {

            ///<summary>
			///仓储中心编码
			///</summary>
            private string _wh_id;
            public string WH_ID
            {
                get { return _wh_id; }
                set { _wh_id = value; }
            }


            //<summary>
            //出入库类型(1-出库2-入库)
            //</summary>
            private string _io_wh_sort_code;
            /// <summary>
            /// Passed to START_OUTTASK unchanged, as the string given in the request.
            /// </summary>
            public string IO_WH_SORT_CODE
            {
                get { return _io_wh_sort_code; }
                set { _io_wh_sort_code = value; }
            }

            ///<summary>
            ///设备类型
            ///</summary>
            private string _equip_type;
            public string EQUIP_TYPE
            {
                get { return _equip_type; }
                set { _equip_type = value; }
            }

            ///<summary>
            ///任务编号
            ///</summary>
            private string _task_no;
            public string TASK_NO
            {
                get { return _task_no; }
                set { _task_no = value; }
            }

            ///<summary>
            ///月台编号
            ///</summary>
            private string _platform_no;
            public string PLATFORM_NO
            {
                get { return _platform_no; }
                set { _platform_no = value; }
            }

            ///<summary>
            ///是否凸起托（0-否1-是）
            ///</summary>
            private string _is_past;
            /// <summary>
            /// Stays a string, and the 0/1 value is passed to START_OUTTASK without conversion.
            /// </summary>
            public string IS_PAST
            {
                get { return _is_past; }
                set { _is_past = value; }
            }

            ///<summary>
            ///出入库库位编号
            ///</summary>
            private List<LOCATION> _loc_list;
            /// <summary>
            /// XmlSerializer reads each location as a LOC element inside LOC_LIST.
            /// </summary>
            [XmlArrayItem(ElementName = "LOC")]
            public List<LOCATION> LOC_LIST
            {
                get { return _loc_list; }
                set { _loc_list = value; }
            }

        }

        [Serializable]
        public class DATA : Base.OutPara
        {

            public DATA()
            {

            }
        }

        private PARA _inPara;
        private DATA _outPara;

        public startOutTask()
        {
            _outPara = new DATA();
        }

        public bool Notify(string sXmlIn, out string sXmlOut)
        {
            bool bRet = true;
            string sState = string.Empty;
            sXmlOut = string.Empty;
            try
            {
                _inPara = DeSerialize<PARA>(sXmlIn);

                bRet = (_inPara != null);

                if (!bRet)
                {
                    sState = string.Format("入参错误（格式错误）");

                    // The finally block still runs and serializes the fail reply with this
                    // message.
                    return bRet;
                }

                // The call order differs from PARA's: IO_WH_SORT_CODE is passed after PLATFORM_NO,
                // not second. Keep positions in step with START_OUTTASK when adding fields.
                bRet = START_OUTTASK(_inPara.WH_ID, _inPara.EQUIP_TYPE, _inPara.TASK_NO, _inPara.PLATFORM_NO, _inPara.IO_WH_SORT_CODE, _inPara.IS_PAST, _inPara.LOC_LIST, sXmlIn, out sState);

            }

            catch (Exception ex)
            {
                bRet = false;

                sState = ex.Message;
            }
            finally
            {
                if (bRet)
                {
                    // Format "d" writes the enum's numeric value as text.
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Success.ToString("d");
                }
                else
                {
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Fail.ToString("d");
                }

                _outPara.ERROR_INFO = sState;

                sXmlOut = Serializer(_outPara);
            }

            return bRet;
        }
    }
}
