/*
 * Wraps the MySQL access and text helpers used by the business classes. Each query or command
 * opens its own connection from the "mysql" connection string, runs, and closes it, so no
 * connection is shared between calls. The two query methods log a failure and rethrow it. The
 * command methods log a failure and return -1 instead, so callers test that value rather than
 * catch. Parameterised overloads pass their parameters through AddParameters, which turns null
 * values into empty strings before binding.
 */
using MySql.Data.MySqlClient;
using System;
using System.Text.RegularExpressions;
using log4net;
using System.Text;
using System.Globalization;

namespace evtetia.Bussines
{
    public class Configulations
    {
        /// <summary>
        /// One logger shared by every instance, including the static instances held by the other
        /// business classes.
        /// </summary>
        private static readonly log4net.ILog logger = LogManager.GetLogger(typeof(Configulations));

        public void Logger_Info(string s)
        {
            logger.Info(s);
        }

        public void Logger_Warn(string s)
        {
            logger.Warn(s);
        }

        public void Logger_Error(string s)
        {
            logger.Error(s);
        }

        /// <summary>
        /// Read when each instance is constructed. If no "mysql" entry exists, the indexer yields
        /// null and construction throws, so a class holding a static instance fails on first use.
        /// </summary>
        public string mysql = System.Configuration.ConfigurationManager.ConnectionStrings["mysql"].ConnectionString;
        
        public Configulations()
        {

        }

