/*
 * Handles an inventory count request. The XML is parsed into PARA, and the warehouse, equipment
 * type, task number and location list go to START_INVENTORYTASK together with the raw request XML.
 * The finally block serializes a DATA reply with the result flag and message, so a parse failure
 * or caught exception still gives the caller XML with the fail flag.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelraLix.WCS {
    public class startInventoryTask : HouseBase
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
                set { _wh_id=value; }
            }

            ///<summary>
			///设备类型
			///</summary>
            private string _equip_type;
            public string EQUIP_TYPE
            {
                get { return _equip_type; } 
                set { _equip_type=value; }
            }

            ///<summary>
			///任务编号
			///</summary>
            private string _task_no;
            public string TASK_NO
            {
                get { return _task_no; } 
                set { _task_no=value; }
            }

            ///<summary>
			///盘点库位编号
			///</summary>
            private List<LOCATION> _loc_list;
            /// <summary>
            /// Each location is read as a LOC element nested in LOC_LIST, matching the in and out
            /// task requests.
            /// </summary>
            [XmlArrayItem(ElementName = "LOC")]
            public List<LOCATION> LOC_LIST
            {
                get { return _loc_list; } 
                set { _loc_list=value; }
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

        public startInventoryTask()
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

                    // Returning from try still runs finally, which reports this message with the
                    // fail flag.
                    return bRet;
                }

                bRet = START_INVENTORYTASK(_inPara.WH_ID, _inPara.EQUIP_TYPE, _inPara.TASK_NO, _inPara.LOC_LIST, sXmlIn, out sState);

            }

            catch (Exception ex)
            {
                bRet = false;

                // Any exception, from parsing or from the callee, is reported through its message.
                sState = ex.Message;
            }
            finally
            {
                if (bRet)
                {
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Success.ToString("d");
                }
                else
                {
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Fail.ToString("d");
                }

                _outPara.ERROR_INFO = sState;

                // The shared DATA object has its flag and message overwritten before each
                // serialization, so a reply never carries an earlier call's flag or message.
                sXmlOut = Serializer(_outPara);
            }

            return bRet;
        }
    }
}
