/*
 * Handles a box inventory check request. The XML is parsed into PARA, and the warehouse, task
 * number and list of locations to check go to START_BOXINVTASK with the raw request XML. Whether
 * the call succeeds, parsing fails or an exception is caught, the finally block serializes a DATA
 * reply with the result flag and message.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelraLix.WCS {
    public class startBoxInvTask : HouseBase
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

            private string _equip_type;

            ///<summary>
			///任务号
			///</summary>
            private string _task_no;
            public string TASK_NO
            {
                get { return _task_no; } 
                set { _task_no = value; }
            }

            ///<summary>
			///点检库位
			///</summary>
            private List<LOC_BoxInvTask> _loc_list;
            /// <summary>
            /// Each list entry is read and written as a LOC element inside LOC_LIST, using the
            /// LOC_BoxInvTask type rather than LOCATION.
            /// </summary>
            [XmlArrayItem(ElementName = "LOC")]
            public List<LOC_BoxInvTask> LOC_LIST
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

        public startBoxInvTask()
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

                    // Returning still runs finally, so the caller gets a fail reply carrying this
                    // message.
                    return bRet;
                }

                // bRet and sState come straight from the callee. An exception thrown there is
                // turned into a fail reply by the catch.
                bRet = START_BOXINVTASK(_inPara.WH_ID, _inPara.TASK_NO, _inPara.LOC_LIST, sXmlIn, out sState);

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
