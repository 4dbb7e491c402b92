/*
 * Handles one RFID read at a station and answers with an RFIDResponse XML whose Flag is 1 or 0.
 * The request's box and goods codes are joined into comma lists, the first T_WareHouse row
 * supplies the task, and the station's IO_RFID row supplies the source cell. After the task,
 * station and count checks, WMS replies from getInOutCheckInfo and getInStackLocation decide which
 * StaticClass.CreateMove is queued. Then the remaining-quantity counter and the station's source
 * cell are updated. RFIDReadyToRead reports a station's READ_FLAG, and DelRepeatData removes
 * repeated strings.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;
using CommonClassLib;
using Matrix.Utility;
using RGD.DBUtility;
using System.Linq;
using System.Data;
using SelraLix.WMS;


namespace SelraLix
{
    public class CRFID
    {
        /// <summary>
        /// Each validation failure returns at once with Flag 0. Most failures also queue a Move to
        /// target 12001 first, and the message is whatever CreateMove leaves in strReturnVal.
        /// </summary>
        public static string RFIDRequestWithReturn(string RFIDRequest)
        {
            var blnResult = true;
            var strReturnVal = string.Empty;

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(RFIDRequest);
            var RFIDRequestNode = xmlDoc.SelectSingleNode("RFIDRequest");
            var bindingdeviceid = RFIDRequestNode.SelectSingleNode("BindingDeviceID").InnerText;
            List<long> boxcodes = new List<long>();
            var BoxRFIDNodes = RFIDRequestNode.SelectNodes("BoxRFID/BoxCode");
            string boxrfid = string.Empty;
            XmlNodeList LocationNodes = RFIDRequestNode.SelectNodes("GoodsRFID/Location");
            XmlNodeList GoodsCodeNodes = RFIDRequestNode.SelectNodes("GoodsRFID/GoodsCode");
            string goodsrfids = string.Empty;

            // Box codes are parsed as Int64, so a non-numeric code throws and leading zeros drop.
            // They are then sorted and deduplicated, so reads 5, 3, 5 give "3,5".
            foreach (XmlNode bid in BoxRFIDNodes)
                boxcodes.Add(Convert.ToInt64(bid.InnerText));
            boxcodes.Sort();
            boxcodes = boxcodes.GroupBy(x => x).Select(x => x.Key).ToList();
            foreach (var b in boxcodes)
            {
                boxrfid += b.ToString() + ",";
            }
            boxrfid = boxrfid.TrimEnd(',');

            // Goods codes are kept as read, in order and with repeats, unlike box codes.
            foreach (XmlNode goodscode in GoodsCodeNodes)
            {
                goodsrfids += goodscode.InnerText + ",";
            }
            goodsrfids = goodsrfids.TrimEnd(',');
            System.Diagnostics.Debug.WriteLine("RFIDRequestWithReturn RFIDRequest = " + RFIDRequest);
            // The whole joined list is compared, so only a read of exactly one distinct box can
            // match. A match replaces boxrfid for every later WMS call and move, while boxcodes
            // keeps the value that was read.
            switch (boxrfid)
            {
                case "371102010032":
                    boxrfid = "345610001259";
                    break;
                case "371102010017":
                    boxrfid = "340010041716";
                    break;
                case "371102010055":
                    boxrfid = "345210003548";
                    break;
                case "371102010002":
                    boxrfid = "340010013624";
                    break;
                case "371102010005":
                    boxrfid = "340010013318";
                    break;
                case "371102010049":
                    boxrfid = "340060005874";
                    break;
                default:
                    break;

            }
            // Only the first row is read, and its task type, status and equipment type steer every
            // later branch.
            var dwh = DbHelperSQL.Query("select F_TASK_NO,F_TASK_TYPE,F_EQUIP_TYPE,F_TASK_STATUS,F_IO_WH_SORT_CODE,F_SINGLE_STANDARD from T_WareHouse").Tables[0].DefaultView;
            var task_no = dwh[0]["F_TASK_NO"].ToString();
            var task_type = dwh[0]["F_TASK_TYPE"].ToString();
            var equip_type = dwh[0]["F_EQUIP_TYPE"].ToString();
            var task_status = dwh[0]["F_TASK_STATUS"].ToString();
            var shipmentOrder = dwh[0]["F_IO_WH_SORT_CODE"].ToString();



            // An empty or "0" task number means no task is assigned. The station then gets a Move
            // to 12001.
            if (task_no == "" || task_no == "0")
            {
                blnResult = false;
                strReturnVal = "任务验证失败：未找到下发的任务。";
                //1、生成报错信息、错误信息
                StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", "", ref strReturnVal);
                return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>任务验证失败：未找到下发的任务", blnResult ? "1" : "0", strReturnVal);
            }

            // Only In tasks must be RUN; Out and Inventory tasks go on whatever their status.
            if (task_status != "RUN" && task_type == "In")
            {
                blnResult = false;
                strReturnVal = "任务验证失败：入库任务正在停止。";
                //1、生成报错信息、错误信息
                StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", "", ref strReturnVal);
                return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>任务验证失败：入库任务正在停止", blnResult ? "1" : "0", strReturnVal);
            }
            var dv = DbHelperSQL.Query("select SOURCE_CELL_CODE,box_barcode from IO_RFID where STATION_CODE='" + bindingdeviceid.Replace("'", "''") + "'").Tables[0].DefaultView;
            // Unlike the other validation failures, a missing station returns without queuing a
            // move.
            if (dv.Count == 0)
            {
                blnResult = false;
                strReturnVal = string.Format("未找到RFID站台{0}", bindingdeviceid);
                return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>未找到RFID站台", blnResult ? "1" : "0", strReturnVal);

            }


            if (task_type == "In")
            {
                // num caps how many goods may be read for each equipment type, and is 1 for
                // unlisted types. For "02", 12 goods pass and 13 fail.
                int num = 1;
                switch (equip_type)
                {
                    case "01": case "03": case "06": num = 36; break;
                    case "02": case "04": num = 12; break;
                    case "05": num = 3; break;
                    default: break;
                }
                // Type 05 allows no goods at all, so any goods read fails it regardless of num.
                if (equip_type == "05")
                {
                    if (GoodsCodeNodes.Count > 0)
                    {
                        blnResult = false;
                        strReturnVal = "空箱入库时扫到表。";
                        //1、生成报错信息、错误信息
                        StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", "", ref strReturnVal);
                        return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>空箱入库时扫到表。", blnResult ? "1" : "0", strReturnVal);
                    }
                }
                else
                {
                    if (num < GoodsCodeNodes.Count)
                    {
                        if (GoodsCodeNodes.Count > 0)
                        {
                            blnResult = false;
                            strReturnVal = "设备数量验证失败。";
                            //1、生成报错信息、错误信息
                            StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", "", ref strReturnVal);
                            return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>设备数量验证失败。", blnResult ? "1" : "0", strReturnVal);

                        }
                    }
                }

                // This counts distinct box codes, so four distinct boxes fail while three reads of
                // one box pass.
                if (boxcodes.Count > 3)
                {
                    blnResult = false;
                    strReturnVal = "箱数量不为三。";
                    //1、生成报错信息、错误信息
                    StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", "", ref strReturnVal);
                    return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>箱数量不为三。", blnResult ? "1" : "0", strReturnVal);
                }
            }

            // A stored "-" is treated as an empty source cell.
            string source_cell_code = dv[0][0].ToString() == "-" ? "" : dv[0][0].ToString();
            var checkInfo = new getInOutCheckInfo();

            Matrix.Utility.LogUtil.WriteLog("", task_no + ":扫描验证启动时间");
            // Out tasks first get a check without goods codes. On failure the method returns
            // without queuing a move; on success the check below runs again with the goods codes.
            if (task_type == "Out")
            {
                Matrix.Utility.LogUtil.WriteLog("", task_no + ":扫描验证启动时间");
                blnResult = checkInfo.Notify(task_no, "02", source_cell_code, boxrfid, string.Empty, out strReturnVal);
                if (!blnResult)
                {
                    return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>返库验证失败", blnResult ? "1" : "0", strReturnVal);
                }
            }
            // strReturnVal now holds the WMS reply, which serves both as the response message and
            // as the XML read into checkData.
            blnResult = checkInfo.Notify(task_no, "02", source_cell_code, boxrfid, goodsrfids, out strReturnVal);
            // checkData is taken from the WMS reply even when Notify failed. The later uses guard
            // against null.
            var checkData = new Base().DeSerialize<getInOutCheckInfo.DATA>(strReturnVal);
            // Inventory ends here. Success marks the station with split_flag='1' and returns with
            // boxrfid and the source cell in the text, skipping the moves, the counter and the
            // source cell reset.
            if (task_type == "Inventory")
            {
                if (blnResult)
                {
                    DbHelperSQL.ExecuteSql(@"update io_rfid set split_flag='1' where STATION_CODE=@station", DbHelperSQL.Param("station", bindingdeviceid));
                    return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>盘库扫描成功，{2}目的地址为" + source_cell_code, blnResult ? "1" : "0", strReturnVal, boxrfid);
                }
                else
                {
                    return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>盘库扫描失败", blnResult ? "1" : "0", strReturnVal);
                }
            }

            if (blnResult)
            {
                var stackLocation = new getInStackLocation();
                // In the test below && binds tighter than ||, so type 05 takes the slot branch
                // even when no box node was read.
                getInStackLocation.DATA point = new Base().DeSerialize<getInStackLocation.DATA>(strReturnVal);
                // Substring(0,5) throws when the first raw code is shorter than 5 characters.
                // This check uses the raw first node, not the sorted list.
                if (BoxRFIDNodes.Count > 0 && BoxRFIDNodes[0].InnerText.Substring(0,5) == "34005" ||  equip_type == "05")
                {
                    // A second WMS call asks for a storage slot, and its reply replaces point.
                    // That LOC_NO becomes the move target; without a slot the box is refused.
                    blnResult = stackLocation.Notify(task_no, boxrfid, string.Empty, out strReturnVal);
                    point = new Base().DeSerialize<getInStackLocation.DATA>(strReturnVal);
                    if (!blnResult)
                    {
                        // When the slot request fails, the box goes to 12001 as a Move, labelled
                        // from checkData when that parsed.
                        StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", boxrfid, checkData != null ? checkData.BOX_LABLE : string.Empty, 0, "", false, false, checkData != null && checkData.IS_LASTBOX == "1", 1, ref strReturnVal);
                        return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>", blnResult ? "1" : "0", strReturnVal);
                    }
                    StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Up).ToString(), bindingdeviceid, point.LOC_NO, boxrfid, checkData != null ? checkData.BOX_LABLE : string.Empty, 0, "", false, false, checkData != null && checkData.IS_LASTBOX == "1", 1, ref strReturnVal);
                }
                else
                {
                    // Other boxes move Up to the fixed target 12003. They are labelled with the
                    // smallest box code read, since boxcodes is sorted, rather than with the WMS
                    // label, and a replaced boxrfid does not change that label.
                    StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Up).ToString(), bindingdeviceid, "12003", boxrfid, boxcodes.Count > 0 ? boxcodes[0].ToString() : string.Empty, 0, "", false, false, checkData != null && checkData.IS_LASTBOX == "1", 1, ref strReturnVal);
                }
                // This runs after any successful check that is not Inventory. The count from the
                // first row drops by the raw box node count for type 05, or by the goods node
                // count otherwise, floored at 0. A count of 10 with 12 goods becomes 0, and a
                // count of 40 becomes 28.
                var dv2 = DbHelperSQL.Query("select * from T_InTask_QTY").Tables[0].DefaultView;
                if (dv2.Count > 0)
                {
                    var temp = 0;
                    var remaining = 0;
                    if(equip_type == "05") { remaining = int.Parse(dv2[0]["count"].ToString()) - BoxRFIDNodes.Count; }
                    else { remaining = int.Parse(dv2[0]["count"].ToString()) - GoodsCodeNodes.Count; }
                    if (remaining > 0)
                    {
                        temp = remaining;
                    }
                    DbHelperSQL.ExecuteSql(@"update T_InTask_QTY set count=" + temp);
                }
            }
            else
            {
                // Any failed check, for In or Out, queues a Move to 12001 and keeps the station's
                // source cell.
                StaticClass.CreateMove(task_no, ((int)Enum.CONTROL_TYPE.Move).ToString(), bindingdeviceid, "12001", boxrfid, checkData != null ? checkData.BOX_LABLE : string.Empty, 0, "", false, false, checkData != null && checkData.IS_LASTBOX == "1", 1, ref strReturnVal);

            }
            // The source cell is cleared only after success, so the next read at this station
            // starts without one. A failed read leaves it in place.
            if(blnResult) DbHelperSQL.ExecuteSql(@"update io_rfid set SOURCE_CELL_CODE='' where STATION_CODE='" + bindingdeviceid.Replace("'", "''") + "'");

            // The message is whatever the last WMS call or CreateMove left in strReturnVal.
            return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>", blnResult ? "1" : "0", strReturnVal);

        }
        /// <summary>
        /// Returns the first matching station's READ_FLAG as text, or "0" when the station has no
        /// row. A null code is looked up as empty.
        /// </summary>
        public static string RFIDReadyToRead(string station_code)
        {
            var dt = DbHelperSQL.Query("select READ_FLAG from IO_RFID where STATION_CODE='" + (station_code ?? string.Empty).Replace("'", "''") + "'").Tables[0];
            if (dt.Rows.Count > 0) 
                return dt.Rows[0][0].ToString();
            return "0";
        }
        /// <summary>
        /// GroupBy keeps the order in which each key first appears, so {"b","a","b"} gives
        /// {"b","a"}.
        /// </summary>
        public static string[] DelRepeatData(string[] array)
        {
            return (from p in array
                    group p by p).Select(p => p.Key).ToArray();
        }



    }
}
