/*
 * Reports stack in/out detail to WMS. Notify sends the warehouse from GetWarehouseIndex, the task,
 * a new operation number, an IO_FLAG and a location, and succeeds only when RESULT_FLAG in the
 * reply matches the success value.
 */
using System;
namespace SelraLix.WMS
{
    public class uploadStackIODet : PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public uploadStackIODet()
        {
            _inPara = new PARA();
        }

        public bool Notify(string TASK_NO, string IO_FLAG, string LOC_NO, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                // IO_FLAG passes through as a string, and this class does not check its value.
                _inPara.IO_FLAG = IO_FLAG;
                _inPara.LOC_NO = LOC_NO;

                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = uploadStackIODet(sXmlIn, out sXmlOut);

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
                // Exceptions from serializing the request or parsing the reply end here with false
                // and the message in sResult; InvokePlatForm has already caught any transport
                // exceptions.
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
            private string _io_flag;
            private string _loc_no;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string IO_FLAG { get { return _io_flag; } set { _io_flag = value; } }

            /// <summary>
            /// The setter converts with getWMS_LOC_NO, so callers give the unconverted location and
            /// the converted one is serialized.
            /// </summary>
            public string LOC_NO { get { return _loc_no; } set { _loc_no = getWMS_LOC_NO(value); } }

        }

        /// <summary>
        /// Adds no fields, so the reply is checked only for the inherited RESULT_FLAG.
        /// </summary>
        [Serializable]
        public class DATA : OutPara
        {

        }
    }
}
