/*
 * One GET action that passes the user query value to login.login_jalvotro and returns its result.
 */
using System.Web.Http;
using evtetia.Bussines;

namespace evtetia.Controllers
{
    public class LoginController : ApiController
    {
        [HttpGet]
        public ResultApi login_jalvotro(string user)
        {
            return login.login_jalvotro(user);
        }
    }
}
