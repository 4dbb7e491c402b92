namespace SelraLix.HiveService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HiveService.IElleLia")]
    public interface IElleLia {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/getWhEquipStatus", ReplyAction="http://tempuri.org/IElleLia/getWhEquipStatusResponse")]
        string getWhEquipStatus(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/packTask", ReplyAction="http://tempuri.org/IElleLia/packTaskResponse")]
        string packTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/startArrangeTask", ReplyAction="http://tempuri.org/IElleLia/startArrangeTaskResponse")]
        string startArrangeTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/startInTask", ReplyAction="http://tempuri.org/IElleLia/startInTaskResponse")]
        string startInTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/startInventoryTask", ReplyAction="http://tempuri.org/IElleLia/startInventoryTaskResponse")]
        string startInventoryTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/startOutTask", ReplyAction="http://tempuri.org/IElleLia/startOutTaskResponse")]
        string startOutTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/stopTask", ReplyAction="http://tempuri.org/IElleLia/stopTaskResponse")]
        string stopTask(string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/RFIDReadyToRead", ReplyAction="http://tempuri.org/IElleLia/RFIDReadyToReadResponse")]
        string RFIDReadyToRead(string station_code);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/RFIDRequestWithReturn", ReplyAction="http://tempuri.org/IElleLia/RFIDRequestWithReturnResponse")]
        string RFIDRequestWithReturn(string RFIDRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/ReadyToHandleVision", ReplyAction="http://tempuri.org/IElleLia/ReadyToHandleVisionResponse")]
        int ReadyToHandleVision(string station_code);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/VISIONRequestWithReturn", ReplyAction="http://tempuri.org/IElleLia/VISIONRequestWithReturnResponse")]
        string VISIONRequestWithReturn(string VISIONRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IElleLia/Update_IO_Vision", ReplyAction="http://tempuri.org/IElleLia/Update_IO_VisionResponse")]
        int Update_IO_Vision(string device_code, int read_flag);
    }
}
