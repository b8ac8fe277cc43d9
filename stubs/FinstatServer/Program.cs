// Stand-in for the Finstat API server, which can't be reached here. It listens on 127.0.0.1,
// checks the API key and the request hash, and answers a company's detail looked up by ICO in
// companies.xml beside it. Usage: FinstatServer <port> <apiKey> <privateKey>
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace FinstatServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            using (var listener = Start(int.Parse(args[0]), args[1], args[2],
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "companies.xml")))
            {
                Console.WriteLine("Finstat server stand-in on http://127.0.0.1:" + args[0] + "/");
                Console.ReadLine();
            }
        }

        /// <summary>Starts answering requests in the background; dispose the listener to stop.</summary>
        public static HttpListener Start(int port, string apiKey, string privateKey, string dataFile)
        {
            XDocument companies = XDocument.Load(dataFile);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            AsyncCallback onRequest = null;
            onRequest = ar =>
            {
                HttpListenerContext ctx;
                try { ctx = listener.EndGetContext(ar); }
                catch (Exception) { return; }
                listener.BeginGetContext(onRequest, null);
                Answer(ctx, companies, apiKey, privateKey);
            };
            listener.BeginGetContext(onRequest, null);
            return listener;
        }

        private static void Answer(HttpListenerContext ctx, XDocument companies, string apiKey, string privateKey)
        {
            int status = 200;
            string body;
            string form;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                form = reader.ReadToEnd();
            NameValueCollection q = HttpUtility.ParseQueryString(form);
            string ico = q["ico"];
            XElement company = companies.Root.Elements("DetailResult").FirstOrDefault(c => (string)c.Element("Ico") == ico);
            if (ctx.Request.Url.AbsolutePath.TrimEnd('/') != "/detail") { status = 404; body = "Unknown request"; }
            else if (q["apiKey"] != apiKey) { status = 403; body = "Invalid API key"; }
            else if (q["Hash"] != FinstatApi.ApiClient.ComputeHash(privateKey, apiKey, ico)) { status = 403; body = "Invalid hash"; }
            else if (company == null) { status = 404; body = "Company with ICO " + ico + " not found"; }
            else body = company.ToString();
            byte[] data = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
