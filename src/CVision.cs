/*
 * Handles a barcode report from a vision device. It checks that t_Warehouse holds an issued task,
 * parses the VisionRequest XML and reads the IO_VISION row for the reporting station. Depending on
 * that row's IS_PAST and IS_PICKUP flags, or on the OUT_MODE returned by getInOutCheckInfo, it
 * matches reported barcodes against expected ones, records IO_VISION_DETAIL rows and issues a move
 * through StaticClass.CreateMove. Each reported barcode has the form slot:code, and matched slots
 * are folded into one integer bit field that is passed as the pick-up location. Replies are small
 * XML strings with a Flag of 1 or 0 and a Message. Two smaller methods read and write READ_FLAG in
 * the same IO_VISION table, keyed by station code.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml;

using CommonClassLib;
using log4net;
using RGD.DBUtility;
using Matrix.Utility;
using SelraLix.WMS;

namespace SelraLix
{
    public class CVision
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value comes back as null, which string concatenation turns into
        /// an empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Returns a reply string whose Flag is 1 only while bResult is still true at the end, and
        /// whose Message is whatever text the last step left in sResult. Failures before the try
        /// block throw out of the method instead of producing a reply.
        /// </summary>
        public static string VISIONRequestWithReturn(string VisionRequest)
        {
            LogUtil.WriteLog("webService", "CVision;VISIONRequestWithReturn：" + VisionRequest);
            bool bResult = true;
            string sResult = string.Empty;
            string sMessage = string.Empty;
            // Only the first row of t_Warehouse is read, here and for every later task-number and
            // equipment-type lookup, so the table acts as a single current-task record. An empty
            // table throws here, outside the try, and the exception reaches the caller.
            DataView dvw_taskno = DbHelperSQL.Query("select * from t_Warehouse").Tables[0].DefaultView;
            // F_TASK_NO here and f_TASK_NO further down name the same column, because DataRow
            // lookup falls back to case-insensitive matching.
            string task_no = dvw_taskno[0]["F_TASK_NO"].ToString();
            // A blank or zero task number means no task has been issued, so the request is refused
            // before the XML is parsed. This reply uses an RFIDResponse root, not the MVResponse
            // root of the later replies.
            if (task_no == "" || task_no == "0")
            {
                bResult = false;
                sResult = "任务验证失败：未找到下发的任务。";
                return string.Format("<RFIDResponse><Flag>{0}</Flag><Message>{1}</Message></RFIDResponse>", bResult ? "1" : "0", sResult);
            }

            Debug.WriteLine("VISIONRequestWithReturn VisionRequest = " + VisionRequest);
            // Runs only after the task check, so an empty request made while no task exists gets
            // the task message. This reply uses a VisionResponse root.
            if (string.IsNullOrEmpty(VisionRequest))
            {
                bResult = false;
                sResult = string.Format("VisionRequest不能为空");
                return string.Format("<VisionResponse><Flag>{0}</Flag><Message>{1}</Message></VisionResponse>", bResult ? "1" : "0", sResult);
            }

            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws on malformed XML. A missing VisionRequest, DeviceID or Barcodes
            // element leads to a NullReferenceException. Both happen outside the try, so they
            // leave the method as exceptions.
            xmlDoc.LoadXml(VisionRequest);
            XmlNode VisionRequestnode = xmlDoc.SelectSingleNode("VisionRequest");
            string sStationCode = VisionRequestnode.SelectSingleNode("DeviceID").InnerText;
            // An f_equip_type of "01" maps to "1", and every other value, including an empty one,
            // maps to "2". The result is passed to each CreateMove call that carries a slot mask.
            string equipType = dvw_taskno[0]["f_equip_type"].ToString() == "01" ? "1" : "2";

            string sBarcode = VisionRequestnode.SelectSingleNode("Barcodes").InnerText;
            // Barcodes is a semicolon list of slot:code pairs. Leading and trailing semicolons are
            // trimmed first, so "1:A;3:B;" gives {"1:A","3:B"}. An empty element yields one empty
            // entry, which throws when it is parsed inside the try.
            string[] barcodes = sBarcode.Trim(new char[] { ';' }).Split(new char[] { ';' });
            
            // 异常码获取
            if (sBarcode == "0:000000")
            {
                // Both sentinel strings are compared with the untrimmed Barcodes text, so they
                // match only when the device sends exactly that text with no extra semicolons.
                bResult = false;
                sResult = string.Format("类型不符");
                return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
            }
            else if (sBarcode == "0:111111")
            {
                bResult = false;
                sResult = string.Format("识别超时");
                return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
            }

            try
            {
                // From here on, failures become a Flag 0 reply that carries the exception message.
                // These include a missing IO_VISION row for the station, a null IS_PAST or
                // IS_PICKUP that the bool cast rejects, a bad slot number, or a failed service
                // call.
                DataView dvw = DbHelperSQL.Query("select * from IO_VISION where STATION_CODE='" + SqlText(sStationCode) + "'").Tables[0].DefaultView;
                // In the IS_PAST path the box barcode comes from the station's IO_VISION row, and
                // every binding returned for the task and box must appear among the reported
                // barcodes.
                if ((bool)dvw[0]["IS_PAST"])
                {
                    getUserBind wsubind = new getUserBind();
                    bResult = wsubind.Notify(task_no, dvw[0]["BOX_BARCODE"].ToString(), out sResult);
                    // The reply is deserialised before bResult is checked. If the call failed, the
                    // raw sResult is returned, escaped so that XML-special characters cannot break
                    // the reply.
                    getUserBind.DATA jubind = new Base().DeSerialize<getUserBind.DATA>(sResult);
                    if (!bResult)
                        return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", System.Security.SecurityElement.Escape(sResult));
                    
                    // A reply with no BINDS list, or an empty one, counts as a failure because
                    // there would be nothing to match or move.
                    if (!(jubind != null && jubind.BINDS != null && jubind.BINDS.Count > 0))
                    {
                        bResult = false;
                        sResult = string.Format("绑定信息条数为0");
                        return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                    }
                    int pickuplocation = 0;
                    // Each binding is looked up by exact code in the reported list. The first
                    // reported entry with that code supplies the slot, and a detail row is
                    // inserted at once. If a later binding is not found, the method returns Flag
                    // 0, but the rows already inserted stay in IO_VISION_DETAIL.
                    foreach (getUserBind.BIND bind in jubind.BINDS)
                    {
                        bool isFind = false;
                        foreach (string barcode in barcodes)
                        {
                            isFind = false;
                            // The text before the colon must parse as an int. Input such as "x:A"
                            // throws FormatException, and an entry with no colon throws
                            // IndexOutOfRangeException. The outer catch turns either into a Flag 0
                            // reply.
                            int index = Int32.Parse(barcode.Split(new char[] { ':' })[0]);
                            string goods_barcode = barcode.Split(new char[] { ':' })[1];
                            if (goods_barcode == bind.BAR_CODE)
                            {
                                // Slot n contributes 2^(n-1): slot 1 gives 1, and slot 3 gives 4
                                // (1 doubled twice). A slot of 0 or below skips the loop and still
                                // gives 1. From slot 32 upward the doubling passes int range and,
                                // under default unchecked arithmetic, wraps.
                                int ipickuplocation = 1;
                                for (int j = 1; j < index; j++)
                                {
                                    ipickuplocation *= 2;
                                }
                                // Bits are added, not OR-ed. Reported slots 1 and 3 give 1 + 4 =
                                // 5, but a slot matched twice adds its bit twice: slot 2 twice
                                // gives 4, the same value as slot 3.
                                pickuplocation += ipickuplocation;
                                // Records the box barcode, the matched goods code, its slot and
                                // the binding's user fields. The slot is written unquoted, as a
                                // number.
                                DbHelperSQL.ExecuteSql("insert into IO_VISION_DETAIL (BOX_BARCODE,GOODS_BARCODE,GOODS_LOCATION,USER_NO,USER_ADD,USER_NAME) values('"
                                    + SqlText(dvw[0]["BOX_BARCODE"]?.ToString()) + "','" + SqlText(goods_barcode) + "'," + index
                                    + ",'" + SqlText(bind.USER_NO) + "','" + SqlText(bind.USER_ADD) + "','" + SqlText(bind.USER_NAME)
                                    + "')");
                                isFind = true;
                                break;
                            }
                        }
                        // isFind is set only on a match, and the loop breaks straight after it, so
                        // here it is true exactly when this binding was found.
                        if (!isFind)
                        {
                            bResult = false;
                            sResult = string.Format("未找到条码");
                            return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                        }
                    }
                    Debug.WriteLine("VISIONRequestWithReturn IS_PAST pickuplocation = " + pickuplocation);
                    // CreateMove's return value is not assigned, so Flag keeps the true from the
                    // binding call, and the move's outcome reaches the reply only through sResult,
                    // passed by ref. The station's IS_PICKUP value is passed through as a flag.
                    StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Paste.ToString("d"), "12030", "17001",
                       dvw[0]["BOX_BARCODE"].ToString(), pickuplocation, equipType, (bool)dvw[0]["IS_PICKUP"], false, false, ref sResult);
                }
                else
                {
                    // In the pick-up path the expected goods codes come from the comma-separated
                    // GOODS_BARCODES column, not from a service.
                    if ((bool)dvw[0]["IS_PICKUP"])
                    {
                        int pickuplocation = 0;
                        // Each expected code adds the slot bit of its first reported match. An
                        // expected code that was not reported is skipped without failing, so the
                        // mask can cover fewer slots than expected, down to 0.
                        foreach (string barcode in dvw[0]["GOODS_BARCODES"].ToString().Split(new char[] { ',' }))
                        {
                            foreach (string vs_barcode in barcodes)
                            {
                                int index = Int32.Parse(vs_barcode.Split(new char[] { ':' })[0]);
                                string goods_barcode = vs_barcode.Split(new char[] { ':' })[1];
                                if (goods_barcode == barcode)
                                {
                                    int ipickuplocation = 1;
                                    for (int j = 1; j < index; j++)
                                    {
                                        ipickuplocation *= 2;
                                    }
                                    pickuplocation += ipickuplocation;
                                    break;
                                }
                            }
                        }
                        Debug.WriteLine("VISIONRequestWithReturn IS_PICKUP pickuplocation = " + pickuplocation);
                        // Flag stays true whatever CreateMove returns; the move's message reaches
                        // the reply through sResult.
                        StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.PickUp.ToString("d"), "12030", "17002",
                              dvw[0]["BOX_BARCODE"].ToString(), pickuplocation, equipType, true, false, false, ref sResult);
                    }
                    else
                    {
                        // When neither flag is set, the goods code of the first reported entry is
                        // sent to getBoxBarCode to find its box. The bool returned by Notify is
                        // ignored, and only the deserialised BOX_BAR_CODE is used.
                        string barcode = barcodes[0].Split(new char[] { ':' })[1];
                        new getBoxBarCode().Notify(dvw_taskno[0]["f_TASK_NO"].ToString(), barcode, out sResult);
                        getBoxBarCode.DATA boxinfo = new Base().DeSerialize<getBoxBarCode.DATA>(sResult);
                        string box_barcode = boxinfo.BOX_BAR_CODE;

                        // Queries getInOutCheckInfo with type "01" and the looked-up box barcode.
                        // Its reply is read below for OUT_MODE, REPICK_ARRAY and IS_LASTBOX.
                        bResult = new getInOutCheckInfo().Notify(dvw_taskno[0]["F_TASK_NO"].ToString(), "01", string.Empty, box_barcode, string.Empty, out sResult);

                        if (!bResult)
                        {
                            // The failure is raised as an exception so that the catch below builds
                            // the Flag 0 reply. Its Message then holds a timestamp and the
                            // service's error text.
                            throw new Exception("接口调用失败。" + DateTime.Now.ToString() + "\r\n接口：getInOutCheckInfo。" + "\r\n错误信息：" + sResult);
                        }

                        getInOutCheckInfo.DATA io = new Base().DeSerialize<getInOutCheckInfo.DATA>(sResult);
                        // Shared by the switch cases; only cases 3 to 6 add slot bits to it.
                        int pickuplocation = 0;

                        // Cases 1 and 2 issue a plain Move with no slot mask. Case 3 picks up the
                        // REPICK_ARRAY goods. Cases 4 to 6 repeat the IS_PAST binding match for
                        // the looked-up box and differ only in the three boolean flags passed to
                        // CreateMove. Any other value issues no move but still reaches the
                        // IS_LASTBOX check.
                        switch (io.OUT_MODE)
                        {
                            case "1"://出库
                                // In cases 1 and 2, Flag takes CreateMove's own result. In the
                                // other cases that result is not assigned to bResult.
                                bResult = StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Move.ToString("d"), "12030", "12032", box_barcode, ref sResult);
                                break;
                            case "2":
                                // With no WHERE clause this sets f_lastbox_barcode on every
                                // t_warehouse row, which matches the single-row reading at the
                                // top. Cases 2 to 6 all record the box this way before moving it.
                                DbHelperSQL.Query("update t_warehouse set f_lastbox_barcode='" + SqlText(box_barcode) + "'");
                                bResult = StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Move.ToString("d"), "12030", "12002", box_barcode, ref sResult);
                                break;
                            case "3"://回库
                                DbHelperSQL.Query("update t_warehouse set f_lastbox_barcode='" + SqlText(box_barcode) + "'");
                                // REPICK_ARRAY is comma separated. As in the IS_PICKUP path, codes
                                // missing from the report are skipped. A null REPICK_ARRAY throws,
                                // and the catch turns that into a Flag 0 reply.
                                string[] repick_barcodes = io.REPICK_ARRAY.Split(',');

                                foreach (string repick_barcode in repick_barcodes)
                                {
                                    foreach (string vs_barcode in barcodes)
                                    {
                                        int index = Int32.Parse(vs_barcode.Split(new char[] { ':' })[0]);
                                        string goods_barcode = vs_barcode.Split(new char[] { ':' })[1];
                                        if (goods_barcode == repick_barcode)
                                        {
                                            int ipickuplocation = 1;
                                            for (int j = 1; j < index; j++)
                                            {
                                                ipickuplocation *= 2;
                                            }
                                            pickuplocation += ipickuplocation;
                                            break;
                                        }
                                    }
                                }
                                Debug.WriteLine("VISIONRequestWithReturn IS_PICKUP pickuplocation = " + pickuplocation);
                                // Issues the same PickUp move as the IS_PICKUP path, but for the
                                // box returned by getBoxBarCode and with the REPICK_ARRAY mask.
                                StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.PickUp.ToString("d"), "12030", "17002"
                                  , box_barcode, pickuplocation, equipType, true, false, false, ref sResult);
                                break;
                            case "4"://盲拣回库
                                DbHelperSQL.Query("update t_warehouse set f_lastbox_barcode='" + SqlText(box_barcode) + "'");
                                getUserBind wsubind4 = new getUserBind();
                                // Bindings are requested for the looked-up box, not for the
                                // IO_VISION BOX_BARCODE used in the IS_PAST path. The failure and
                                // empty-binding checks are the same as in that path.
                                bResult = wsubind4.Notify(task_no, box_barcode, out sResult);
                                getUserBind.DATA jubind4 = new Base().DeSerialize<getUserBind.DATA>(sResult);
                                if (!bResult)
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", System.Security.SecurityElement.Escape(sResult));

                                if (!(jubind4 != null && jubind4.BINDS != null && jubind4.BINDS.Count > 0))
                                {
                                    bResult = false;
                                    sResult = string.Format("绑定信息条数为0");
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                }

                                // A binding with no reported match returns Flag 0 at once. The
                                // detail rows and the f_lastbox_barcode update already written
                                // remain, and the IS_LASTBOX check is skipped.
                                foreach (getUserBind.BIND bind in jubind4.BINDS)
                                {
                                    bool isFind = false;
                                    foreach (string barcode4 in barcodes)
                                    {
                                        isFind = false;
                                        int index = Int32.Parse(barcode4.Split(new char[] { ':' })[0]);
                                        string goods_barcode = barcode4.Split(new char[] { ':' })[1];
                                        if (goods_barcode == bind.BAR_CODE)
                                        {
                                            int ipickuplocation = 1;
                                            for (int j = 1; j < index; j++)
                                            {
                                                ipickuplocation *= 2;
                                            }
                                            pickuplocation += ipickuplocation;
                                            DbHelperSQL.ExecuteSql("insert into IO_VISION_DETAIL (BOX_BARCODE,GOODS_BARCODE,GOODS_LOCATION,USER_NO,USER_ADD,USER_NAME) values('"
                                                + SqlText(box_barcode) + "','" + SqlText(goods_barcode) + "'," + index
                                                + ",'" + SqlText(bind.USER_NO) + "','" + SqlText(bind.USER_ADD) + "','" + SqlText(bind.USER_NAME)
                                                + "')");
                                            isFind = true;
                                            break;
                                        }
                                    }
                                    if (!isFind)
                                    {
                                        bResult = false;
                                        sResult = string.Format("未找到条码");
                                        return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                    }
                                }
                                Debug.WriteLine("VISIONRequestWithReturn IS_PAST pickuplocation = " + pickuplocation);
                                // All three booleans are false here. Case 5 sets only the second
                                // one, and case 6 sets only the first.
                                StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Paste.ToString("d"), "12030", "17001",
                                   box_barcode, pickuplocation, equipType, false, false, false, ref sResult);
                                break;
                            case "5"://回库 上卷
                                DbHelperSQL.Query("update t_warehouse set f_lastbox_barcode='" + SqlText(box_barcode) + "'");
                                getUserBind wsubind5 = new getUserBind();
                                bResult = wsubind5.Notify(task_no, box_barcode, out sResult);
                                getUserBind.DATA jubind5 = new Base().DeSerialize<getUserBind.DATA>(sResult);
                                if (!bResult)
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", System.Security.SecurityElement.Escape(sResult));

                                if (!(jubind5 != null && jubind5.BINDS != null && jubind5.BINDS.Count > 0))
                                {
                                    bResult = false;
                                    sResult = string.Format("绑定信息条数为0");
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                }

                                foreach (getUserBind.BIND bind in jubind5.BINDS)
                                {
                                    bool isFind = false;
                                    foreach (string barcode5 in barcodes)
                                    {
                                        isFind = false;
                                        int index = Int32.Parse(barcode5.Split(new char[] { ':' })[0]);
                                        string goods_barcode = barcode5.Split(new char[] { ':' })[1];
                                        if (goods_barcode == bind.BAR_CODE)
                                        {
                                            int ipickuplocation = 1;
                                            for (int j = 1; j < index; j++)
                                            {
                                                ipickuplocation *= 2;
                                            }
                                            pickuplocation += ipickuplocation;
                                            DbHelperSQL.ExecuteSql("insert into IO_VISION_DETAIL (BOX_BARCODE,GOODS_BARCODE,GOODS_LOCATION,USER_NO,USER_ADD,USER_NAME) values('"
                                                + SqlText(box_barcode) + "','" + SqlText(goods_barcode) + "'," + index
                                                + ",'" + SqlText(bind.USER_NO) + "','" + SqlText(bind.USER_ADD) + "','" + SqlText(bind.USER_NAME)
                                                + "')");
                                            isFind = true;
                                            break;
                                        }
                                    }
                                    if (!isFind)
                                    {
                                        bResult = false;
                                        sResult = string.Format("未找到条码");
                                        return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                    }
                                }
                                Debug.WriteLine("VISIONRequestWithReturn IS_PAST pickuplocation = " + pickuplocation);
                                // Only the second boolean is true, which is the sole difference
                                // from case 4's move.
                                StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Paste.ToString("d"), "12030", "17001",
                                   box_barcode, pickuplocation, equipType, false, true, false, ref sResult);

                                break;
                            case "6"://回库 过卷
                                DbHelperSQL.Query("update t_warehouse set f_lastbox_barcode='" + SqlText(box_barcode) + "'");
                                getUserBind wsubind6 = new getUserBind();
                                bResult = wsubind6.Notify(task_no, box_barcode, out sResult);
                                getUserBind.DATA jubind6 = new Base().DeSerialize<getUserBind.DATA>(sResult);
                                if (!bResult)
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", System.Security.SecurityElement.Escape(sResult));

                                if (!(jubind6 != null && jubind6.BINDS != null && jubind6.BINDS.Count > 0))
                                {
                                    bResult = false;
                                    sResult = string.Format("绑定信息条数为0");
                                    return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                }

                                foreach (getUserBind.BIND bind in jubind6.BINDS)
                                {
                                    bool isFind = false;
                                    foreach (string barcode6 in barcodes)
                                    {
                                        isFind = false;
                                        int index = Int32.Parse(barcode6.Split(new char[] { ':' })[0]);
                                        string goods_barcode = barcode6.Split(new char[] { ':' })[1];
                                        if (goods_barcode == bind.BAR_CODE)
                                        {
                                            int ipickuplocation = 1;
                                            for (int j = 1; j < index; j++)
                                            {
                                                ipickuplocation *= 2;
                                            }
                                            pickuplocation += ipickuplocation;
                                            DbHelperSQL.ExecuteSql("insert into IO_VISION_DETAIL (BOX_BARCODE,GOODS_BARCODE,GOODS_LOCATION,USER_NO,USER_ADD,USER_NAME) values('"
                                                + SqlText(box_barcode) + "','" + SqlText(goods_barcode) + "'," + index
                                                + ",'" + SqlText(bind.USER_NO) + "','" + SqlText(bind.USER_ADD) + "','" + SqlText(bind.USER_NAME)
                                                + "')");
                                            isFind = true;
                                            break;
                                        }
                                    }
                                    if (!isFind)
                                    {
                                        bResult = false;
                                        sResult = string.Format("未找到条码");
                                        return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", sResult);
                                    }
                                }
                                Debug.WriteLine("VISIONRequestWithReturn IS_PAST pickuplocation = " + pickuplocation);
                                // Only the first boolean is true, which is the sole difference
                                // from case 4's move.
                                StaticClass.CreateMove(dvw_taskno[0]["f_TASK_NO"].ToString(), Enum.CONTROL_TYPE.Paste.ToString("d"), "12030", "17001",
                                   box_barcode, pickuplocation, equipType, true, false, false, ref sResult);
                                break;
                        }
                        // Reached after every OUT_MODE, including values with no case, unless a
                        // case returned early. With no WHERE clause, every t_warehouse row gets
                        // the flag.
                        if (io.IS_LASTBOX == "1")
                        {
                            DbHelperSQL.Query("update t_warehouse set F_LASTBOX_REACH_FLAG=1");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the try ends here: Flag becomes 0 and the exception message
                // becomes the reply text. Database writes made before the throw are not undone
                // here.
                bResult = false;
                sResult = ex.Message;
                Debug.WriteLine("VISIONRequestWithReturn Exception sResult = " + sResult);
            }
            // On success Message carries whatever the last downstream call wrote into sResult, escaped as text.
            return string.Format("<MVResponse><Flag>{0}</Flag><Message>{1}</Message></MVResponse>", bResult ? "1" : "0", System.Security.SecurityElement.Escape(sResult));
        }

        /// <summary>
        /// Returns the station's READ_FLAG when it is positive and 0 otherwise, including when no
        /// IO_VISION row has that station code. Only the first matching row is read, and a null
        /// READ_FLAG makes Convert.ToInt32 throw.
        /// </summary>
        public static int ReadyToHandleVision(string stationCode)
        {
            DataTable dt = DbHelperSQL.Query("select * from IO_VISION where STATION_CODE='" + SqlText(stationCode) + "'").Tables[0];
            if (dt == null || dt.Rows.Count <= 0)
            {
                return 0;
            }
            int read_flag = Convert.ToInt32(dt.Rows[0]["READ_FLAG"]);
            if (read_flag > 0)
            {
                return read_flag;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets READ_FLAG, written as a quoted string, on every IO_VISION row whose STATION_CODE
        /// equals device_code, and returns what ExecuteSql returns. If no row matches, the table is
        /// left unchanged.
        /// </summary>
        public static int Update_IO_Vision(string device_code, int read_flag)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update IO_VISION set READ_FLAG='" + read_flag.ToString() + "' where STATION_CODE='" + SqlText(device_code) + "'");
            if (strSql.Length > 0)
            {
                return DbHelperSQL.ExecuteSql(strSql.ToString());  
            }
            else
            {
                return -2;
            }
        }
    }
}
