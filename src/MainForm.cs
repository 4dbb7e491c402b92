using System;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows.Forms;
using SelraLix.Common;

namespace SelraLix
{
    /// <summary>
    /// 主窗体: hosts ElleLia at the setting ServiceUrl while it is open, and shows
    /// that address or why the service did not start.
    /// </summary>
    public class MainForm : Form
    {
        private ServiceHost _host;
        private Label _lblState = new Label();

        public MainForm()
        {
            Text = "SelraLix";
            ClientSize = new Size(560, 120);
            _lblState.Dock = DockStyle.Fill;
            _lblState.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(_lblState);
            try
            {
                _host = new ServiceHost(typeof(ElleLia), new Uri(StringUtil.GetConfig("ServiceUrl")));
                _host.AddServiceEndpoint(typeof(IElleLia), new BasicHttpBinding(), "");
                // Calls run on threads of their own, not on the window's; Mono's help page would take
                // requests to the same address and never answer them.
                _host.Description.Behaviors.Find<ServiceBehaviorAttribute>().UseSynchronizationContext = false;
                _host.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = false;
                _host.Open();
                _lblState.Text = "ElleLia 服务已启动：" + _host.BaseAddresses[0];
            }
            catch (Exception ex)
            {
                _lblState.Text = "ElleLia 服务启动失败：" + ex.Message;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_host != null && _host.State == CommunicationState.Opened)
                _host.Close();
            base.OnFormClosed(e);
        }
    }
}
