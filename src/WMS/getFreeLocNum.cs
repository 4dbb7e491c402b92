/*
 * Asks WMS for free location counts per lane in a warehouse. Unlike most classes here, the caller
 * supplies WH_ID, and the request carries only the warehouse and a new operation number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace SelraLix.WMS
{
    public class getFreeLocNum : PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getFreeLocNum()
        {
            _inPara = new PARA();
        }

        public bool Notify(string WH_ID, string TASK_NO, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                // Both PARA fields are set on every call, so the reused _inPara carries over no
                // old values.
                _inPara.WH_ID = WH_ID;
                _inPara.OPER_NO = GetOperNo();
                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getFreeLocNum(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
                    // Success requires RESULT_FLAG to equal the numeric text of
                    // RESULT_FLAG.Success; the caller then reads the lanes from the XML in
                    // sResult.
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
            private string _oper_no;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }
        }

        [Serializable]
        public class DATA : OutPara
        {
            private List<LANE> _lane_list;

            /// <summary>
            /// XmlArrayItem makes each list entry an element named LANE inside LANE_LIST; each
            /// entry is the LANE class nested in PlatformBase.
            /// </summary>
            [XmlArrayItem(ElementName = "LANE")]
            public List<LANE> LANE_LIST { get { return _lane_list; } set { _lane_list = value; } }
        }
    }
}
