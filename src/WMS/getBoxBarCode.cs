/*
 * Asks WMS for box bar code data for a task and an item bar code. Notify fills a reused PARA,
 * serializes it, sends it through the inherited getBoxBarCode wrapper and checks RESULT_FLAG in
 * the reply.
 */
using log4net;
using System;
namespace SelraLix.WMS
{
    public class getBoxBarCode:PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getBoxBarCode()
        {
            _inPara = new PARA();
        }
        public bool Notify(string TASK_NO,string BAR_CODE, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                // WH_ID comes from GetWarehouseIndex and OPER_NO from GetOperNo, so each call
                // carries a new operation number even when TASK_NO repeats.
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                _inPara.BAR_CODE = BAR_CODE;
                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getBoxBarCode(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
                    // ToString("d") gives the enum's numeric value as text, so the reply must
                    // carry that number and not the name Success. A failing flag still returns the
                    // reply XML in sResult for the caller to inspect.
                    bRet = (_outPara.RESULT_FLAG.Equals(Enum.RESULT_FLAG.Success.ToString("d")));
                    sResult = sXmlOut;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                bRet = false;
                sResult = ex.Message;
            }
            return bRet;
        }

        [Serializable]
        public class PARA : InPara
        {
            private string _wh_id;
            private string _task_no;
            private string _oper_no;
            private string _bar_code;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string BAR_CODE { get { return _bar_code; } set { _bar_code = value; } }
        }

        [Serializable]
        public class DATA : OutPara
        {
            private string _box_bar_code;


            public string BOX_BAR_CODE { get { return _box_bar_code; } set { _box_bar_code = value; } }
        }
    }
}
