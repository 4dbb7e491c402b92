/*
 * Handles an arrange request for a list of storage locations. The XML is parsed into PARA, and the
 * warehouse, equipment type, task number, arrange type and location list go to STARTARRANGETASK
 * together with the raw request XML. The flag and message from that call, or from a parse failure
 * or caught exception, are serialized into a DATA reply in the finally block.
 */
using System;
using System.Collections.Generic;

namespace SelraLix.WCS {
    public class startArrangeTask : HouseBase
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
			///整理类型
			///</summary>
            private string _arrange_type;
            public string ARRANGE_TYPE
            {
                get { return _arrange_type; } 
                set { _arrange_type=value; }
            }

            ///<summary>
			///整理库位编号
			///</summary>
            private List<LOCATION> _loc_list;
            /// <summary>
            /// Has no XmlArrayItem name, so XmlSerializer expects each entry under the element name
            /// of its type, unlike the LOC entries of the other task requests.
            /// </summary>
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

        public startArrangeTask()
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

                // The unparsed sXmlIn is passed along with the parsed fields, so the callee gets
                // the request exactly as received.
                bRet = STARTARRANGETASK(_inPara.WH_ID, _inPara.EQUIP_TYPE, _inPara.TASK_NO, _inPara.ARRANGE_TYPE, _inPara.LOC_LIST, sXmlIn, out sState);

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
                    // Format "d" gives the numeric enum value as text.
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
