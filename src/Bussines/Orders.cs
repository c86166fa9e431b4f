/*
 * Serves an order picking flow against a MySQL database through the shared configs helper. It
 * reads the guide view vt_orderguide_na0 for an order and resolves a scanned pallet or item code
 * to guide quantities and stock at a location. It records picks in tbl_history and closes an order
 * through stored procedures. Every method is static and builds its SQL from values passed through
 * Esc, or, in one query, a bound parameter. Exceptions are caught inside each method rather than
 * thrown, and all but Check_Pallet_or_Code write them to the error log.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace evtetia.Bussines
{
    public class Orders
    {
        /// <summary>
        /// Every method uses this one static instance for queries, commands and logging.
        /// </summary>
        public static Configulations configs = new Configulations();
        /// <summary>
        /// Maps null to an empty string, so a missing argument becomes '' inside the quoted SQL
        /// literal instead of failing; other text goes through MySqlHelper.EscapeString before it
        /// is concatenated into a query.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? "" : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Builds one summary for an order: guide and loaded piece totals, the full guide table,
        /// and the import id of the latest PICKING history row. When the order has no guide rows it
        /// returns Success with Total 0 and no Data.
        /// </summary>
        public static ResultApi GetTotalOrder_info(string order_id)
        {
            ResultApi result = new ResultApi();
            try
            {
                List<Result_Total_order> ls = new List<Result_Total_order>();
                Result_Total_order result_ = new Result_Total_order();
                // Loading arrives as the text Loaded/Pcs_Guide, so both counts are parsed back out
                // of it below.
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Location,Code,concat(Loaded,'/',Pcs_Guide) as 'Loading',PalletID AS Pallet,Status FROM vt_orderguide_na0 where ID_order ='" + Esc(order_id) + "'");
                if (dt.Rows.Count > 0)
                {
                    result_.Order_ID = order_id;
                    // Holds the codes already counted; only the first row seen for each Code adds
                    // to the totals.
                    List<string> lscode = new List<string>();

                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // For rows (A, 3/5), (A, 2/5), (B, 1/4) the second A row is skipped,
                        // giving PCS_guide 5+4=9 and PCS_loaded 3+1=4.
                        if (!lscode.Contains(dr["Code"].ToString()))
                        {
                            lscode.Add(dr["Code"].ToString());
                            // Index 0 is Loaded and index 1 is Pcs_Guide; an empty side counts as
                            // 0.
                            string[] a = dr["Loading"].ToString().Split('/');
                            result_.PCS_guide += a[1] != "" ? Convert.ToInt32(a[1]) : 0;
                            result_.PCS_loaded += a[0] != "" ? Convert.ToInt32(a[0]) : 0;
                        }
                    }
                    result_.DataTables = dt;
                    // The highest id_his is the most recent PICKING row of this order, and its
                    // Imp_id becomes the summary's import id; with no such history Imp_ID stays
                    // empty.
                    System.Data.DataTable dt_imp_id = configs.GetDatatable(@"SELECT * FROM tbl_history th WHERE  th.ID_Order='" + Esc(order_id) + "' AND th.PalletStatus = 'PICKING' ORDER BY id_his DESC limit 1");
                    if (dt_imp_id.Rows.Count > 0)
                    {
                        result_.Imp_ID = dt_imp_id.Rows[0]["Imp_id"].ToString();
                    }
                    ls.Add(result_);
                    result.Data = ls;
                    result.Total = ls.Count;
                    result.status = Returncode.Success;
                }
                else
                {
                    result.Total = 0;
                    result.status = Returncode.Success;
                }

            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes both to error and to the
                // error log, and status becomes Error.
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Returns the raw guide table in Data; when the order has no rows nothing is set, so
        /// status keeps its default and Total stays 0.
        /// </summary>
        public static ResultApi GetOrder_info(string order_id)
        {
            ResultApi result = new ResultApi();
            try
            {
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Location,Code, concat(Loaded, '/', Pcs_Guide) as 'Loading',PalletID AS Pallet,Status FROM vt_orderguide_na0 where ID_order ='" + Esc(order_id) + "'");
                if (dt.Rows.Count > 0)
                {
                    result.Data = dt;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        public static ResultApi GetPcs_Guide(string order_id)
        {
            ResultApi result = new ResultApi();
            try
            {
                // An aggregate with no GROUP BY yields one row even when nothing matches; its NULL
                // sum reads as empty text and becomes 0 below.
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT SUM(Pcs_Guide) AS sPcs FROM vt_orderguide_na0 where ID_order ='" + Esc(order_id) + "'");
                if (dt.Rows.Count > 0)
                {
                    List<Result_sPCS> ls = new List<Result_sPCS>();
                    Result_sPCS result_ = new Result_sPCS();
                    result_.sPcs = dt.Rows[0]["sPcs"].ToString() != "" ? Convert.ToInt32(dt.Rows[0]["sPcs"].ToString()) : 0;
                    ls.Add(result_);
                    result.Data = ls;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Returns the DataTable itself instead of an envelope; after an exception it logs and
        /// returns a new table with no columns or rows.
        /// </summary>
        public static System.Data.DataTable Get_order_Guide(string order_id)
        {
            ResultApi result = new ResultApi();
            System.Data.DataTable dtresult = new System.Data.DataTable();
            try
            {
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Location,Code, concat(Loaded, '/', Pcs_Guide) as 'Loading',PalletID AS Pallet,Status FROM vt_orderguide_na0 where ID_order='" + Esc(order_id) + "'");
                dtresult = dt;
                result.Total = dt.Rows.Count;
                result.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return dtresult;
        }
        /// <summary>
        /// Routes one scan to the pallet lookup or the item-code lookup and returns that lookup's
        /// result. Only the first space-separated token is used, and blank input returns a default
        /// result with Total 0.
        /// </summary>
        public static ResultApi Check_Pallet_or_Code(string str, string ID_Location, string impid, string OrderId)
        {
            ResultApi result = new ResultApi();
            try
            {
                string str2 = configs.CollapseSpaces(str);
                if (str2 == "")
                { return result; }
                string[] value = configs.CollapseSpaces(str).Split(' ');

                // A 10-character token starting with 99, 0968 or 0986 goes to the pallet lookup:
                // 0968123456 is treated as a pallet, while 1234567890 and tokens of any other
                // length go to the code lookup scoped to the import and order.
                if (value[0].Length == 10)
                {
                    if (value[0].Substring(0, 2) == "99" || value[0].Substring(0, 4) == "0968" || value[0].Substring(0, 4) == "0986")
                    {
                        result = CheckPallet_LocationInTblGuide(value[0], ID_Location);
                    }
                    else
                    {
                        result = CheckCode_LocationInTblGuide(value[0], ID_Location, impid, OrderId);
                    }
                }
                else
                {
                    result = CheckCode_LocationInTblGuide(value[0], ID_Location, impid, OrderId);
                }


            }
            catch (Exception ex)
            {
                // This handler only records the exception text; it neither logs nor sets status.
                result.error = ex.ToString();
            }
            return result;


        }
        /// <summary>
        /// Looks up a pallet's guide total and item code, then the stock held for that pallet at
        /// ID_Location. It returns Success whenever the guide has the pallet, even with no matching
        /// stock, in which case msg is set and the Luu fields stay empty.
        /// </summary>
        public static ResultApi CheckPallet_LocationInTblGuide(string pallet_id, string ID_Location)
        {
            ResultApi result = new ResultApi();
            try
            {
                // The filter and the grouping use the same Note_PalletId, so the query returns at
                // most one row, and Pcs_Guide totals all guide lines of the pallet.
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide_na0 WHERE Note_PalletId ='" + Esc(pallet_id) + "' group by Note_PalletId");
                if (dt.Rows.Count > 0)
                {
                    Result_Pallet_Code result_pallet_code = new Result_Pallet_Code();
                    result_pallet_code.Pcs_Guide = dt.Rows[0]["Pcs_Guide"].ToString();
                    result_pallet_code.item_code = dt.Rows[0]["Code"].ToString();
                    // Only stock rows with PCS above 0 count; sPcs is their piece total at this
                    // location for the pallet.
                    System.Data.DataTable dtspalletid = configs.GetDatatable(@"SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location ='" + Esc(ID_Location) + "' AND ts.PalletId ='" + Esc(pallet_id) + "' AND ts.PCS>0 GROUP BY ts.PalletId");
                    if (dtspalletid.Rows.Count > 0)
                    {
                        result_pallet_code.Luu_ID_Stock = dtspalletid.Rows[0]["ID_Stock"].ToString();
                        result_pallet_code.LuuPcs = dtspalletid.Rows[0]["sPcs"].ToString();
                        if (Convert.ToInt32(dtspalletid.Rows[0]["cC"].ToString()) > 0)
                        {
                            result_pallet_code.luu_Pallet_ID = dtspalletid.Rows[0]["PalletId"].ToString();
                        }
                    }
                    else
                    {
                        result.msg = "PalletId not found";
                    }
                    result.Data = result_pallet_code;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Resolves an item code within one order: its guide total, its stock at the location, and
        /// in sPcs the pieces this import has already picked for the order.
        /// </summary>
        public static ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location, string impid, string OrderId)
        {
            ResultApi result = new ResultApi();
            try
            {
                // Grouping by Code, id_location and PalletId gives one row per place the code is
                // guided from; OrderId is bound as a parameter while the other values are escaped
                // into the text.
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide_na0 WHERE Code ='" + Esc(code) + "' AND ID_order = @OrderId group by Code,id_location,PalletId", new MySql.Data.MySqlClient.MySqlParameter("@OrderId", OrderId));
                if (dt.Rows.Count > 0)
                {
                    // With more than one row the code alone does not pick out a single guide line,
                    // so the method stops with a fixed message in both msg and error, Total 0 and
                    // status at its default.
                    if (dt.Rows.Count > 1)
                    {
                        result.msg = "Trường hợp này phải bắn vào mã Pallet ID";
                        result.Total = 0;
                        result.error = "Trường hợp này phải bắn vào mã Pallet ID";
                        return result;
                    }
                    Result_Pallet_Code result_pallet_code = new Result_Pallet_Code();
                    result_pallet_code.Pcs_Guide = dt.Rows[0]["Pcs_Guide"].ToString();
                    result_pallet_code.item_code = dt.Rows[0]["Code"].ToString();
                    // Stock is grouped by Code, so several stock rows of this code at the location
                    // fold into one row whose sPcs sums them all.
                    System.Data.DataTable dtspalletid = configs.GetDatatable(@"SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location ='" + Esc(ID_Location) + "' AND ts.Code ='" + Esc(code) + "' AND ts.PCS>0 GROUP BY ts.Code");
                    if (dtspalletid.Rows.Count > 0)
                    {
                        result_pallet_code.Luu_ID_Stock = dtspalletid.Rows[0]["ID_Stock"].ToString();
                        result_pallet_code.LuuPcs = dtspalletid.Rows[0]["sPcs"].ToString();
                        // COUNT skips NULL PalletId values, so stock without a pallet id gives cC
                        // 0 and leaves luu_Pallet_ID empty.
                        if (Convert.ToInt32(dtspalletid.Rows[0]["cC"].ToString()) > 0)
                        {
                            result_pallet_code.luu_Pallet_ID = dtspalletid.Rows[0]["PalletId"].ToString();
                        }
                        // The query matches SelectSumPcsGroupCode_GroupImp_id; COALESCE turns a
                        // missing history into 0, so the conversion below reads a number even
                        // before anything is picked.
                        System.Data.DataTable dt2 = configs.GetDatatable(@"SELECT CAST(COALESCE(SUM(PCS), 0) AS SIGNED) AS sPcs FROM tbl_history th WHERE th.Imp_Id='" + Esc(impid) + "' AND th.Code='" + Esc(code) + "' AND th.ID_Order= '" + Esc(OrderId) + "'");
                        if (dt2.Rows.Count > 0)
                        {
                            result_pallet_code.sPcs = Convert.ToInt32(dt2.Rows[0]["sPcs"].ToString());
                        }
                    }
                    else
                    {
                        // With no stock at the location the history sum is skipped too, so sPcs
                        // stays 0 while status is still Success.
                        result.msg = "PalletId not found";
                    }
                    result.Data = result_pallet_code;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// This overload takes no import or order, so the guide total spans every order holding the
        /// code, and sPcs is never filled and stays 0.
        /// </summary>
        public static ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location)
        {
            ResultApi result = new ResultApi();
            try
            {
                // Grouped by Code alone, the query returns at most one row, so the ambiguity check
                // of the other overload has nothing to catch here.
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT Sum(Pcs_Guide) as Pcs_Guide, Code FROM vt_orderguide_na0 WHERE Code ='" + Esc(code) + "' group by Code");
                if (dt.Rows.Count > 0)
                {
                    Result_Pallet_Code result_pallet_code = new Result_Pallet_Code();
                    result_pallet_code.Pcs_Guide = dt.Rows[0]["Pcs_Guide"].ToString();
                    result_pallet_code.item_code = dt.Rows[0]["Code"].ToString();
                    System.Data.DataTable dtspalletid = configs.GetDatatable(@"SELECT COUNT(PalletId) AS cC, SUM(ts.PCS) AS sPcs, ts.ID_Stock, PalletId FROM tbl_stock ts WHERE ts.ID_Location ='" + Esc(ID_Location) + "' AND ts.Code ='" + Esc(code) + "' AND ts.PCS>0 GROUP BY ts.Code");
                    if (dtspalletid.Rows.Count > 0)
                    {
                        result_pallet_code.Luu_ID_Stock = dtspalletid.Rows[0]["ID_Stock"].ToString();
                        result_pallet_code.LuuPcs = dtspalletid.Rows[0]["sPcs"].ToString();
                        if (Convert.ToInt32(dtspalletid.Rows[0]["cC"].ToString()) > 0)
                        {
                            result_pallet_code.luu_Pallet_ID = dtspalletid.Rows[0]["PalletId"].ToString();
                        }
                    }
                    else
                    {
                        result.msg = "PalletId not found";
                    }
                    result.Data = result_pallet_code;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Returns one ID_Location row for each guide row at that location name, so the same id can
        /// repeat; Total is that row count.
        /// </summary>
        public static ResultApi Selecttbllocation(string location)
        {
            ResultApi result = new ResultApi();
            try
            {
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT ID_Location FROM vt_orderguide_na0 where Location = '"+ Esc(location) +"'");
                result.Data = dt;
                result.Total = dt.Rows.Count;
                result.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Returns the picked total as a one-row table whose sPcs is 0 rather than NULL when
        /// nothing matches.
        /// </summary>
        public static ResultApi SelectSumPcsGroupCode_GroupImp_id(string impid, string Code, string OrderId)
        {
            ResultApi result = new ResultApi();
            try
            {
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT CAST(COALESCE(SUM(PCS), 0) AS SIGNED) AS sPcs FROM tbl_history th WHERE th.Imp_Id='" + Esc(impid) + "' AND th.Code='" + Esc(Code) + "' AND th.ID_Order= '" + Esc(OrderId) + "'");
                result.Data = dt;
                result.Total = dt.Rows.Count;
                result.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Uses the same filter as the method above but returns the raw SUM together with Code;
        /// with no history the single row holds NULLs, which read as empty text.
        /// </summary>
        public static ResultApi SelectSumPcsGroupCode_Imp_id(string impid, string Code, string OrderId)
        {
            ResultApi result = new ResultApi();
            try
            {
                System.Data.DataTable dt = configs.GetDatatable(@"SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id='" + Esc(impid) + "' AND th.Code= '" + Esc(Code) + "' AND th.ID_Order= '" + Esc(OrderId) + "'");
                result.Data = dt;
                result.Total = dt.Rows.Count;
                result.status = Returncode.Success;
            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Picks one piece with two statements sent as one command: tbl_stock loses one PCS, then a
        /// PICKING history row with PCS 1 is copied from that stock row. A return of -1 from
        /// Execute_cmd is treated as failure and sets only error and msg.
        /// </summary>
        public static ResultApi Picking_test(string IDSTOCK, string UserId, string ImpId, string OrderID)
        {
            ResultApi result = new ResultApi();
            try
            {
                // The UPDATE runs first because the INSERT selects UpdateUser and UpdateDate from
                // the stock row, so the history row records the values the UPDATE has just
                // written.
                string _sql = "UPDATE tbl_stock SET PCS = PCS-1, UpdateUser = '" + Esc(UserId) + "', UpdateDate=CURRENT_TIMESTAMP() WHERE ID_Stock ='" + Esc(IDSTOCK) + "';  INSERT INTO tbl_history(PalletID, ID_Location, Code, PCS, DateIn, PalletStatus, CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock, Imp_Id, ID_Order) SELECT Note_PalletId, ID_Location, Code, 1, DateIn,'PICKING', CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock,'" + Esc(ImpId) + "','" + Esc(OrderID) + "' FROM tbl_stock WHERE ID_Stock = '" + Esc(IDSTOCK) + "';";

                int exec = configs.Execute_cmd(_sql);
                if (exec != -1)
                {
                    // Data is the running total this import has picked from the stock row; for
                    // example, three earlier scans plus this one give 4.
                    System.Data.DataTable dt = configs.GetDatatable(@"SELECT SUM(th.PCS) AS sPcs FROM tbl_history th WHERE th.ID_Stock ='" + Esc(IDSTOCK) + "' AND Imp_Id='" + Esc(ImpId) + "'");
                    result.Data = dt;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }
                else
                {
                    result.error = "Lưu dữ liệu không thành công";
                    result.msg = "Lưu dữ liệu không thành công";
                }


            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Picks through the stored procedure sp_Picking_android, passing user, stock row, import,
        /// order and code, then reports the code's picked total and the guide table. The SQL is
        /// written to the info log before it runs.
        /// </summary>
        public static ResultApi Picking(string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            ResultApi result = new ResultApi();
            try
            {
                string _sql = @"CALL sp_Picking_android ( '" + Esc(UserId) + "','" + Esc(IDSTOCK) + "', '" + Esc(ImpId) + "', '" + Esc(OrderID) + "','" + Esc(Code) + "')";
                configs.Logger_Info(_sql);
                int exec = configs.Execute_cmd(_sql);
                if (exec != -1)
                {
                   // As an ungrouped aggregate this yields one row; a NULL sum reads as empty text
                   // and becomes 0, and Code is then empty as well.
                   System.Data.DataTable dt = configs.GetDatatable(@"SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id='" + Esc(ImpId) + "' AND th.Code= '" + Esc(Code) + "' AND th.ID_Order= '" + Esc(OrderID) + "'");
                    if (dt.Rows.Count > 0)

                    {
                        List<Result_sPCS_Code> ls = new List<Result_sPCS_Code>();
                        Result_sPCS_Code result_sPCS_Code = new Result_sPCS_Code();
                        result_sPCS_Code.sPcs = dt.Rows[0]["sPcs"].ToString() != "" ? Convert.ToInt32(dt.Rows[0]["sPcs"].ToString()) : 0;
                        result_sPCS_Code.Code = dt.Rows[0]["Code"].ToString();
                        // Data2 carries the order's guide table, read after the procedure has run;
                        // it stays null when the order has no guide rows.
                        System.Data.DataTable dt2 = configs.GetDatatable(@"SELECT Location,Code,concat( Loaded,'/',Pcs_Guide) as 'Loading',PalletID AS Pallet,Status FROM vt_orderguide_na0 where ID_order ='" + Esc(OrderID) + "'");
                        if (dt2.Rows.Count > 0)
                        {
                            result_sPCS_Code.Data2 = dt2;
                        }
                        ls.Add(result_sPCS_Code);
                        result.Data = ls;
                        result.Total = dt.Rows.Count;
                        result.status = Returncode.Success;
                    }
                    else
                    {
                        result.Total = 0;
                        result.status = Returncode.Success;
                    }

                }
                else
                {
                    // Here a failed command sets status to Error and Total to 0 as well as both
                    // messages.
                    result.Total = 0;
                    result.status = Returncode.Error;
                    result.error = "Lưu dữ liệu không thành công";
                    result.msg = "Lưu dữ liệu không thành công";
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Picks a whole stock row: a history row takes the row's full PCS, then
        /// sp_PickingHangnguyenkien_android runs. sPcs is this import's total from the stock row,
        /// and sPcs2 is its total for the code within the order.
        /// </summary>
        public static ResultApi Picking_nguyenkien( string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            ResultApi result = new ResultApi();
            try
            {
               // The history row copies ts.PCS at the moment of the insert, and the insert comes
               // before the procedure call, so it records what the stock row held before that
               // call.
               string _sql_his = @" INSERT INTO tbl_history(PalletID, ID_Location, Code, PCS, PalletStatus, CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock, Imp_Id, ID_Order, DateIn) SELECT ts.PalletID, ts.ID_Location, ts.Code, ts.PCS,'PICKING',ts.CreateUser,CURRENT_TIMESTAMP(),'" + Esc(UserId) +"', CURRENT_TIMESTAMP(),'"+ Esc(IDSTOCK) +"','"+ Esc(ImpId) +"','"+ Esc(OrderID) + "', ts.Datein FROM tbl_stock ts WHERE ts.ID_Stock = '" + Esc(IDSTOCK) + "'";
               configs.Logger_Info(_sql_his);
                string _sql = @"CALL sp_PickingHangnguyenkien_android ( '" + Esc(UserId) + "','" + Esc(IDSTOCK) + "', '" + Esc(ImpId) + "', '" + Esc(OrderID) + "','" + Esc(Code) + "')";
                configs.Logger_Info(_sql);
                // START TRANSACTION and the final COMMIT put the history insert and the procedure
                // call in one transaction sent as a single command.
                int exec = configs.Execute_cmd("START TRANSACTION;" + _sql_his + ";" + _sql + ";COMMIT;");
                if (exec != -1)
                {
                    System.Data.DataTable dt = configs.GetDatatable(@"SELECT SUM(th.PCS) AS sPcs FROM tbl_history th WHERE th.ID_Stock ='" + Esc(IDSTOCK) + "' AND Imp_Id='" + Esc(ImpId) + "'");
                   
                    List<Result_sPCS_Code> ls = new List<Result_sPCS_Code>();
                    if (dt.Rows.Count > 0)
                    {
                        Result_sPCS_Code result_sPCS_Code = new Result_sPCS_Code();
                        result_sPCS_Code.sPcs = dt.Rows[0]["sPcs"].ToString() != "" ? Convert.ToInt32(dt.Rows[0]["sPcs"].ToString()) : 0;
                        System.Data.DataTable dt2 = configs.GetDatatable(@"SELECT SUM(PCS) AS sPcs, th.Code FROM tbl_history th WHERE th.Imp_Id = '" + Esc(ImpId) + "' AND th.Code = '" + Esc(Code) + "' AND th.ID_Order = '" + Esc(OrderID) + "'");
                        if (dt2.Rows.Count > 0)
                        {
                            result_sPCS_Code.sPcs2 = dt2.Rows[0]["sPcs"].ToString() != "" ? Convert.ToInt32(dt2.Rows[0]["sPcs"].ToString()) : 0;
                            result_sPCS_Code.Code = dt2.Rows[0]["Code"].ToString();
                        }
                        System.Data.DataTable dt3 = configs.GetDatatable(@"SELECT Location,Code, concat(Loaded, '/', Pcs_Guide) as 'Loading',PalletID AS Pallet,Status FROM vt_orderguide_na0 where ID_order ='" + Esc(OrderID) + "'");
                        if (dt3.Rows.Count > 0)
                        {
                            result_sPCS_Code.Data2 = dt3;
                        }
                        ls.Add(result_sPCS_Code);
                        result.Data = ls;
                        result.Total = dt.Rows.Count;
                        result.status = Returncode.Success;
                    }
                    else
                    {
                        result.Total = 0;
                        result.status = Returncode.Success;
                    }

                }
                else
                {
                    // On this failure path status keeps its default and Total stays 0.
                    result.error = "Lưu dữ liệu không thành công";
                    result.msg = "Lưu dữ liệu không thành công";
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Closes an order through sp_FinishPicking_android, then returns the guide rows still
        /// short of their guide quantity.
        /// </summary>
        public static ResultApi FinishPicking (string UserId,string OrderID)
        {
            ResultApi result = new ResultApi();
            try
            {
                int exec = configs.Execute_cmd(@" CALL sp_FinishPicking_android ('" + Esc(UserId) + "','" + Esc(OrderID) + "');");

                if (exec != -1)
                {
                    // Pcs_Guide > Loaded keeps only lines that are not fully loaded: Loaded 3
                    // against Guide 5 is returned, 5 against 5 is not. Loaded and Guide come back
                    // as separate columns, and an empty table means no line is short.
                    System.Data.DataTable dt = configs.GetDatatable(@"SELECT Location,Code, Loaded ,Pcs_Guide as 'Guide',Status,PalletID AS Pallet FROM vt_orderguide_na0 where Pcs_Guide > Loaded and ID_order ='" + Esc(OrderID) + "'");
                    result.Data = dt;
                    result.Total = dt.Rows.Count;
                    result.status = Returncode.Success;
                }
                else
                {
                    result.error = "Finish dữ liệu không thành công";
                    result.msg = "Finish dữ liệu không thành công";
                }

            }
            catch (Exception ex)
            {
                result.error = ex.ToString();
                result.status = Returncode.Error;
                configs.Logger_Error(ex.ToString());
            }
            return result;
        }
    }
}
