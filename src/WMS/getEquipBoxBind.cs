/*
 * Looks up through WMS the box location bound to a bar code for a task. Request and reply follow
 * the same Notify pattern as the other WMS classes, and BOX_LOC_NO is the only reply field.
 */
using System;

namespace SelraLix.WMS
{
    public class getEquipBoxBind:PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getEquipBoxBind()
        {
            _inPara = new PARA();
        }
        public bool Notify(string TASK_NO, string BAR_CODE, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;
            try
            {
                // _inPara is created once and reused, and every one of its four fields is
                // overwritten here before serialization, so no value from a previous call reaches
                // the request.
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                _inPara.BAR_CODE = BAR_CODE;
                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getEquipBoxBind(sXmlIn, out sXmlOut);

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
                // Any exception ends here with false and the exception message in sResult,
                // including a reply that cannot be deserialized or that lacks RESULT_FLAG.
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
            private string _barcode;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string BAR_CODE { get { return _barcode; } set { _barcode = value; } }
        }

        [Serializable]
        public class DATA : OutPara
        {
            private string _box_loc_no;

            /// <summary>
            /// getWCS_LOC_NO runs as the reply is read, so the stored value is already converted.
            /// </summary>
            public string BOX_LOC_NO { get { return _box_loc_no; } set { _box_loc_no = getWCS_LOC_NO(value); } }
        }
    }
}
