/*
 * Sends a device exception report outward, the reverse direction of the WCS handlers. Notify fills
 * PARA from its arguments plus the warehouse id and operator number, serializes it, and passes the
 * XML to the uploadWhExceptionInfo call on this object. It then parses the reply as DATA. Success
 * needs both a true call result and a reply RESULT_FLAG equal to the success value.
 */
using System;

namespace SelraLix.WMS {
    public class uploadWhExceptionInfo : PlatformBase {
        [Serializable]
        public class PARA : Base.InPara
        {
            ///<summary>
			///仓储中心编码
			///</summary>
            private string _wh_id;
            public string WH_ID
            {
                get { return _wh_id; } 
                set { _wh_id=value; }
            }

            ///<summary>
			///操作人账号
			///</summary>
            private string _oper_no;
            public string OPER_NO
            {
                get { return _oper_no; } 
                set { _oper_no=value; }
            }

            ///<summary>
			///出问题的设备编号
			///</summary>
            private string _device_no;
            public string DEVICE_NO
            {
                get { return _device_no; } 
                set { _device_no=value; }
            }

            ///<summary>
			///出问题的设备名称
			///</summary>
            private string _device_name;
            public string DEVICE_NAME
            {
                get { return _device_name; } 
                set { _device_name=value; }
            }

            ///<summary>
			///错误信息
			///</summary>
            private string _exception_msg;
            public string EXCEPTION_MSG
            {
                get { return _exception_msg; } 
                set { _exception_msg=value; }
            }

            ///<summary>
			///发生时间
			///</summary>
            private string _exception_time;
            public string EXCEPTION_TIME
            {
                get { return _exception_time; } 
                set { _exception_time=value; }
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
        /// <summary>
        /// Set only when the upload call returns true, and holds the parsed reply.
        /// </summary>
        private DATA _outPara;

        public uploadWhExceptionInfo()
        {
            // One PARA is made per object, and its fields are overwritten on every Notify.
            _inPara = new PARA();
        }

        public bool Notify(string DEVICE_NO, string DEVICE_NAME, string EXCEPTION_MSG, string EXCEPTION_TIME, out string sResult)
        {
            bool bRet = true;
            sResult = string.Empty;
            string sXmlOut = string.Empty;
            string sXmlIn;
            try
            {
                _inPara.WH_ID = Base.GetWarehouseIndex();
                _inPara.OPER_NO = GetOperNo();
                _inPara.DEVICE_NO = DEVICE_NO;
                _inPara.DEVICE_NAME = DEVICE_NAME;
                _inPara.EXCEPTION_MSG = EXCEPTION_MSG;
                // The time is forwarded as the caller's string, with no formatting applied here.
                _inPara.EXCEPTION_TIME = EXCEPTION_TIME;

                sXmlIn = Serializer(_inPara);

                bRet = this.uploadWhExceptionInfo(sXmlIn, out sXmlOut);

                // If the call returns false, sResult stays empty and false is returned without
                // reading a reply.
                if (bRet)
                {
                    _outPara = DeSerialize<DATA>(sXmlOut);

                    // If DeSerialize yields null or the flag is null, the resulting
                    // NullReferenceException is caught and reported as a failure.
                    bRet = _outPara.RESULT_FLAG.Equals(Enum.RESULT_FLAG.Success.ToString("d"));

                    // The raw reply XML is returned whether the flag showed success or failure.
                    sResult = sXmlOut;
                }
            }
            catch (Exception ex)
            {
                bRet = false;

                sResult = ex.Message;
            }

            return bRet;
        }

    }
}
