/*
 * Asks WMS for a location for a pallet in a given lane of a task and returns LOC_NO. It follows
 * the shared Notify pattern and sends the warehouse from GetWarehouseIndex and a new operation
 * number with each request.
 */
using System;
namespace SelraLix.WMS
{
    public class getInStackLocation : PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getInStackLocation()
        {
            _inPara = new PARA();
        }

        public bool Notify(string TASK_NO,string PALLET_CODE,string LANE_NO, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                _inPara.PALLET_CODE = PALLET_CODE;
                // LANE_NO is sent as given, without the location conversion that is applied to
                // LOC_NO in the reply.
                _inPara.LANE_NO = LANE_NO;
                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getInStackLocation(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
                    // Success means RESULT_FLAG equals RESULT_FLAG.Success written as its numeric
                    // value; any other flag returns false with the reply XML still in sResult.
                    bRet = (_outPara.RESULT_FLAG.Equals(Enum.RESULT_FLAG.Success.ToString("d")));
                    sResult = sXmlOut;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                // Exceptions from serializing the request or reading the reply end here as false,
                // with the message in sResult.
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
            private string _pallet_code;
            private string _lane_no;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string PALLET_CODE { get { return _pallet_code; } set { _pallet_code = value; } }

            public string LANE_NO { get { return _lane_no; } set { _lane_no = value; } }


        }

        [Serializable]
        public class DATA : OutPara
        {
            private string _loc_no;


            /// <summary>
            /// Whenever the reply is read into this property, the value passes through
            /// getWCS_LOC_NO first.
            /// </summary>
            public string LOC_NO { get { return _loc_no; } set { _loc_no = getWCS_LOC_NO(value); } }
        }

    }
}
