/*
 * Base class for the WMS callers. It reads the platform address once into a static field and
 * passes each request to WebServiceHelper.Invoke with that address, a method name and the XML as
 * the only argument, logging every exchange. Each wrapper such as getBoxBarCode sends its own C#
 * name as the remote method name. Subclasses in SelraLix.WMS build a request object, serialize it,
 * call the matching wrapper and check RESULT_FLAG in the reply. GetOperNo issues rising operation
 * numbers shared by all instances.
 */
using log4net;
using SelraLix.Common;
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SelraLix
{
    public class PlatformBase : Base
    {
        /// <summary>
        /// This field is static, so one value read from configuration serves every PlatformBase and
        /// subclass instance; the constructor reloads it only while it is null or empty.
        /// </summary>
        private static string _PlatformUrl;

        public PlatformBase()
        {
            if (string.IsNullOrEmpty(_PlatformUrl))
            {
                _PlatformUrl = StringUtil.GetConfig("PlatformUrl");
            }
        }

        /// <summary>
        /// 调用WMS接口
        /// </summary>
        /// <param name="sMethodName"></param>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool InvokePlatForm(string sMethodName, string sXmlIn, out string sXmlOut)
        {
            // bRet keeps whatever WebServiceHelper.Invoke returns; only an exception forces it to
            // false and puts the exception message in sXmlOut in place of a reply.
            bool bRet = true;
            sXmlOut = string.Empty;
            DateTime dtStart = DateTime.Now;
            try
            {
                bRet = WebServiceHelper.Invoke(_PlatformUrl, "", sMethodName, new object[] { sXmlIn }, out sXmlOut);
            }
            catch (Exception ex)
            {
                bRet = false;
                sXmlOut = ex.Message;
            }
            finally
            {
                // This runs on success and on failure, so every call logs its start time, method,
                // input and output; the placeholders are numbered so that the time, argument 3,
                // prints first.
                string sLog = string.Format("WCS调用WMS开始时间：{3}\n\r方法：{0}\n\r入参：{1}\n\r出参：{2}\n\r", sMethodName, sXmlIn, sXmlOut, dtStart.ToString("yyyyMMdd HH:mm:ss"));
                _log.Info(sLog);
                System.Diagnostics.Debug.WriteLine(sLog);
            }
            return bRet;
        }

        /// <summary>
        /// Creates an instance of the named type from this class's assembly and calls its public
        /// method sMethodName with sXmlIn as the single argument, returning the result's text. It
        /// always returns true and catches nothing, so an unknown type name, a missing or
        /// overloaded method name, or a null result throws to the caller.
        /// </summary>
        public bool Invoke(string sClassFullName, string sMethodName, string sXmlIn, out string sXmlOut)
        {
            bool bRet = true;
            sXmlOut = string.Empty;
            Assembly assembly = GetType().Assembly;
            object instance = assembly.CreateInstance(sClassFullName);
            MethodInfo method = instance.GetType().GetMethod(sMethodName);
            object result = method.Invoke(instance, new object[] { sXmlIn });
            sXmlOut = result.ToString();
            return bRet;
        }

        #region wms接口



        #region 入库流程
        /// <summary>
        /// 获取拆垛入库位置
        /// </summary>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool getInStackLocation(string sXmlIn, out string sXmlOut)
        {
            // GetCurrentMethod().Name is "getInStackLocation" here and is sent as the remote
            // method name, so this wrapper and the others must keep that exact spelling.
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        public bool uploadStackIODet(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        #endregion

        /// <summary>
        /// One lane entry in the getFreeLocNum reply list; FREE_LOC_NUM stays the string that was
        /// received and is not parsed here.
        /// </summary>
        [Serializable]
        public class LANE
        {
            private string _lane_no;
            private string _free_loc_num;


            public string LANE_NO { get { return _lane_no; } set { _lane_no = value; } }

            public string FREE_LOC_NUM { get { return _free_loc_num; } set { _free_loc_num = value; } }
        }
        #endregion
        #region 盘点作业流程

        #region  指令开始
        /// <summary>
        /// 任务开始
        /// </summary>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool taskStart(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        #endregion

        #region 拣料箱配置
        /// <summary>
        /// 获取辊道空位
        /// </summary>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool getEmptyBoxPos(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }

        public bool getBoxBarCode(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        #region 料箱上设备绑定关系
        /// <summary>
        /// 根据料箱号获取设备编号
        /// </summary>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool getEquipBoxBind(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        #endregion
        #region 料箱绑定工号
        /// <summary>
        /// 获取料箱绑定工号
        /// </summary>
        /// <param name="sXmlIn"></param>
        /// <param name="sXmlOut"></param>
        /// <returns></returns>
        public bool getUserBind(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
        #endregion

        #endregion
        #endregion

        public bool getFreeLocNum(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }

        public bool getInOutCheckInfo(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }

        #region Utility
        private static long _lastOperNo;
        /// <summary>
        /// These fields are static and locked, so all instances of every subclass share one
        /// sequence and the read and update in GetOperNo happen as one step.
        /// </summary>
        private static readonly object _operNoLock = new object();

        /// <summary>
        /// WMS作业流水号
        /// </summary>
        /// <returns></returns>
        public string GetOperNo()
        {
            // Ticks count 100-nanosecond units, so one second adds 10,000,000. Calls made close
            // together get the last number plus one, so no two operations share a number.
            lock (_operNoLock)
            {
                // Example: with a last number of 1000 and Ticks of 1000 the result is 1001, and
                // with Ticks of 5000 it is 5000. If the clock is set back, the numbers keep rising
                // from the last one and do not follow the clock.
                _lastOperNo = Math.Max(DateTime.Now.Ticks, _lastOperNo + 1);
                return _lastOperNo.ToString();
            }
        }


        #endregion

        public bool uploadWhExceptionInfo(string sXmlIn, out string sXmlOut)
        {
            return InvokePlatForm(MethodInfo.GetCurrentMethod().Name, sXmlIn, out sXmlOut);
        }
    }
}
