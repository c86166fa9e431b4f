/*
 * At start-up, configures log4net from the application config, then applies the Web API route and
 * formatter setup.
 */
using System.Web;
using System.Web.Http;
using evtetia.App_Start;

namespace evtetia
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
