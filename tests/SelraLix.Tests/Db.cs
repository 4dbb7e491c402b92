using System.Data;
using System.Xml.Linq;
using RGD.DBUtility;
using Xunit;

// The tests share one database and one WMS stand-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelraLix.Tests
{
    static class Db
    {
        /// <summary>
        /// The warehouse with no task, as the schema leaves it, and nothing written by a job.
        /// </summary>
        public static void Reset()
        {
            DbHelperSQL.ExecuteSql("update T_WareHouse set F_TASK_NO='',F_TASK_TYPE='',F_EQUIP_TYPE=null,F_TASK_STATUS='',F_IO_WH_SORT_CODE=null,F_SINGLE_STANDARD=null,F_LASTBOX_BARCODE=null,F_LASTBOX_REACH_FLAG=0;"
                + "update T_InTask_QTY set count=0; update IO_RFID set SOURCE_CELL_CODE=null,READ_FLAG=0,SPLIT_FLAG='0';"
                + "update IO_VISION set BOX_BARCODE=null,GOODS_BARCODES=null,IS_PAST=false,IS_PICKUP=false,READ_FLAG=0;"
                + "delete from IO_VISION_DETAIL; delete from T_MoveCommand; delete from T_PackTask");
        }

        public static DataRowCollection Rows(string sql)
        {
            return DbHelperSQL.Query(sql).Tables[0].Rows;
        }

        public static object Value(string sql)
        {
            return Rows(sql)[0][0];
        }

        /// <summary>
        /// Each move as "type from to box label mask pickup rollup lastbox".
        /// </summary>
        public static string[] Moves()
        {
            DataRowCollection rows = Rows("select F_CONTROL_TYPE,F_FROM_CODE,F_TO_CODE,F_BOX_BARCODE,F_BOX_LABEL,F_PICK_LOCATION,F_IS_PICKUP,F_IS_ROLLUP,F_IS_LASTBOX from T_MoveCommand order by F_ID");
            string[] moves = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
                moves[i] = string.Join(" ", rows[i].ItemArray);
            return moves;
        }

        /// <summary>
        /// RESULT_FLAG and ERROR_INFO of a task command's reply.
        /// </summary>
        public static string Result(string reply)
        {
            XElement data = XDocument.Parse(reply).Root;
            return data.Element("RESULT_FLAG").Value + " " + data.Element("ERROR_INFO").Value;
        }
    }
}
