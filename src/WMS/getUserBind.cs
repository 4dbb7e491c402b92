/*
 * Asks WMS which users are bound to a box bar code for a task. The reply lists BIND entries that
 * hold a bar code with USER_NO, USER_NAME and USER_ADD values. Notify follows the shared pattern:
 * it fills the reused PARA, serializes it, calls the inherited getUserBind wrapper and checks
 * RESULT_FLAG.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace SelraLix.WMS
{
    public class getUserBind:PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getUserBind()
        {
            _inPara = new PARA();
        }
        public bool Notify(string TASK_NO, string BOX_BARCODE, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                // OPER_NO is generated again on each call, so two lookups for the same box and
                // task still carry different operation numbers.
                _inPara.OPER_NO = GetOperNo();
                _inPara.BOX_BAR_CODE = BOX_BARCODE;
                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getUserBind(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
                    // Only RESULT_FLAG decides success, so an empty or absent BINDS list still
                    // returns true.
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
            private string _box_bar_code;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string BOX_BAR_CODE { get { return _box_bar_code; } set { _box_bar_code = value; } }
        }

        /// <summary>
        /// One binding row in the reply; all four values are strings kept as received.
        /// </summary>
        [Serializable]
        public class BIND
        {
            private string _bar_code;
            private string _user_no;
            private string _user_name;
            private string _user_add;

            public string BAR_CODE { get { return _bar_code; } set { _bar_code = value; } }

            public string USER_NO { get { return _user_no; } set { _user_no = value; } }

            public string USER_NAME { get { return _user_name; } set { _user_name = value; } }

            public string USER_ADD { get { return _user_add; } set { _user_add = value; } }
        }

        [Serializable]
        public class DATA : OutPara
        {
            private List<BIND> _sbind;

            /// <summary>
            /// With no XmlArrayItem attribute, XmlSerializer names each list entry after its type,
            /// BIND, inside a BINDS element.
            /// </summary>
            public List<BIND> BINDS { get { return _sbind; } set { _sbind = value; } }

        }
    }
}
