/*
 * Order lookups and picking operations for the handheld client, each returning a ResultApi built
 * from the shared static Configulations. Read methods query the order, guide, stock, history and
 * location tables and copy rows or sums into Data, Total and status. A scanned value is routed by
 * Check_Pallet_or_Code to either a pallet check or an item-code check, and each check compares
 * guide quantities with stock at a location. The picking methods write through a multi-statement
 * batch or a stored-procedure CALL, test for the -1 failure value, then read the picked totals
 * back from tbl_history. When a query returns no rows, several methods return the ResultApi
 * without setting Data or status.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Web;

namespace evtetia.Bussines
{
    public class Orders_bak
    {
        /// <summary>
        /// Shared by all static methods here. Every call opens its own connection, so there is no
        /// transaction across methods.
        /// </summary>
        public static Configulations configs = new Configulations();

        public static ResultApi GetOrder_info(string order_id)
        {
            ResultApi kq = new ResultApi();
            try
            {
                System.Data.DataTable json_result = configs.GetDatatable("SELECT * FROM vt_order where ID_order =@order_id",
                    new MySqlParameter("@order_id", order_id));
                // With no matching order the result is returned untouched, with Data and status
                // left unset.
                if (json_result.Rows.Count > 0)
                {
                    kq.Data = json_result;
                    kq.Total = json_result.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi GetPcs_Guide(string order_id)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // SUM without GROUP BY always yields one row. When the order has no guide rows
                // that row holds NULL, which ToString turns into "" and the code maps to 0. Guide
                // rows of 5 and 3 give 8.
                System.Data.DataTable json_result = configs.GetDatatable("SELECT SUM(Pcs_Guide) AS sPcs FROM vt_orderguide where ID_order =@order_id",
                    new MySqlParameter("@order_id", order_id));

                if (json_result.Rows.Count > 0)
                {
                    List<Result_sPCS> kqu = new List<Result_sPCS>() { };
                    Result_sPCS su = new Result_sPCS();
                    su.sPcs = (json_result.Rows[0]["sPcs"].ToString() != "") ? Convert.ToInt32(json_result.Rows[0]["sPcs"].ToString()) : 0;
                    kqu.Add(su);
                    kq.Data = kqu;
                    kq.Total = json_result.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        /// <summary>
        /// Only the table is returned. On failure it is the empty table created above, and the
        /// error reaches the log only, because kq is discarded.
        /// </summary>
        public static System.Data.DataTable Get_order_Guide(string order_id)
        {
            ResultApi kq = new ResultApi();
            System.Data.DataTable json_result = new System.Data.DataTable();
            try
            {
                System.Data.DataTable json = configs.GetDatatable("SELECT PalletID AS Pallet,Location,Code,Pcs_Guide as 'Out', Pcs_In as 'In' FROM vt_orderguide where ID_order =@order_id",
                    new MySqlParameter("@order_id", order_id));
                json_result = json;
                kq.Total = json.Rows.Count;
                kq.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return json_result;
        }

        /// <summary>
        /// Only the first whitespace-separated token is checked, for example "0968123456 x" is
        /// checked as "0968123456". A 10-character token starting with 99, 0968 or 0986 is looked
        /// up as a pallet and anything else as an item code. Empty input returns an empty result.
        /// On an exception only error is set and nothing is logged.
        /// </summary>
        public static ResultApi Check_Pallet_or_Code(string str, string ID_Location, string impid, string OrderId)
        {
            ResultApi kq = new ResultApi();
            try
            {

                string s = configs.CollapseSpaces(str);
                if (s == "")
                    return kq;
                // Splitting on a single space works because CollapseSpaces has already reduced
                // every whitespace run to one space.
                string[] arraystr = configs.CollapseSpaces(str).Split(' ');
                string CPL = arraystr[0];
                if (CPL.Length == 10)
                {
                    // The 4-character prefixes are safe because this branch requires a length of
                    // exactly 10.
                    if (CPL.Substring(0, 2) == "99" || CPL.Substring(0, 4) == "0968" || CPL.Substring(0, 4) == "0986")
                    {
                        kq = CheckPallet_LocationInTblGuide(CPL, ID_Location);
                    }
                    else
                    {
                        kq = CheckCode_LocationInTblGuide(CPL, ID_Location, impid, OrderId);
                    }
                }
                else
                {
                    kq = CheckCode_LocationInTblGuide(CPL, ID_Location, impid, OrderId);
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
            }
            return kq;
        }

        public static ResultApi CheckPallet_LocationInTblGuide(string pallet_id, string ID_Location)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // GROUP BY means no matching pallet gives zero rows, and the result is then
                // returned with status and Data unset.
                System.Data.DataTable json_result = configs.GetDatatable("SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide WHERE Note_PalletId =@pallet_id group by Note_PalletId",
                    new MySqlParameter("@pallet_id", pallet_id));

                if (json_result.Rows.Count > 0)
                {
                    Result_Pallet_Code ss = new Result_Pallet_Code();
                    ss.Pcs_Guide = json_result.Rows[0]["Pcs_Guide"].ToString();
                    ss.item_code = json_result.Rows[0]["Code"].ToString();

                    // Counts and sums only stock rows with PCS above zero at the given location,
                    // so an emptied pallet counts as not found here.
                    System.Data.DataTable json_resultLuu = configs.GetDatatable("SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location =@ID_Location AND ts.PalletId =@pallet_id AND ts.PCS>0 GROUP BY ts.PalletId",
                                                                                new MySqlParameter("@ID_Location", ID_Location),
                                                                                new MySqlParameter("@pallet_id", pallet_id));
                    if (json_resultLuu.Rows.Count > 0)
                    {
                        ss.Luu_ID_Stock = json_resultLuu.Rows[0]["ID_Stock"].ToString();
                        ss.LuuPcs = json_resultLuu.Rows[0]["sPcs"].ToString();
                        if (Convert.ToInt32(json_resultLuu.Rows[0]["cC"].ToString()) > 0)
                        {
                            ss.luu_Pallet_ID = json_resultLuu.Rows[0]["PalletId"].ToString();
                        }
                    }
                    else
                    {
                        // The guide data is still returned with status Success; only msg signals
                        // that no stock was found at the location.
                        kq.msg = "PalletId not found";
                    }

                    kq.Data = ss;
                    kq.Total = json_result.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location, string impid, string OrderId)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // Matches the code within one order. The guide quantity is summed over every guide
                // row for that code in the order.
                System.Data.DataTable json_result = configs.GetDatatable("SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide WHERE Code =@code AND ID_order =@OrderId group by Code",
                    new MySqlParameter("@code", code),
                    new MySqlParameter("@OrderId", OrderId));

                if (json_result.Rows.Count > 0)
                {
                    Result_Pallet_Code ss = new Result_Pallet_Code();
                    ss.Pcs_Guide = json_result.Rows[0]["Pcs_Guide"].ToString();
                    ss.item_code = json_result.Rows[0]["Code"].ToString();

                    // sPcs here is the stock total for the code at the location, stored in LuuPcs,
                    // and is separate from the picked total read next.
                    System.Data.DataTable json_resultLuu = configs.GetDatatable("SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location =@ID_Location AND ts.Code =@code AND ts.PCS>0 GROUP BY ts.Code",
                        new MySqlParameter("@ID_Location", ID_Location),
                        new MySqlParameter("@code", code));
                    if (json_resultLuu.Rows.Count > 0)
                    {
                        ss.Luu_ID_Stock = json_resultLuu.Rows[0]["ID_Stock"].ToString();
                        ss.LuuPcs = json_resultLuu.Rows[0]["sPcs"].ToString();
                        if (Convert.ToInt32(json_resultLuu.Rows[0]["cC"].ToString()) > 0)
                        {
                            ss.luu_Pallet_ID = json_resultLuu.Rows[0]["PalletId"].ToString();

                            // COALESCE and the SIGNED cast make this always return one integer
                            // row, 0 when nothing was picked yet, so the Convert below does not
                            // meet an empty string.
                            System.Data.DataTable json_code = configs.GetDatatable("SELECT CAST(COALESCE(SUM(PCS), 0) AS SIGNED) AS sPcs FROM tbl_history th WHERE th.Imp_Id=@impid AND th.Code=@code AND th.ID_Order= @OrderId",
                                new MySqlParameter("@impid", impid),
                                new MySqlParameter("@code", code),
                                new MySqlParameter("@OrderId", OrderId));
                            if (json_code.Rows.Count > 0)
                            {
                                ss.sPcs = Convert.ToInt32(json_code.Rows[0]["sPcs"].ToString());
                            }
                        }
                    }
                    else
                    {
                        kq.msg = "PalletId not found";
                    }

                    kq.Data = ss;
                    kq.Total = json_result.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        /// <summary>
        /// Unlike the overload above, it sums guide quantity for the code across all orders and
        /// does not read picked totals from history.
        /// </summary>
        public static ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location)
        {
            ResultApi kq = new ResultApi();
            try
            {
                System.Data.DataTable json_result = configs.GetDatatable("SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide WHERE Code =@code group by Code",
                    new MySqlParameter("@code", code));

                if (json_result.Rows.Count > 0)
                {
                    Result_Pallet_Code ss = new Result_Pallet_Code();
                    ss.Pcs_Guide = json_result.Rows[0]["Pcs_Guide"].ToString();
                    ss.item_code = json_result.Rows[0]["Code"].ToString();

                    System.Data.DataTable json_resultLuu = configs.GetDatatable("SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location =@ID_Location AND ts.Code =@code AND ts.PCS>0 GROUP BY ts.Code",
                                                                                new MySqlParameter("@ID_Location", ID_Location),
                                                                                new MySqlParameter("@code", code));
                    if (json_resultLuu.Rows.Count > 0)
                    {
                        ss.Luu_ID_Stock = json_resultLuu.Rows[0]["ID_Stock"].ToString();
                        ss.LuuPcs = json_resultLuu.Rows[0]["sPcs"].ToString();
                        if (Convert.ToInt32(json_resultLuu.Rows[0]["cC"].ToString()) > 0)
                        {
                            ss.luu_Pallet_ID = json_resultLuu.Rows[0]["PalletId"].ToString();
                        }
                    }
                    else
                    {
                        kq.msg = "PalletId not found";
                    }

                    kq.Data = ss;
                    kq.Total = json_result.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        /// <summary>
        /// Succeeds even when no location matches, returning an empty table with Total 0.
        /// </summary>
        public static ResultApi Selecttbllocation(string location)
        {
            ResultApi kq = new ResultApi();
            try
            {
                System.Data.DataTable json_result = configs.GetDatatable("SELECT ID_Location FROM tbl_Location where Location = @location",
                    new MySqlParameter("@location", location));
                kq.Data = json_result;
                kq.Total = json_result.Rows.Count;
                kq.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi SelectSumPcsGroupCode_GroupImp_id(string impid, string Code, string OrderId)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // Always returns exactly one row, and sPcs is 0 when nothing matches because of
                // COALESCE.
                System.Data.DataTable json_result = configs.GetDatatable("SELECT CAST(COALESCE(SUM(PCS), 0) AS SIGNED) AS sPcs FROM tbl_history th WHERE th.Imp_Id=@impid AND th.Code=@Code AND th.ID_Order= @OrderId",
                    new MySqlParameter("@impid", impid),
                    new MySqlParameter("@Code", Code),
                    new MySqlParameter("@OrderId", OrderId));

                kq.Data = json_result;
                kq.Total = json_result.Rows.Count;
                kq.status = Returncode.Success;

            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi SelectSumPcsGroupCode_Imp_id(string impid, string Code, string OrderId)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // SUM without GROUP BY gives one row; with no history rows sPcs and Code are NULL.
                System.Data.DataTable json = configs.GetDatatable("SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id=@impid AND th.Code= @Code AND th.ID_Order= @OrderId",
                    new MySqlParameter("@impid", impid),
                    new MySqlParameter("@Code", Code),
                    new MySqlParameter("@OrderId", OrderId));

                kq.Data = json;
                kq.Total = json.Rows.Count;
                kq.status = Returncode.Success;

            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi Picking_test(string IDSTOCK, string UserId, string ImpId, string OrderID)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // The UPDATE takes one piece from the stock row, and then the INSERT copies that
                // row into history with PCS fixed at 1 and status PICKING. Both statements run in
                // one batch with no explicit transaction.
                string str = "UPDATE tbl_stock SET PCS = PCS-1, UpdateUser = @UserId, UpdateDate=CURRENT_TIMESTAMP() " +
                      "WHERE ID_Stock =@IDSTOCK;" +
                      "  INSERT INTO tbl_history(PalletID, ID_Location, Code, PCS, DateIn, PalletStatus, CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock, Imp_Id, ID_Order) " +
                      "SELECT Note_PalletId, ID_Location, Code, 1, DateIn,'PICKING', CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock,@ImpId,@OrderID FROM tbl_stock WHERE ID_Stock = @IDSTOCK;";

                int exec = configs.Execute_cmd(str,
                    new MySqlParameter("@UserId", UserId),
                    new MySqlParameter("@IDSTOCK", IDSTOCK),
                    new MySqlParameter("@ImpId", ImpId),
                    new MySqlParameter("@OrderID", OrderID));
                // The batch produces no result set, so success shows as 0 and only -1 means the
                // batch threw. On failure status is left unset and only the fixed message is set.
                if (exec != -1)
                {
                    // Total picked for this stock row under this import, summed over all of its
                    // history rows.
                    System.Data.DataTable json = configs.GetDatatable("SELECT SUM(th.PCS) AS sPcs FROM tbl_history th WHERE th.ID_Stock =@IDSTOCK AND Imp_Id=@ImpId",
                        new MySqlParameter("@IDSTOCK", IDSTOCK),
                        new MySqlParameter("@ImpId", ImpId));

                    kq.Data = json;
                    kq.Total = json.Rows.Count;
                    kq.status = Returncode.Success;
                }
                else
                {
                    kq.error = "Lưu dữ liệu không thành công";
                    kq.msg = "Lưu dữ liệu không thành công";
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi Picking(string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // The procedure is called as plain command text, so the @ placeholders are bound
                // as ordinary parameters. The logged text shows the placeholders, not the values.
                string str = "CALL sp_Picking_android ( @UserId,@IDSTOCK, @ImpId, @OrderID,@Code)";
                configs.Logger_Info(str);
                int exec = configs.Execute_cmd(str,
                    new MySqlParameter("@UserId", UserId),
                    new MySqlParameter("@IDSTOCK", IDSTOCK),
                    new MySqlParameter("@ImpId", ImpId),
                    new MySqlParameter("@OrderID", OrderID),
                    new MySqlParameter("@Code", Code));
                if (exec != -1)
                {
                    System.Data.DataTable json = configs.GetDatatable("SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id=@ImpId AND th.Code= @Code AND th.ID_Order= @OrderID",
                        new MySqlParameter("@ImpId", ImpId),
                        new MySqlParameter("@Code", Code),
                        new MySqlParameter("@OrderID", OrderID));
                    // The SUM query always returns one row. A NULL sum becomes "" and is mapped to
                    // 0; three picks of one piece give 3.
                    if (json.Rows.Count > 0)
                    {
                        List<Result_sPCS_Code> kqu = new List<Result_sPCS_Code>() { };
                        Result_sPCS_Code su = new Result_sPCS_Code();
                        su.sPcs = (json.Rows[0]["sPcs"].ToString() != "") ? Convert.ToInt32(json.Rows[0]["sPcs"].ToString()) : 0;
                        su.Code = json.Rows[0]["Code"].ToString();
                        kqu.Add(su);
                        kq.Data = kqu;
                        kq.Total = json.Rows.Count;
                        kq.status = Returncode.Success;
                    }
                    else
                    {
                        kq.Total = 0;
                        kq.status = Returncode.Success;
                    }
                }
                else
                {
                    kq.Total = 0;
                    kq.status = Returncode.Error;
                    kq.error = "Lưu dữ liệu không thành công";
                    kq.msg = "Lưu dữ liệu không thành công";
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        public static ResultApi Picking_nguyenkien(string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // Copies the whole current PCS of the stock row into history, not a fixed 1.
                // Because it comes before the CALL in the batch, it reads tbl_stock as it is
                // before the procedure runs.
                string str_his = " INSERT INTO tbl_history(PalletID, ID_Location, Code, PCS, PalletStatus, CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock, Imp_Id, ID_Order, DateIn) " +
                    "SELECT ts.PalletID, ts.ID_Location, ts.Code, ts.PCS,'PICKING',ts.CreateUser,CURRENT_TIMESTAMP(),@UserId, CURRENT_TIMESTAMP(),@IDSTOCK,@ImpId,@OrderID, ts.Datein" +
                    " FROM tbl_stock ts WHERE ts.ID_Stock = @IDSTOCK";
                configs.Logger_Info(str_his);
                string str = "CALL sp_PickingHangnguyenkien_android ( @UserId,@IDSTOCK, @ImpId, @OrderID,@Code)";
                configs.Logger_Info(str);
                // The history insert and the procedure run inside one explicit transaction and are
                // committed together. Any exception makes Execute_cmd return -1.
                int exec = configs.Execute_cmd("START TRANSACTION;" + str_his + ";" + str + ";COMMIT;",
                    new MySqlParameter("@UserId", UserId),
                    new MySqlParameter("@IDSTOCK", IDSTOCK),
                    new MySqlParameter("@ImpId", ImpId),
                    new MySqlParameter("@OrderID", OrderID),
                    new MySqlParameter("@Code", Code));

                if (exec != -1)
                {
                    // sPcs is the total picked for this stock row under the import, and sPcs2
                    // below is the total for the code within the order.
                    System.Data.DataTable json = configs.GetDatatable("SELECT SUM(th.PCS) AS sPcs FROM tbl_history th WHERE th.ID_Stock =@IDSTOCK AND Imp_Id=@ImpId",
                        new MySqlParameter("@IDSTOCK", IDSTOCK),
                        new MySqlParameter("@ImpId", ImpId));
                    List<Result_sPCS_Code> kqu = new List<Result_sPCS_Code>() { };
                    if (json.Rows.Count > 0)
                    {
                        Result_sPCS_Code su = new Result_sPCS_Code();
                        su.sPcs = (json.Rows[0]["sPcs"].ToString() != "") ? Convert.ToInt32(json.Rows[0]["sPcs"].ToString()) : 0;
                        // su is added before sPcs2 and Code are set. The list holds the same
                        // object, so those later assignments still show in Data.
                        kqu.Add(su);
                        kq.Data = kqu;
                        kq.Total = json.Rows.Count;
                        kq.status = Returncode.Success;

                        System.Data.DataTable json_code = configs.GetDatatable("SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id = @ImpId AND th.Code = @Code AND th.ID_Order = @OrderID",
                            new MySqlParameter("@ImpId", ImpId),
                            new MySqlParameter("@Code", Code),
                            new MySqlParameter("@OrderID", OrderID));
                        if (json_code.Rows.Count > 0)
                        {
                            su.sPcs2 = (json_code.Rows[0]["sPcs"].ToString() != "") ? Convert.ToInt32(json_code.Rows[0]["sPcs"].ToString()) : 0;
                            su.Code = json_code.Rows[0]["Code"].ToString();
                        }
                    }
                    else
                    {
                        kq.Total = 0;
                        kq.status = Returncode.Success;
                    }
                }
                else
                {
                    kq.error = "Lưu dữ liệu không thành công";
                    kq.msg = "Lưu dữ liệu không thành công";
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return kq;
        }

        /// <summary>
        /// Runs the finish procedure, then returns the order's guide rows (pallet, location, code,
        /// out and in quantities) so the client can show the final state.
        /// </summary>
        public static ResultApi FinishPicking(string UserId, string OrderID)
        {
            ResultApi kq = new ResultApi();
            try
            {
                int exec = configs.Execute_cmd(" CALL sp_FinshPicking_android (@UserId,@OrderID);",
                    new MySqlParameter("@UserId", UserId),
                    new MySqlParameter("@OrderID", OrderID));
                if (exec != -1)
                {
                    System.Data.DataTable json = configs.GetDatatable("SELECT PalletID AS Pallet,Location,Code,Pcs_Guide as 'Out', Pcs_In as 'In' FROM vt_orderguide where ID_order =@OrderID",
                        new MySqlParameter("@OrderID", OrderID));

                    kq.Data = json;
                    kq.Total = json.Rows.Count;
                    kq.status = Returncode.Success;
                }
                else
                {
                    // On failure status is left unset and only error and msg carry the fixed
                    // message.
                    kq.error = "Finish dữ liệu không thành công";
                    kq.msg = "Finish dữ liệu không thành công";
                }
            }
            catch (Exception ex)
            {
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }

            return kq;
        }
    }
}
