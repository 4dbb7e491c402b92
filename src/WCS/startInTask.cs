/*
 * Handles an inbound task request. The XML is parsed into PARA, and START_INTASK is first called
 * with the quantity alone. It is then called with the warehouse, equipment type, task number,
 * platform, in/out type, location list, single-pallet standard and raw XML. Only the second call
 * decides success. Its flag and message, or those of a parse failure or caught exception, are
 * serialized into a DATA reply in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelraLix.WCS
{
    public class startInTask : HouseBase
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
            ///出入库类型(1-出库2-入库)
            ///</summary>
            private string _io_wh_sort_code;
            public string IO_WH_SORT_CODE
            {
                get { return _io_wh_sort_code; }
                set { _io_wh_sort_code = value; }
            }

            ///<summary>
            ///托盘单件标准
            ///</summary>
            private string _single_standard;
            public string SINGLE_STANDARD
            {
                get { return _single_standard; }
                set { _single_standard = value; }
            }

            /// <summary>
            /// Kept as text and passed as-is to the single-argument START_INTASK call.
            /// </summary>
            private string _qty;
            public string QTY
            {
                get { return _qty; }
                set { _qty = value; }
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

        public startInTask()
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

                    // The finally block still runs, so this message goes out with the fail flag.
                    return bRet;
                }
                // Runs before the main call, and its return value is not used. An exception from
                // it skips the main call and produces a fail reply through the catch.
                START_INTASK(_inPara.QTY);

                // Argument order differs from PARA's: the location list comes before
                // SINGLE_STANDARD, and the raw sXmlIn follows both. Keep positions in step with
                // START_INTASK when adding fields.
                bRet = START_INTASK(_inPara.WH_ID, _inPara.EQUIP_TYPE, _inPara.TASK_NO, _inPara.PLATFORM_NO, _inPara.IO_WH_SORT_CODE, _inPara.LOC_LIST, _inPara.SINGLE_STANDARD, sXmlIn, out sState);
            }

            catch (Exception ex)
            {
                bRet = false;

                // The exception message becomes ERROR_INFO in the reply.
                sState = ex.Message;
            }
            finally
            {
                if (bRet)
                {
                    // Format "d" writes the numeric enum value, not its name.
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
