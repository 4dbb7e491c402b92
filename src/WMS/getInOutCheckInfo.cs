/*
 * Sends an in/out check request to WMS for a task, a location and sets of box and item bar codes.
 * It receives per-box details such as type, last-box, restack and repick values, an output mode
 * and a label. Notify fills the reused PARA, serializes it, calls the inherited getInOutCheckInfo
 * wrapper, and counts the call as a success only when RESULT_FLAG matches the success value.
 */
using System;
namespace SelraLix.WMS
{
    public class getInOutCheckInfo : PlatformBase
    {
        PARA _inPara;
        DATA _outPara;
        public getInOutCheckInfo()
        {
            _inPara = new PARA();
        }
        public bool Notify(string TASK_NO, string IO_FLAG, string LOC_NO, string BOX_BAR_CODES, string BAR_CODES, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;

            try
            {
                // Only LOC_NO is changed when it is assigned, through getWMS_LOC_NO in its setter;
                // the other fields are sent as they were passed.
                _inPara.WH_ID = GetWarehouseIndex();
                _inPara.TASK_NO = TASK_NO;
                _inPara.OPER_NO = GetOperNo();
                _inPara.IO_FLAG = IO_FLAG;
                // BOX_BAR_CODES and BAR_CODES are plain strings that pass through unchanged;
                // Notify does no splitting or joining of codes.
                _inPara.BOX_BAR_CODES = BOX_BAR_CODES;
                _inPara.BAR_CODES = BAR_CODES;
                _inPara.LOC_NO = LOC_NO;

                string sXmlIn = Serializer<PARA>(_inPara);
                bRet = getInOutCheckInfo(sXmlIn, out sXmlOut);

                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);
                    // When the flag does not report success, Notify still returns the reply XML in
                    // sResult, so the caller can inspect the reply.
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
            private string _io_flag;
            private string _box_bar_codes;
            private string _bar_codes;
            private string _loc_no;

            public string WH_ID { get { return _wh_id; } set { _wh_id = value; } }

            public string TASK_NO { get { return _task_no; } set { _task_no = value; } }

            public string OPER_NO { get { return _oper_no; } set { _oper_no = value; } }

            public string IO_FLAG { get { return _io_flag; } set { _io_flag = value; } }

            public string BOX_BAR_CODES { get { return _box_bar_codes; } set { _box_bar_codes = value; } }

            public string BAR_CODES { get { return _bar_codes; } set { _bar_codes = value; } }

            /// <summary>
            /// Callers pass the location unconverted; this setter applies getWMS_LOC_NO before the
            /// value is stored and serialized.
            /// </summary>
            public string LOC_NO { get { return _loc_no; } set { _loc_no = getWMS_LOC_NO(value); } }

        }

        [Serializable]
        public class DATA : OutPara
        {
            /// <summary>
            /// All reply fields are kept as strings, including counts and flags such as REPICK_NUM
            /// and IS_LASTBOX, and nothing here converts them.
            /// </summary>
            private string _box_type;
            private string _is_lastbox;
            private string _is_restack;
            private string _is_det;
            private string _repick_num;
            private string _repick_array;
            private string _out_mode;

            private string _box_lable;
            private string _box_num;

            public string BOX_TYPE { get { return _box_type; } set { _box_type = value; } }

            public string IS_LASTBOX { get { return _is_lastbox; } set { _is_lastbox = value; } }

            public string IS_RESTACK { get { return _is_restack; } set { _is_restack = value; } }

            public string IS_DET { get { return _is_det; } set { _is_det = value; } }

            public string REPICK_NUM { get { return _repick_num; } set { _repick_num = value; } }

            public string REPICK_ARRAY { get { return _repick_array; } set { _repick_array = value; } }

            public string OUT_MODE { get { return _out_mode; } set { _out_mode = value; } }

            public string BOX_LABLE { get { return _box_lable; } set { _box_lable = value; } }

            public string BOX_NUM { get { return _box_num; } set { _box_num = value; } }
        }
    }
}
