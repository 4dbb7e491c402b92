/*
 * Builds WCF client proxies from a URL and a binding name. Create<T> turns the name into a
 * configured binding via CreateBinding, pairs it with an endpoint address in a ChannelFactory<T>
 * and returns the channel. Any exception while building these is shown in a message box and yields
 * default(T), so callers must check for null.
 */
namespace SelraLix.Common
{
    using System;
    using System.Windows.Forms;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public class WCFHelper
    {
        /// <summary>
        /// 后台服务端口配置
        /// </summary>
        public static T Create<T>(string url)
        {
            // The default name "WSHttpBinding" is lowercased by CreateBinding and matched by its
            // last branch.
            return Create<T>(url, "WSHttpBinding");
        }

        public static T Create<T>(string url, string bindingName)
        {
            if (string.IsNullOrEmpty(url))
                MessageBox.Show("连接服务失败！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

            try
            {
                // Address, binding and factory are built inside the try, so a malformed URL or an
                // exception from CreateBinding reaches the catch instead of the caller.
                EndpointAddress address = new EndpointAddress(url);
                System.ServiceModel.Channels.Binding binding = CreateBinding(bindingName);
                ChannelFactory<T> connFactory = new ChannelFactory<T>(binding, address);
                return connFactory.CreateChannel();
            }
            catch (Exception exp)
            {
                MessageBox.Show("连接服务失败！\n" + exp.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // For an interface T this is null.
                return default(T);
            }
        }

        public static System.ServiceModel.Channels.Binding CreateBinding(string binding)
        {
            // Stays null when the name matches no branch. Matching is case-insensitive through
            // ToLower, so "NetTcpBinding" and "nettcpbinding" pick the same branch.
            System.ServiceModel.Channels.Binding result = null;
            if (binding.ToLower() == "basichttpbinding")
            {
                BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
                // 65535000 bytes is about 62.5 MB, well above the binding default of 65536, so
                // large replies are accepted. Both timeouts are 5 minutes 1 second.
                basicHttpBinding.MaxReceivedMessageSize = 65535000L;
                basicHttpBinding.SendTimeout = new TimeSpan(0, 5, 1);
                basicHttpBinding.ReceiveTimeout = new TimeSpan(0, 5, 1);
                result = basicHttpBinding;
            }
            else if (binding.ToLower() == "netnamedpipebinding")
            {
                // Named pipes keep every binding default, including the message size limit.
                NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding();
                result = netNamedPipeBinding;
            }
            else if (binding.ToLower() == "nettcpbinding")
            {
                NetTcpBinding netTcpBinding = new NetTcpBinding();
                netTcpBinding.MaxReceivedMessageSize = 65535000L;
                // Transport security is off, so the service endpoint must also use
                // SecurityMode.None for the two sides to match.
                netTcpBinding.Security.Mode = SecurityMode.None;
                result = netTcpBinding;
            }
            else if (binding.ToLower() == "wsdualhttpbinding")
            {
                WSDualHttpBinding wsDualHttpBinding = new WSDualHttpBinding();
                wsDualHttpBinding.MaxReceivedMessageSize = 65535000L;
                result = wsDualHttpBinding;
            }
            else if (binding.ToLower() == "wsfederationhttpbinding")
            {
                WSFederationHttpBinding wsFederationHttpBinding = new WSFederationHttpBinding();
                wsFederationHttpBinding.MaxReceivedMessageSize = 65535000L;
                result = wsFederationHttpBinding;
            }
            else if (binding.ToLower() == "wshttpbinding")
            {
                BasicHttpBinding basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
                basicHttpBinding.MaxReceivedMessageSize = 65535000L;
                basicHttpBinding.SendTimeout = new TimeSpan(0, 5, 1);
                basicHttpBinding.ReceiveTimeout = new TimeSpan(0, 5, 1);
                result = basicHttpBinding;
            }
            return result;
        }

    }
}
