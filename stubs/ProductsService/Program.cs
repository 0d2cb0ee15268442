// Stand-in for the ProductsService web server behind the generated client (a web server with a
// product database, which can't be had here): answers the client's two query operations from the
// products in Products.xml, which sits beside the program.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace ProductsService
{
    internal static class Program
    {
        /// <summary>
        /// mono ProductsService.exe [prefix]; the prefix defaults to http://127.0.0.1:5080/.
        /// </summary>
        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            string servicePath = new Uri(prefix).AbsolutePath + "AutocompleteBox-Web-ProductsService.svc/";
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Products.xml");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("ProductsService listening on " + prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath;
                if (path != servicePath + "GetProducts" && path != servicePath + "GetProductsByText")
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                // The file is a DataContract XML array of Product, the body that the client reads.
                XDocument products = XDocument.Load(dataFile);
                if (path == servicePath + "GetProductsByText")
                {
                    string text = context.Request.QueryString["text"] ?? "";
                    XName name = products.Root.Name.Namespace + "Name";
                    products.Root.Elements()
                        .Where(p => !p.Element(name).Value.StartsWith(text, StringComparison.OrdinalIgnoreCase))
                        .Remove();
                }
                context.Response.ContentType = "application/xml";
                products.Save(context.Response.OutputStream);
                context.Response.Close();
            }
        }
    }
}