        /// <summary>
        /// Fills a table from raw SQL text, so any values must already be in the text. Exceptions
        /// are logged here and rethrown, so a caller that also logs records them twice.
        /// </summary>
        public System.Data.DataTable GetDatatable(string str)
        {

            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                using (MySqlConnection conn = new MySqlConnection(mysql))
                {
                    conn.Open();
                    using (MySqlDataAdapter adt = new MySqlDataAdapter(str, conn))
                    {
                        adt.Fill(dt);
                        adt.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Logger_Error(e.ToString());
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Same as the overload above, but the parameters are bound to the adapter's select command
        /// before Fill runs.
        /// </summary>
        public System.Data.DataTable GetDatatable(string str, params MySqlParameter[] parameters)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                using (MySqlConnection conn = new MySqlConnection(mysql))
                {
                    conn.Open();
                    using (MySqlDataAdapter adt = new MySqlDataAdapter(str, conn))
                    {
                        AddParameters(adt.SelectCommand, parameters);
                        adt.Fill(dt);
                    }
                }
            }
            catch (Exception e)
            {
                Logger_Error(e.ToString());
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Returns the first column of the first row the command produces, converted to int.
        /// Convert.ToInt32 maps a null scalar (a plain UPDATE or INSERT) to 0. Callers treat only
        /// -1 as failure, so a scalar that is itself -1 also reads as failure.
        /// </summary>
        public int Execute_cmd(string str)
        {
            int result = 0;
            try
            {
                using (MySqlConnection conn = new MySqlConnection(mysql))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(str, conn))
                    {
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                        cmd.Dispose();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failure is reported by the return value instead of an exception. The SQL text is
                // logged with the error so the failing statement can be seen.
                result = -1;
                Logger_Error(ex.ToString() + "\n" + str);
            }
            return result;
        }

        /// <summary>
        /// Parameterised form of the method above, with the same 0-on-null-scalar and
        /// -1-on-exception return rules.
        /// </summary>
        public int Execute_cmd(string str, params MySqlParameter[] parameters)
        {
            int result = 0;
            try
            {
                using (MySqlConnection conn = new MySqlConnection(mysql))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(str, conn))
                    {
                        AddParameters(cmd, parameters);
                        result = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                result = -1;
                Logger_Error(ex.ToString() + "\n" + str);
            }
            return result;
        }

        /// <summary>
        /// A null array binds nothing. Each parameter whose Value is null is changed in place to an
        /// empty string, so a null argument matches "" in SQL rather than NULL. DBNull.Value is not
        /// null and is left as it is.
        /// </summary>
        private static void AddParameters(MySqlCommand cmd, MySqlParameter[] parameters)
        {
            if (parameters == null)
                return;
            foreach (MySqlParameter p in parameters)
            {
                if (p.Value == null)
                    p.Value = "";
                cmd.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Calls the procedure as a stored-procedure command, so parameters are bound by name
        /// without the @ prefix. It returns the procedure's first scalar, 0 if there is none, or -1
        /// after logging an exception.
        /// </summary>
        public int Execute_cmd_picking(string UserId, string IDSTOCK, string ImpId, string OrderID)
        {
            int result = 0;
            try
            {

                using (MySqlConnection conn = new MySqlConnection(mysql))
                {

                    conn.Open();
                    MySqlCommand command = new MySqlCommand("sp_Picking_android", conn);
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new MySqlParameter("userid", UserId));
                    command.Parameters.Add(new MySqlParameter("idstock", IDSTOCK));
                    command.Parameters.Add(new MySqlParameter("impid", ImpId));
                    command.Parameters.Add(new MySqlParameter("orderid", OrderID));
                    result = Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                result = -1;
                Logger_Error(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Same pattern as Execute_cmd_picking, but it calls the other picking procedure and uses
        /// differently cased parameter names.
        /// </summary>
        public int Execute_cmd_picking_nguyenkien(string UserId, string IDSTOCK, string ImpId, string OrderID)
        {
            int result = 0;
            try
            {

                using (MySqlConnection conn = new MySqlConnection(mysql))
                {

                    conn.Open();
                    MySqlCommand command = new MySqlCommand("sp_PickingHangnguyenkien_android", conn);
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new MySqlParameter("UserId", UserId));
                    command.Parameters.Add(new MySqlParameter("IDSTOCK", IDSTOCK));
                    command.Parameters.Add(new MySqlParameter("ImpId", ImpId));
                    command.Parameters.Add(new MySqlParameter("OrderID", OrderID));
                    result = Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                result = -1;
                Logger_Error(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Runs the finish procedure for one order and follows the same return rules as the picking
        /// calls above.
        /// </summary>
        public int Execute_cmd_Finish_picking(string UserId, string OrderID)
        {
            int result = 0;
            try
            {

                using (MySqlConnection conn = new MySqlConnection(mysql))
                {

                    conn.Open();
                    MySqlCommand command = new MySqlCommand("sp_FinshPicking_android", conn);
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new MySqlParameter("UserId", UserId));
                    command.Parameters.Add(new MySqlParameter("IdOrder", OrderID));
                    result = Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                result = -1;
                Logger_Error(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Deletes every whitespace run, not just the ends, for example " a b\t" becomes "ab".
        /// </summary>
        public string TrimSpace(string value)
        {
            return Regex.Replace(value, @"\s+", "").Trim();
        }

        /// <summary>
        /// Replaces each whitespace run with one space and trims the ends, for example "  a \t b "
        /// becomes "a b". A null value makes Regex.Replace throw.
        /// </summary>
        public string CollapseSpaces(string value)
        {
            return Regex.Replace(value, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Remove the blank spaces
        /// </summary>
        /// <param name="value">The string.</param>
        /// <returns></returns>
        public string RemoveSpaces(string value)
        {
            // Gives the same result as CollapseSpaces.
            return Regex.Replace(value, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Strips diacritics. FormD splits accented letters into a base letter plus combining
        /// marks, the marks (NonSpacingMark) are dropped, and Đ/đ, which do not decompose, are
        /// mapped by hand. For example "Đường" becomes "Duong". Null or empty input returns "".
        /// </summary>
        public string convertToUnSign2(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            string normalizedString = s.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                UnicodeCategory unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(normalizedString[i]);
                }
            }

            stringBuilder = stringBuilder.Replace('Đ', 'D');
            stringBuilder = stringBuilder.Replace('đ', 'd');

            return (stringBuilder.ToString().Normalize(NormalizationForm.FormD));
        }

        /// <summary>
        /// Convert first char of a string to UpperCase
        /// </summary>
        /// <param name="s">The string</param>
        /// <returns></returns>
        public string FirstCharToUpper(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }
    }
}
