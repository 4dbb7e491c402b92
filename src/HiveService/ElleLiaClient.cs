namespace SelraLix.HiveService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ElleLiaClient : System.ServiceModel.ClientBase<IElleLia>, IElleLia
    {
        public ElleLiaClient()
        {
        }

        public ElleLiaClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public ElleLiaClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ElleLiaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ElleLiaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string getWhEquipStatus(string xml)
        {
            return base.Channel.getWhEquipStatus(xml);
        }

        public string packTask(string xml)
        {
            return base.Channel.packTask(xml);
        }

        public string startArrangeTask(string xml)
        {
            return base.Channel.startArrangeTask(xml);
        }

        public string startInTask(string xml)
        {
            return base.Channel.startInTask(xml);
        }

        public string startInventoryTask(string xml)
        {
            return base.Channel.startInventoryTask(xml);
        }

        public string startOutTask(string xml)
        {
            return base.Channel.startOutTask(xml);
        }

        public string stopTask(string xml)
        {
            return base.Channel.stopTask(xml);
        }

        public string RFIDReadyToRead(string station_code)
        {
            return base.Channel.RFIDReadyToRead(station_code);
        }

        public string RFIDRequestWithReturn(string RFIDRequest)
        {
            return base.Channel.RFIDRequestWithReturn(RFIDRequest);
        }

        public int ReadyToHandleVision(string station_code)
        {
            return base.Channel.ReadyToHandleVision(station_code);
        }

        public string VISIONRequestWithReturn(string VISIONRequest)
        {
            return base.Channel.VISIONRequestWithReturn(VISIONRequest);
        }

        public int Update_IO_Vision(string device_code, int read_flag)
        {
            return base.Channel.Update_IO_Vision(device_code, read_flag);
        }
    }
}
