/*
 * Forwards every order endpoint unchanged to the static method of the same name on Orders, passing
 * the query string values as they arrive. GET actions read guide lines, totals, locations and
 * picked counts, and POST actions record picks and close an order. The tests send a scan through
 * Check_Pallet_or_Code, then a pick by stock id, then FinishPicking.
 */
using System.Data;
using System.Web.Http;
using evtetia.Bussines;

namespace evtetia.Controllers
{
    public class OrdersController : ApiController
    {
        [HttpGet]
        public ResultApi GetTotalOrder_info(string order_id)
        {
            return Orders.GetTotalOrder_info(order_id);
        }

        [HttpGet]
        public ResultApi GetOrder_info(string order_id)
        {
            return Orders.GetOrder_info(order_id);
        }

        [HttpGet]
        public ResultApi GetPcs_Guide(string order_id)
        {
            return Orders.GetPcs_Guide(order_id);
        }

        /// <summary>
        /// Returns the raw DataTable instead of a ResultApi, so the JSON is only the array of rows;
        /// the tests expect it to equal the Data array of GetOrder_info.
        /// </summary>
        [HttpGet]
        public DataTable Get_order_Guide(string order_id)
        {
            return Orders.Get_order_Guide(order_id);
        }

        [HttpGet]
        public ResultApi Check_Pallet_or_Code(string str, string ID_Location, string impid, string OrderId)
        {
            return Orders.Check_Pallet_or_Code(str, ID_Location, impid, OrderId);
        }

        [HttpGet]
        public ResultApi CheckPallet_LocationInTblGuide(string pallet_id, string ID_Location)
        {
            return Orders.CheckPallet_LocationInTblGuide(pallet_id, ID_Location);
        }

        /// <summary>
        /// Web API chooses between this and the two-parameter overload below by which query values
        /// the request carries, so a request that also sends impid and OrderId selects this one.
        /// </summary>
        [HttpGet]
        public ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location, string impid, string OrderId)
        {
            return Orders.CheckCode_LocationInTblGuide(code, ID_Location, impid, OrderId);
        }

        [HttpGet]
        public ResultApi CheckCode_LocationInTblGuide(string code, string ID_Location)
        {
            return Orders.CheckCode_LocationInTblGuide(code, ID_Location);
        }

        [HttpGet]
        public ResultApi Selecttbllocation(string location)
        {
            return Orders.Selecttbllocation(location);
        }

        [HttpGet]
        public ResultApi SelectSumPcsGroupCode_GroupImp_id(string impid, string Code, string OrderId)
        {
            return Orders.SelectSumPcsGroupCode_GroupImp_id(impid, Code, OrderId);
        }

        [HttpGet]
        public ResultApi SelectSumPcsGroupCode_Imp_id(string impid, string Code, string OrderId)
        {
            return Orders.SelectSumPcsGroupCode_Imp_id(impid, Code, OrderId);
        }

        /// <summary>
        /// Takes no Code; the tests show it removes one piece from the stock row, as Picking does.
        /// </summary>
        [HttpPost]
        public ResultApi Picking_test(string IDSTOCK, string UserId, string ImpId, string OrderID)
        {
            return Orders.Picking_test(IDSTOCK, UserId, ImpId, OrderID);
        }

        [HttpPost]
        public ResultApi Picking(string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            return Orders.Picking(IDSTOCK, UserId, ImpId, OrderID, Code);
        }

        /// <summary>
        /// Unlike Picking, the tests show this one moves the stock row's whole piece count at once.
        /// </summary>
        [HttpPost]
        public ResultApi Picking_nguyenkien(string IDSTOCK, string UserId, string ImpId, string OrderID, string Code)
        {
            return Orders.Picking_nguyenkien(IDSTOCK, UserId, ImpId, OrderID, Code);
        }

        [HttpPost]
        public ResultApi FinishPicking(string UserId, string OrderID)
        {
            return Orders.FinishPicking(UserId, OrderID);
        }
    }
}
