/*
 * Looks up a pallet in tbl_pallet, keeping only rows with ExistStatus 1 and PenddingStatus 0, and
 * returns the grouped rows in a ResultApi.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace evtetia.Bussines
{
    public class Unpack
    {
        public static Configulations configs = new Configulations();
        public static ResultApi SelectIntblPalletExistStatus(string PalletID)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // cC counts the rows in each PalletID/Code/PCS/ExistStatus/DateTimeCreate group,
                // so duplicate pallet rows show up as a count above 1 rather than as separate
                // rows.
                System.Data.DataTable json_result = configs.GetDatatable("SELECT COUNT(*) AS cC, PalletID,Code, PCS, ExistStatus,DateTimeCreate FROM tbl_pallet where PalletID = @PalletID and ExistStatus =1 and PenddingStatus =0 GROUP BY PalletID, Code, PCS, ExistStatus, DateTimeCreate",
                    new MySqlParameter("@PalletID", PalletID));

                // With no qualifying pallet the result is returned with Data and status unset.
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
    }
}
