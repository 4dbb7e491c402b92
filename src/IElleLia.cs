using System.ServiceModel;
namespace SelraLix
{
    /// <summary>
    /// The client copy under HiveService lists these operations except startBoxInvTask, so that
    /// operation is unreachable through that proxy.
    /// </summary>
    [ServiceContract]
    public interface IElleLia
    {
        /// <summary>
        /// 获取库位状态
        /// </summary>
        /// <param name="xml">货架号</param>
        [OperationContract]
        string getWhEquipStatus(string xml);

        /// <summary>
        /// 打包指令下发
        /// </summary>
        /// <param name="xml">
        /// Asking 参数说明
        /// packcode:打包回库任务对应箱子编码  workorderid:工单ID batchcode:批次编码
        /// sku:商品信息 Str3(S-sku b-barcode c-colour s-size)  QTY：数量
        /// </param>
        [OperationContract]
        string packTask(string xml);

        /// <summary>
        /// 开始整理指令下发
        /// </summary>
        [OperationContract]
        string startArrangeTask(string xml);

        /// <summary>
        /// 入库指令下发
        /// </summary>
        [OperationContract]
        string startInTask(string xml);

        /// <summary>
        /// 盘点指令下发
        /// </summary>
        /// <param name="xml">参数 taskid: 1.商品整盘盘点单:   2. 单箱整盘盘点单</param>
        [OperationContract]
        string startInventoryTask(string xml);

        /// <summary>
        /// 单箱盘点指令下发
        /// </summary>
        [OperationContract]
        string startBoxInvTask(string xml);

        /// <summary>
        /// 出库指令下发
        /// </summary>
        [OperationContract]
        string startOutTask(string xml);

        /// <summary>
        /// 终止指令
        /// </summary>
        [OperationContract]
        string stopTask(string xml);    
     
        /// <summary>
        /// RFID提供了读取器指定位置数据发送请求
        /// </summary>
        /// <param name="station_code">读取器编号</param>
        [OperationContract]
        string RFIDReadyToRead(string station_code);

        /// <summary>
        /// RFID提供了读取器指定位置数据发送请求
        /// </summary>
        /// <param name="RFIDRequest">Reference the ReadyForRead.asn example file</param>
        /// <returns>Reference the ReadyForReadReturn.asn example file</returns>
        [OperationContract]
        string RFIDRequestWithReturn(string RFIDRequest);

        /// <summary>
        /// 要求视觉的识别依次发送DataMatrix编码
        /// </summary>
        /// <param name="station_code">读取器编号</param>
        /// <returns>1=直接发送成功， 2=发送失败, 3=已发送过Data Matrix信息</returns>
        [OperationContract]
        int ReadyToHandleVision(string station_code);

        /// <summary>
        /// 要求视觉的识别依次发送DataMatrix编码
        /// </summary>
        /// <param name="VISIONRequest">Reference the ReadyToHandleVision.asn example file</param>
        /// <returns>Reference the ReadyToHandleReturn.asn example file</returns>
        [OperationContract]
        string VISIONRequestWithReturn(string VISIONRequest);

        /// <summary>
        /// 请求BNR发送DataMatrix信息
        /// </summary>
        /// <param name="device_code">RFID读取器编号(v9.5里改为站点编号)</param>
        /// <param name="read_flag">读取标识(1=发送DataMatrix 2=发送RFID)</param>
        /// <returns>1=直接发送成功， 2=发送失败</returns>
        [OperationContract]
        int Update_IO_Vision(string device_code, int read_flag);

    }

}
