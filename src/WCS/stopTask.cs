/*
 * Handles a stop request. The XML is parsed into PARA, the task number is passed to STOPTASK in
 * the base class, and the outcome is serialized into a DATA reply holding the result flag and
 * message. The reply is built in the finally block, so a parse failure or caught exception still
 * returns XML with the fail flag.
 */
using System;

namespace SelraLix.WCS {
    public class stopTask : HouseBase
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
			///任务编号
			///</summary>
            private string _task_no;
            public string TASK_NO
            {
                get { return _task_no; } 
                set { _task_no=value; }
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

        public stopTask()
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

                    // This return still runs finally, which sends the fail flag with this message.
                    return bRet;
                }

                // STOPTASK fills sState, which becomes ERROR_INFO in the reply whether it succeeds
                // or not.
                bRet = STOPTASK(_inPara.TASK_NO,out sState);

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
