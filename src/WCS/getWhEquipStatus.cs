/*
 * Answers an equipment status query. The request XML is parsed into PARA, and its WH_ID is handed
 * to GETWHEQUIPSTATUS from the base class. The device list, result flag and message that come back
 * are serialized as a DATA reply. Notify builds the reply in its finally block, so the caller gets
 * XML whether parsing fails, the lookup fails or an exception is caught. The DATA instance is
 * created once per object and overwritten on each call.
 */
using System;
using System.Collections.Generic;

namespace SelraLix.WCS {
    public class getWhEquipStatus : HouseBase
    {
        /// <summary>
        /// One device entry in the reply list.
        /// </summary>
        [Serializable]
        public class DETAIL
        {

            ///<summary>
			///设备编码
			///</summary>
            private string _device_no;
            public string DEVICE_NO
            {
                get { return _device_no; } 
                set { _device_no=value; }
            }

            ///<summary>
			///设备名称
			///</summary>
            private string _device_name;
            public string DEVICE_NAME
            {
                get { return _device_name; } 
                set { _device_name=value; }
            }

            ///<summary>
			///当前状态
			///</summary>
            private string _cur_status;
            public string CUR_STATUS
            {
                get { return _cur_status; } 
                set { _cur_status=value; }
            }

        }
        [Serializable]
        public class PARA 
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

        }

        /// <summary>
        /// Reply body. RESULT_FLAG and ERROR_INFO come from Base.OutPara.
        /// </summary>
        [Serializable]
        public class DATA : Base.OutPara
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
			///设备列表
			///</summary>
            private List<DETAIL> _detail_list;
            public List<DETAIL> DETAIL_LIST
            {
                get { return _detail_list; } 
                set { _detail_list=value; }
            }

        }

        private PARA _inPara;
        /// <summary>
        /// Reused across calls. Each Notify overwrites its flag, message and list before
        /// serializing.
        /// </summary>
        private DATA _outPara;

        public getWhEquipStatus()
        {
            _outPara = new DATA();
        }

        public bool Notify(string sXmlIn, out string sXmlOut)
        {
            bool bRet = true;
            string sState = string.Empty;
            sXmlOut = string.Empty;
            // Starts empty, so a reply built after a parse failure carries an empty list rather
            // than null.
            List<DETAIL> detaillist = new List<DETAIL>();
            try
            {
                _inPara = DeSerialize<PARA>(sXmlIn);

                bRet = (_inPara != null);

                if (!bRet)
                {
                    sState = string.Format("入参错误（格式错误）");

                    // Returning here still runs the finally block, so the reply is serialized with
                    // the fail flag and this message.
                    return bRet;
                }

                bRet = GETWHEQUIPSTATUS(_inPara.WH_ID, out sState,out detaillist);

            }

            catch (Exception ex)
            {
                bRet = false;

                sState = ex.Message;
            }
            finally
            {
                if (bRet)
                {
                    // Format "d" writes the enum's numeric value as a decimal string, so the XML
                    // carries a number, not the member name.
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Success.ToString("d");
                }
                else
                {
                    _outPara.RESULT_FLAG = Enum.RESULT_FLAG.Fail.ToString("d");
                }

                _outPara.ERROR_INFO = sState;
                _outPara.DETAIL_LIST = detaillist;

                sXmlOut = Serializer(_outPara);
            }

            return bRet;
        }
    }
}
