/*
 * Handles a pack request. The XML is parsed into PARA, and its task number and box barcode go to
 * PACKTASK in the base class. The outcome is serialized as a DATA reply that holds the result flag
 * and message. The reply is built in the finally block, so a parse failure or a caught exception
 * still yields XML with the fail flag.
 */
using System;

namespace SelraLix.WCS {
    public class packTask : HouseBase
    {

        [Serializable]
        public class PARA 
        {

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
			///箱条码
			///</summary>
            private string _box_bar_code;
            public string BOX_BAR_CODE
            {
                get { return _box_bar_code; } 
                set { _box_bar_code=value; }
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

        public packTask()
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

                    // The finally block still runs after this return and reports the failure.
                    return bRet;
                }

                bRet = PACKTASK(_inPara.TASK_NO, _inPara.BOX_BAR_CODE,out sState);

            }

            catch (Exception ex)
            {
                bRet = false;

                // Any exception, including one from PACKTASK, becomes a fail reply carrying the
                // exception message.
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

                // sXmlOut is written here, replacing the empty string set at entry.
                sXmlOut = Serializer(_outPara);
            }

            return bRet;
        }
    }
}
