namespace SelraLix.Common
{
    using System;
    using System.Windows.Forms;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Builds WCF client channels from a URL and a binding name, showing errors in a message box
    /// instead of throwing.
    /// </summary>
    public class WCFHelper
    {
        /// <summary>
        /// 后台服务端口配置
        /// </summary>
        public static T Create<T>(string url)
        {
            return Create<T>(url, "WSHttpBinding");
        }

        public static T Create<T>(string url, string bing)
        {
            // An empty url only shows a message; execution continues and EndpointAddress then
            // throws, so the caller gets default(T) after a second message.
            if (string.IsNullOrEmpty(url))
                MessageBox.Show("连接服务失败！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

            try
            {
                EndpointAddress address = new EndpointAddress(url);
                System.ServiceModel.Channels.Binding binding = CreateBinding(bing);
                ChannelFactory<T> connFactory = new ChannelFactory<T>(binding, address);
                return connFactory.CreateChannel();
            }
            catch (Exception exp)
            {
                MessageBox.Show("连接服务失败！\n" + exp.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Callers must check for null, since a failed channel comes back as default(T)
                // rather than an exception.
                return default(T);
            }
        }

        public static System.ServiceModel.Channels.Binding CreateBinding(string binding)
        {
            System.ServiceModel.Channels.Binding result = null;
            // Matching ignores case; a name outside the six listed leaves result null, and
            // ChannelFactory then throws, which Create reports and turns into default(T).
            if (binding.ToLower() == "basichttpbinding")
            {
                BasicHttpBinding binding2 = new BasicHttpBinding();
                // 65535000 bytes is about 62.5 MB, raising the default limit so large XML replies
                // are not rejected.
                binding2.MaxReceivedMessageSize = 65535000L;
                // Five minutes and one second for both send and receive.
                binding2.SendTimeout = new TimeSpan(0, 5, 1);
                binding2.ReceiveTimeout = new TimeSpan(0, 5, 1);
                result = binding2;
            }
            else if (binding.ToLower() == "netnamedpipebinding")
            {
                NetNamedPipeBinding binding3 = new NetNamedPipeBinding();
                result = binding3;
            }
            else if (binding.ToLower() == "nettcpbinding")
            {
                NetTcpBinding binding4 = new NetTcpBinding();
                binding4.MaxReceivedMessageSize = 65535000L;
                // Security is turned off so the TCP channel connects without Windows credentials
                // on either side.
                binding4.Security.Mode = SecurityMode.None;
                result = binding4;
            }
            else if (binding.ToLower() == "wsdualhttpbinding")
            {
                WSDualHttpBinding binding5 = new WSDualHttpBinding();
                binding5.MaxReceivedMessageSize = 65535000L;
                result = binding5;
            }
            else if (binding.ToLower() == "wsfederationhttpbinding")
            {
                WSFederationHttpBinding binding6 = new WSFederationHttpBinding();
                binding6.MaxReceivedMessageSize = 65535000L;
                result = binding6;
            }
            else if (binding.ToLower() == "wshttpbinding")
            {
                // Despite the name, "WSHttpBinding" yields a BasicHttpBinding with no security, so
                // the default Create path talks plain SOAP 1.1 over HTTP.
                BasicHttpBinding binding7 = new BasicHttpBinding(BasicHttpSecurityMode.None);
                binding7.MaxReceivedMessageSize = 65535000L;
                binding7.SendTimeout = new TimeSpan(0, 5, 1);
                binding7.ReceiveTimeout = new TimeSpan(0, 5, 1);
                result = binding7;
            }
            return result;
        }

    }
}
