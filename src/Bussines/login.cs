/*
 * Finds a user record by matching the given value against the last four characters of the employee
 * code, and returns the first match in a ResultApi.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace evtetia.Bussines
{
    /// <summary>
    /// Inherits Configulations, but the lookup uses the static instance below rather than an
    /// inherited instance.
    /// </summary>
    public class login : Configulations
    {
        public static Configulations configs = new Configulations();

        public static ResultApi login_jalvotro(string user)
        {
            ResultApi kq = new ResultApi();
            try
            {
                // right(Ma_NV,4) compares only the last four characters, and limit 1 keeps one row
                // when several codes share the same ending. Nothing here checks the password; the
                // pass column is only returned.
                string query = "SELECT ma_NV,user_Name,pass,FullName FROM dorvolix_wh.tbl_user WHERE right(Ma_NV,4)= @user limit 1";
                System.Data.DataTable json = configs.GetDatatable(query, new MySqlParameter("@user", user));
                if (json.Rows.Count > 0)
                {
                    kq.Data = json;
                    kq.Total = json.Rows.Count;
                    kq.status = Returncode.Success;
                }
            }
            catch (Exception ex)
            {
                configs.Logger_Error(ex.ToString());
                kq.error = ex.ToString();
                kq.status = Returncode.Error;
            }
            return kq;
        }
    }
}
