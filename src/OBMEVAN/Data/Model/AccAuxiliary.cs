using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 辅助输入输出
    /// </summary>
    public class AccAuxiliary
    {
        /// <summary>
        /// 枚举门磁状态类型
        /// </summary>
        public enum AccAuxiliaryState
        {
            /// <summary>
            /// 闭合
            /// </summary>
            In = 0,
            /// <summary>
            /// 断开
            /// </summary>
            Out = 1,
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Int64 Id { get; set; }
        /// <summary>
        /// 辅助输入输出所属设备
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// 辅助输入输出的序号
        /// </summary>
        public int AuxNo { get; set; }
        /// <summary>
        /// 打印机机器号
        /// </summary>
        public string PrinterNumber { get; set; }
        /// <summary>
        /// 辅助输入输出的名称
        /// </summary>
        public string AuxName { get; set; }
        /// <summary>
        /// 门磁状态
        /// </summary>
        public AccAuxiliaryState AuxState { get; set; }
    }
}
