/*
 * Tells WMS that a task is starting. Notify sends the warehouse and task supplied by the caller
 * with a new operation number, and succeeds when RESULT_FLAG in the reply matches the success
 * value.
 */
using System;

namespace SelraLix.WMS
{
    public class taskStart:PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public taskStart()
        {
            _inPara = new PARA();
        }

        public bool Notify(string WH_ID,string TASK_NO,out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                // Unlike the classes that call GetWarehouseIndex, this class sends whatever
                // warehouse the caller passes.
                _inPara.WH_ID = WH_ID;
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                string sXmlIn = Serializer<PARA>(_inPara);
                // If this call itself fails, sResult stays empty and the failure text appears only
                // in the log.
                bRet = taskStart(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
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

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

        }

        /// <summary>
        /// Declares nothing beyond OutPara and gives DeSerialize a concrete type for this reply.
        /// </summary>
        [Serializable]
        public class DATA : OutPara
        {

        }

    }
}
