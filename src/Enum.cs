namespace SelraLix
{
    /// <summary>
    /// Numeric codes sent to the control system; their values must stay as they are.
    /// </summary>
    public class Enum
    {
        /// <summary>
        /// 控制指令类型 1：上行 2：下行 3：任意点到点移动指令
        /// </summary>
        public enum CONTROL_TYPE
        {
            Up = 1,
            Down = 2,
            Move = 3,
            MoveStation = 4,
            Check = 5,
            /// <summary>
            /// PickUp and Paste are sent as their numbers, for example Paste as "7".
            /// </summary>
            PickUp = 6,
            Paste = 7
        }

        /// <summary>
        /// 设备类型 ： 1：单向 2：双向 3：滚暂器 4：采集终端 5：轮转箱
        /// </summary>
        public enum EQUIP_TYPE
        {
            danxiang = 1,
            sanxiang = 2,
            huganqi = 3,
            caijizhongduan = 4,
            zhouzhuanxiang = 5,
            tongxinmokuai = 6
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        public enum TASK_TYPE
        {
            /// <summary>
            /// No explicit values are given, so these number from 0 in declaration order;
            /// reordering changes them.
            /// </summary>
            In,//入库
            Out,//出库
            Inventory,//盘点
            Arrange,//整理
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        public enum RESULT_FLAG
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success = 1,
            /// <summary>
            /// 失败
            /// </summary>
            Fail = 0,
        }

        public enum IO_FLAG
        {
            In = 1,
            Out = 2,
        }
    }
}
