using System;
using RGD.DBUtility;
using static RGD.DBUtility.DbHelperSQL;
using SelraLix.Common;

namespace SelraLix
{
    /// <summary>
    /// Settings of this warehouse and the hand-off to the conveyor and crane control: each move is
    /// one row of T_MoveCommand, which that control reads.
    /// </summary>
    public static class StaticClass
    {
        public static string GetWarehouseIndex()
        {
            return StringUtil.GetConfig("WarehouseIndex");
        }

        public static bool CreateMove(string taskNo, string controlType, string fromCode, string toCode, string boxBarcode, ref string message)
        {
            return CreateMove(taskNo, controlType, fromCode, toCode, boxBarcode, string.Empty, 0, string.Empty, false, false, false, 1, ref message);
        }

        public static bool CreateMove(string taskNo, string controlType, string fromCode, string toCode, string boxBarcode, int pickLocation, string equipType, bool isPickUp, bool isRollUp, bool isLastBox, ref string message)
        {
            return CreateMove(taskNo, controlType, fromCode, toCode, boxBarcode, string.Empty, pickLocation, equipType, isPickUp, isRollUp, isLastBox, 1, ref message);
        }

        /// <summary>
        /// Writes the move; on failure returns false with the reason in message, which is left as
        /// it was on success.
        /// </summary>
        public static bool CreateMove(string taskNo, string controlType, string fromCode, string toCode, string boxBarcode, string boxLabel, int pickLocation, string equipType, bool isPickUp, bool isRollUp, bool isLastBox, int priority, ref string message)
        {
            try
            {
                DbHelperSQL.ExecuteSql("insert into T_MoveCommand (F_TASK_NO,F_CONTROL_TYPE,F_FROM_CODE,F_TO_CODE,F_BOX_BARCODE,F_BOX_LABEL,F_PICK_LOCATION,F_EQUIP_TYPE,F_IS_PICKUP,F_IS_ROLLUP,F_IS_LASTBOX,F_PRIORITY)"
                    + " values(@task,@type,@from,@to,@box,@label,@pick,@equip,@pickup,@rollup,@lastbox,@priority)",
                    Param("task", taskNo), Param("type", controlType), Param("from", fromCode), Param("to", toCode),
                    Param("box", boxBarcode), Param("label", boxLabel), Param("pick", pickLocation), Param("equip", equipType),
                    Param("pickup", isPickUp), Param("rollup", isRollUp), Param("lastbox", isLastBox), Param("priority", priority));
                return true;
            }
            catch (Exception ex)
            {
                message = "生成指令失败：" + ex.Message;
                return false;
            }
        }
    }
}
