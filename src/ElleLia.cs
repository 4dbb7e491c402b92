/*
 * Exposes the IElleLia operations as string-in, string-out calls. The task and equipment-status
 * methods pass their XML to the one HouseBase, name the operation by their own method name, and
 * return whatever XML it writes out. The RFID and vision methods skip HouseBase and forward to
 * static members of CRFID and CVision.
 */
using System.Reflection;
using System.Windows.Forms;

namespace SelraLix
{
    public class ElleLia : IElleLia
    {
        /// <summary>
        /// One HouseBase per ElleLia, shared by all of its methods.
        /// </summary>
        private HouseBase _HouseBase = new HouseBase();

        /// <summary>
        /// MethodInfo.GetCurrentMethod().Name yields "getWhEquipStatus" here, so the C# method name
        /// is the operation key that InvokeHouse receives; renaming any of these methods changes
        /// what is dispatched.
        /// </summary>
        public string getWhEquipStatus(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            // The bool that InvokeHouse returns is not kept, so callers learn of success or
            // failure only through the text in sXmlOut.
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        public string packTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }


        #region WMS 执行的录入操作
        /// <summary>
        /// Each method in this region follows the same pattern as getWhEquipStatus and differs only
        /// in the name it sends.
        /// </summary>
        public string startArrangeTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        public string startInTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        public string startInventoryTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        public string startBoxInvTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        public string startOutTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }


        #endregion

        public string stopTask(string sXmlIn)
        {
            string sXmlOut = string.Empty;
            _HouseBase.InvokeHouse(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
            return sXmlOut;
        }

        /// <summary>
        /// The remaining members pass their arguments on unchanged and return the helper's result
        /// as is; they share no state with _HouseBase.
        /// </summary>
        public string RFIDRequestWithReturn(string RFIDRequest)
        {
            return CRFID.RFIDRequestWithReturn(RFIDRequest);
        }

        public string RFIDReadyToRead(string station_code)
        {
            return CRFID.RFIDReadyToRead(station_code);
        }

        public string VISIONRequestWithReturn(string VisionRequest)
        {
            return CVision.VISIONRequestWithReturn(VisionRequest);
        }

        public int ReadyToHandleVision(string stationCode)
        {
            return CVision.ReadyToHandleVision(stationCode);
        }

        public int Update_IO_Vision(string device_code, int read_flag)
        {
            return CVision.Update_IO_Vision(device_code, read_flag);
        }
    }
}
