// Stand-in for the warehouse management system (WMS) that SelraLix calls: not the WMS itself.
// It serves WMSService at http://127.0.0.1:PORT/WMSService.asmx, a GET with the WSDL and a POST
// with a SOAP 1.1 call, until it is ended. Usage: mono WMSService.exe PORT
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Services.Description;
using System.Xml.Linq;

namespace WMSStub
{
    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        static void Main(string[] args)
        {
            WMSService service = new WMSService(XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wms-data.xml")));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("WMSService: http://127.0.0.1:{0}/WMSService.asmx", args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body;
                try
                {
                    body = Answer(context.Request, service);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // An exception gives status 500 with an empty body, whereas an ASP.NET .asmx
                    // service answers with a SOAP fault that carries the message.
                    context.Response.StatusCode = 500;
                    body = new byte[0];
                }
                try
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// A GET gets the WSDL, with its schema inline; a POST runs the method named in the SOAP body.
        /// </summary>
        static byte[] Answer(HttpListenerRequest request, WMSService service)
        {
            MemoryStream stream = new MemoryStream();
            // Any GET, whatever its path or query, gets the WSDL here, whereas an .asmx service
            // gives it only for ?wsdl and a help page otherwise.
            if (request.HttpMethod == "GET")
            {
                ServiceDescriptionReflector reflector = new ServiceDescriptionReflector();
                reflector.Reflect(typeof(WMSService), "http://" + request.Url.Authority + "/WMSService.asmx");
                reflector.ServiceDescriptions[0].Write(stream);
                return stream.ToArray();
            }
            XElement call = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
            string name = call.Name.LocalName;
            string result = (string)typeof(WMSService).GetMethod(name).Invoke(service, new object[] { call.Elements().First().Value });
            Console.WriteLine("{0}: {1} -> {2}", name, call.Elements().First().Value, result);
            XNamespace ns = call.Name.Namespace;
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)))
            {
                new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(ns + (name + "Response"), new XElement(ns + (name + "Result"), result))))).Save(writer);
            }
            return stream.ToArray();
        }
    }
}
