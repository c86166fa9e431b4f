/*
 * Maps api/{controller}/{action} so each URL names its action directly, with arguments taken from
 * the query string, and removes the XML formatter so answers are JSON.
 */
using System.Web.Http;

namespace evtetia.App_Start
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}"
            );
            config.Formatters.Remove(config.Formatters.XmlFormatter);
        }
    }
}
