namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Class AccCommon.
    /// </summary>
    public class AccCommon
    {
        /// <summary>
        /// 最大人数
        /// </summary>
        public const int LimtPersonnel = 3000;
        /// <summary>
        /// 机器中文的最大台数
        /// </summary>
        public const int LimtDevCountChs = 30;
        /// <summary>
        /// 机器英文的最大台数
        /// </summary>
        public const int LimtDevCountEns = 100;
        /// <summary>
        /// Process-wide and writable. AccDoor reads it when building door commands and adds
        /// ManualCtlMode only when it is JapanAF.
        /// </summary>
        public static CodeVersionType CodeVersion = CodeVersionType.Main; //软件版本

        /// <summary>
        /// 指纹时代新模块，与S系列兼容
        /// </summary>
        public const int FPTFMachine = 12; //指纹时代新模块，与S系列兼容
        /// <summary>
        /// F10w
        /// </summary>
        public const int FPMachine101 = 101; //F10w
        /// <summary>
        /// F11w
        /// </summary>
        public const int FVMachine102 = 102; //F11w
        /// <summary>
        /// 指纹时代F5
        /// </summary>
        public const int FPMachine5 = 5; //指纹时代F5
        /// <summary>
        /// 一卡通
        /// </summary>
        public const int ECardTonMachine = 255;//一卡通
        /// <summary>
        /// Static and mutable, so every caller in the process sees the same values.
        /// </summary>
        public static int IsECardTong = 0; //是否是一卡通
        public static string RegistCompany = string.Empty; //注册公司
        public static int ECardTongIsRegisted = 0;//是否被注册
        public static int ECardTongIsExpired = 0;//注册是否过期
    }
}
