using System;
using System.Collections.Generic;
using System.Data;
using RGD.DBUtility;
using SelraLix.WCS;
using static RGD.DBUtility.DbHelperSQL;

namespace SelraLix
{
    /// <summary>
    /// Base for every task command that the WMS sends. ElleLia hands each command to InvokeHouse,
    /// which runs the class of that name in SelraLix.WCS; the class calls one task method below.
    /// </summary>
    public class HouseBase : Base
    {
        /// <summary>
        /// 出入库库位, sent in WMS form and kept in WCS form.
        /// </summary>
        [Serializable]
        public class LOCATION
        {
            private string _loc_no;
            public string LOC_NO { get { return _loc_no; } set { _loc_no = getWCS_LOC_NO(value); } }
        }

        /// <summary>
        /// 点检库位, sent in WMS form and kept in WCS form.
        /// </summary>
        [Serializable]
        public class LOC_BoxInvTask : LOCATION
        {
        }

        /// <summary>
        /// WMS调用WCS: creates SelraLix.WCS.sMethodName and returns what its Notify returns.
        /// </summary>
        public bool InvokeHouse(string sMethodName, string sXmlIn, out string sXmlOut)
        {
            bool bRet = true;
            sXmlOut = string.Empty;
            DateTime dtStart = DateTime.Now;
            try
            {
                object instance = GetType().Assembly.CreateInstance("SelraLix.WCS." + sMethodName);
                object[] args = new object[] { sXmlIn, null };
                bRet = (bool)instance.GetType().GetMethod("Notify").Invoke(instance, args);
                sXmlOut = (string)args[1];
            }
            catch (Exception ex)
            {
                bRet = false;
                sXmlOut = ex.Message;
            }
            finally
            {
                string sLog = string.Format("WMS调用WCS开始时间：{3}\n\r方法：{0}\n\r入参：{1}\n\r出参：{2}\n\r", sMethodName, sXmlIn, sXmlOut, dtStart.ToString("yyyyMMdd HH:mm:ss"));
                _log.Info(sLog);
                System.Diagnostics.Debug.WriteLine(sLog);
            }
            return bRet;
        }

        /// <summary>
        /// 入库数量, which CRFID counts down.
        /// </summary>
        public bool START_INTASK(string QTY)
        {
            return DbHelperSQL.ExecuteSql("update T_InTask_QTY set count=@count", Param("count", Convert.ToInt32(QTY))) > 0;
        }

        public bool START_INTASK(string WH_ID, string EQUIP_TYPE, string TASK_NO, string PLATFORM_NO, string IO_WH_SORT_CODE, List<LOCATION> LOC_LIST, string SINGLE_STANDARD, string sXmlIn, out string sState)
        {
            sState = string.Empty;
            return SetCurrentTask(TASK_NO, Enum.TASK_TYPE.In, EQUIP_TYPE, IO_WH_SORT_CODE, SINGLE_STANDARD);
        }

        public bool START_OUTTASK(string WH_ID, string EQUIP_TYPE, string TASK_NO, string PLATFORM_NO, string IO_WH_SORT_CODE, string IS_PAST, List<LOCATION> LOC_LIST, string sXmlIn, out string sState)
        {
            sState = string.Empty;
            DbHelperSQL.ExecuteSql("update IO_VISION set IS_PAST=@past", Param("past", IS_PAST == "1"));
            return SetCurrentTask(TASK_NO, Enum.TASK_TYPE.Out, EQUIP_TYPE, IO_WH_SORT_CODE, null) & MoveDown(TASK_NO, LOC_LIST, PLATFORM_NO, ref sState);
        }

        public bool START_INVENTORYTASK(string WH_ID, string EQUIP_TYPE, string TASK_NO, List<LOCATION> LOC_LIST, string sXmlIn, out string sState)
        {
            sState = string.Empty;
            return SetCurrentTask(TASK_NO, Enum.TASK_TYPE.Inventory, EQUIP_TYPE, null, null) & MoveDown(TASK_NO, LOC_LIST, RfidStation(), ref sState);
        }

