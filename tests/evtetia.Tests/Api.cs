/*
 * Gives tests blocking access to the Web API and database: requests go through an in-memory
 * HttpServer, so no port is opened, and each response must succeed and parse as JSON.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using evtetia.App_Start;
using evtetia.Bussines;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;

namespace evtetia.Tests
{
    // The program's routes and controllers in memory, and the database through its own Configulations.
    static class Api
    {
        static readonly HttpClient client = CreateClient();
        static readonly Configulations db = new Configulations();

        static HttpClient CreateClient()
        {
            HttpConfiguration config = new HttpConfiguration();
            WebApiConfig.Register(config);
            return new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/") };
        }

        public static JToken Get(string path)
        {
            return Read(client.GetAsync(path).Result);
        }

        public static JToken Post(string path)
        {
            // Posts carry no body, so any input must be in the path or query.
            return Read(client.PostAsync(path, null).Result);
        }

        static JToken Read(HttpResponseMessage response)
        {
            // A non-success status throws here, before the body is read.
            response.EnsureSuccessStatusCode();
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        // Runs SQL whose values are @p0, @p1, ... and answers its first column as an int.
        public static int Sql(string sql, params object[] values)
        {
            // Values are named by position, so the second value binds to @p1.
            int result = db.Execute_cmd(sql, values.Select((v, i) => new MySqlParameter("@p" + i, v)).ToArray());
            if (result == -1)
                throw new InvalidOperationException("Failed: " + sql);
            return result;
        }
    }
}
