/*
 * One GET action, taking no parameters, that returns the truck list from ShowTruck.
 */
using System.Web.Http;
using evtetia.Bussines;

namespace evtetia.Controllers
{
    public class ShowTruckController : ApiController
    {
        [HttpGet]
        public ResultApi ShowTrucklist()
        {
            return ShowTruck.ShowTrucklist();
        }
    }
}
