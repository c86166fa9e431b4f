/*
 * Holds an OWIN Configuration method that registers no middleware.
 */
using Owin;
using System.Web;

namespace evtetia.App_Start
{
    public class Startup1
    {
        public void Configuration(IAppBuilder app)
        {
        }
    }
}
