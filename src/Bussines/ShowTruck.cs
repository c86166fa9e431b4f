/*
 * Returns every row of showtruckload, newest ID_route first, wrapped in a ResultApi. An empty
 * result leaves Data and status unset, and a query error is logged and reported through error and
 * status.
 */
using System;
using System.Data;
using System.Linq;

namespace evtetia.Bussines
{
    public class ShowTruck
    {
        public static Configulations configs = new Configulations();
        public static ResultApi ShowTrucklist()
        {
            ResultApi kq = new ResultApi();
            try
            {
                System.Data.DataTable json_result = configs.GetDatatable("SELECT * from showtruckload order by ID_route desc");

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
