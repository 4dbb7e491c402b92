/*
 * Calls a SOAP web service operation by name without a compiled service reference. Invoke
 * downloads the WSDL from the URL, generates a client proxy with ServiceDescriptionImporter,
 * compiles it in memory and calls the method through reflection. GetClassName supplies the proxy
 * class name from the URL when none is given. Every call repeats the download and the compile, and
 * nothing is cached. Failures inside the download, compile and call sequence come back as false,
 * with the exception text in sResult.
 */
namespace SelraLix.Common
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using Microsoft.CSharp;

    /// <summary>
    /// 指定方法 WebService调用帮助类
    /// </summary>
    public static class WebServiceHelper
    {
        /// <summary>
        /// 调用webservice的
        /// </summary>
        /// <param name="sUrl">WebService网址</param>
        /// <param name="sClassName">类名</param>
        /// <param name="sMethodName">方法名</param>
        /// <param name="args">参数列表</param>
        public static bool Invoke(string sUrl, string sClassName, string sMethodName, object[] args, out string sResult)
        {
            bool flag = true;
            sResult = string.Empty;
            if (string.IsNullOrEmpty(sClassName))
            {
                // An empty class name falls back to the last URL segment, as worked out in
                // GetClassName.
                sClassName = GetClassName(sUrl);
            }
            try
            {
                //获取WSDL
                WebClient wc = new WebClient();
                // The URL must return a WSDL document, because ServiceDescription.Read parses this
                // stream directly.
                Stream stream = wc.OpenRead(sUrl);
                ServiceDescription sd = ServiceDescription.Read(stream);
                stream.Close();
                wc.Dispose();
                ServiceDescriptionImporter sdi = new ServiceDescriptionImporter();
                sdi.AddServiceDescription(sd, "", "");
                // An empty namespace leaves the generated types at the top level, which lets
                // GetType below find the proxy by its bare class name.
                CodeNamespace cn = new CodeNamespace();

                //生成客户端代理类代码
                CodeCompileUnit ccu = new CodeCompileUnit();
                ccu.Namespaces.Add(cn);
                sdi.Import(cn, ccu);
                CSharpCodeProvider csc = new CSharpCodeProvider();
                ICodeCompiler icc = csc.CreateCompiler();

                //设定编译参数
                CompilerParameters cplist = new CompilerParameters();
                cplist.GenerateExecutable = false;
                cplist.GenerateInMemory = true;
                cplist.ReferencedAssemblies.Add("System.dll");
                cplist.ReferencedAssemblies.Add("System.Xml.dll");
                cplist.ReferencedAssemblies.Add("System.Web.Services.dll");
                cplist.ReferencedAssemblies.Add("System.Data.dll");

                //编译代理类
                CompilerResults cr = icc.CompileAssemblyFromDom(cplist, ccu);
                if (true == cr.Errors.HasErrors)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (CompilerError ce in cr.Errors)
                    {
                        sb.Append(ce.ToString());
                        sb.Append(Environment.NewLine);
                    }
                    // Compiler errors are joined one per line into the exception message, so they
                    // end up in sResult through the catch.
                    throw new Exception(sb.ToString());
                }

                //生成代理实例，并调用方法
                Assembly assembly = cr.CompiledAssembly;
                // The lookup ignores case and throws if the type is absent, which the catch turns
                // into a false result.
                Type t = assembly.GetType(sClassName, true, true);
                // The proxy timeout is set to 120000 ms, which is two minutes per request.
                object obj = Activator.CreateInstance(t);
                ((WebClientProtocol)obj).Timeout = 120000;
                MethodInfo mi = t.GetMethod(sMethodName);

                // A non-string return value becomes null through 'as'. The args must match the
                // method's parameters in count, order and type.
                sResult = mi.Invoke(obj, args) as string;
            }
            catch (System.Exception e)
            {
                flag = false;
                sResult = e.ToString();
            }
            return flag;
        }
        /// <summary>
        /// 从URL获得默认的类名
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>类名</returns>
        private static string GetClassName(string url)
        {
            // For example, a URL ending in "/Orders.asmx?wsdl" splits on '/' to
            // "Orders.asmx?wsdl", then on '?' to "Orders.asmx". Cutting at the first '.' gives
            // "Orders". A segment without ".asmx" is returned unchanged.
            string[] parts = url.Split('/');
            string[] pps = parts[parts.Length - 1].Split('?');
            if (pps[0].Contains(".asmx"))
            {
                pps[0] = pps[0].Substring(0, pps[0].IndexOf('.'));
            }
            return pps[0];
        }
       

    }
}
