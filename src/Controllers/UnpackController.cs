/*
 * One GET action that passes a PalletID to Unpack to look up its stock status.
 */
using System.Web.Http;
using evtetia.Bussines;

namespace evtetia.Controllers
{
    public class UnpackController : ApiController
    {
        [HttpGet]
        public ResultApi SelectIntblPalletExistStatus(string PalletID)
        {
            return Unpack.SelectIntblPalletExistStatus(PalletID);
        }
    }
}