        public bool START_BOXINVTASK(string WH_ID, string TASK_NO, List<LOC_BoxInvTask> LOC_LIST, string sXmlIn, out string sState)
        {
            sState = string.Empty;
            return SetCurrentTask(TASK_NO, Enum.TASK_TYPE.Inventory, null, null, null) & MoveDown(TASK_NO, LOC_LIST, RfidStation(), ref sState);
        }

        public bool STARTARRANGETASK(string WH_ID, string EQUIP_TYPE, string TASK_NO, string ARRANGE_TYPE, List<LOCATION> LOC_LIST, string sXmlIn, out string sState)
        {
            sState = string.Empty;
            return SetCurrentTask(TASK_NO, Enum.TASK_TYPE.Arrange, EQUIP_TYPE, null, null) & MoveDown(TASK_NO, LOC_LIST, RfidStation(), ref sState);
        }

        /// <summary>
        /// 终止指令: the current task of that number gets the status STOP.
        /// </summary>
        public bool STOPTASK(string TASK_NO, out string sState)
        {
            sState = string.Empty;
            if (DbHelperSQL.ExecuteSql("update T_WareHouse set F_TASK_STATUS='STOP' where F_TASK_NO=@task and F_TASK_NO<>''", Param("task", TASK_NO)) > 0)
                return true;
            sState = string.Format("未找到任务{0}", TASK_NO);
            return false;
        }

        /// <summary>
        /// 打包指令: records the box against its task.
        /// </summary>
        public bool PACKTASK(string TASK_NO, string BOX_BAR_CODE, out string sState)
        {
            sState = string.Empty;
            return DbHelperSQL.ExecuteSql("insert into T_PackTask (F_TASK_NO,F_BOX_BAR_CODE) values(@task,@box)", Param("task", TASK_NO), Param("box", BOX_BAR_CODE)) > 0;
        }

        /// <summary>
        /// 设备状态: the devices of the warehouse with their status.
        /// </summary>
        public bool GETWHEQUIPSTATUS(string WH_ID, out string sState, out List<getWhEquipStatus.DETAIL> detaillist)
        {
            sState = string.Empty;
            detaillist = new List<getWhEquipStatus.DETAIL>();
            DataTable dt = DbHelperSQL.Query("select F_DEVICE_NO,F_DEVICE_NAME,F_CUR_STATUS from T_Device where F_WH_ID=@wh order by F_DEVICE_NO", Param("wh", WH_ID)).Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                detaillist.Add(new getWhEquipStatus.DETAIL { DEVICE_NO = row[0].ToString(), DEVICE_NAME = row[1].ToString(), CUR_STATUS = row[2].ToString() });
            }
            return true;
        }

        /// <summary>
        /// Makes the task the current one in T_WareHouse, with status RUN and no last box yet.
        /// </summary>
        private bool SetCurrentTask(string TASK_NO, Enum.TASK_TYPE type, string EQUIP_TYPE, string IO_WH_SORT_CODE, string SINGLE_STANDARD)
        {
            return DbHelperSQL.ExecuteSql("update T_WareHouse set F_TASK_NO=@task,F_TASK_TYPE=@type,F_EQUIP_TYPE=@equip,F_TASK_STATUS='RUN',F_IO_WH_SORT_CODE=@sort,F_SINGLE_STANDARD=@standard,F_LASTBOX_BARCODE='',F_LASTBOX_REACH_FLAG=0",
                Param("task", TASK_NO), Param("type", type.ToString()), Param("equip", EQUIP_TYPE), Param("sort", IO_WH_SORT_CODE), Param("standard", SINGLE_STANDARD)) > 0;
        }

        /// <summary>
        /// The RFID station where CRFID reads the boxes sent down.
        /// </summary>
        private static string RfidStation()
        {
            return DbHelperSQL.Query("select STATION_CODE from IO_RFID order by STATION_CODE").Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// One Down move a location, from the location to toCode.
        /// </summary>
        private static bool MoveDown(string TASK_NO, IEnumerable<LOCATION> LOC_LIST, string toCode, ref string sState)
        {
            bool bRet = true;
            foreach (LOCATION loc in LOC_LIST ?? new LOCATION[0])
            {
                bRet &= StaticClass.CreateMove(TASK_NO, ((int)Enum.CONTROL_TYPE.Down).ToString(), loc.LOC_NO, toCode, string.Empty, ref sState);
            }
            return bRet;
        }
    }
}
