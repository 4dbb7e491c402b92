/*
 * Asks WMS for an empty box position. Notify sends the warehouse, the task, a new operation number
 * and a location, and when the flag reports success it returns the reply XML, which holds LOC_NO,
 * in sResult.
 */
using System;
namespace SelraLix.WMS
{
    public class getEmptyBoxPos:PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getEmptyBoxPos()
        {
            _inPara = new PARA();
        }
        public bool Notify(string TASK_NO, string BOX_LOC_NO, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                _inPara.BOX_LOC_NO = BOX_LOC_NO;
                string sXmlIn = Serializer<PARA>(_inPara);
                // When this call returns false, sResult is left empty and the error text appears
                // only in the log that InvokePlatForm writes.
                bRet = getEmptyBoxPos(sXmlIn, out sXmlOut);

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
            private string _box_loc_no;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            /// <summary>
            /// The conversion runs in the setter, so callers pass the location unconverted and the
            /// getWMS_LOC_NO result is what gets serialized.
            /// </summary>
            public string BOX_LOC_NO { get { return _box_loc_no; } set { _box_loc_no = getWMS_LOC_NO(value); } }
        }

        [Serializable]
        public class DATA : OutPara
        {
            private string _loc_no;


            /// <summary>
            /// Deserialization assigns through this setter, so getWCS_LOC_NO is applied while the
            /// reply is read and LOC_NO already holds the converted location afterward.
            /// </summary>
            public string LOC_NO { get { return _loc_no; } set { _loc_no = getWCS_LOC_NO(value); } }
        }
    }
}
