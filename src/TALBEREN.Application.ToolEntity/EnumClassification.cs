namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 大类编号
    /// </summary>
    public static partial class EnumClassification
    {
        /// <summary>
        /// 足金999
        /// </summary>
        public const string AU999 = "9668d5bc-37a9-4a52-c9ab-d2fb3e78c654";

        /// <summary>
        /// 3D硬金
        /// </summary>
        public const string AU3D = "5c4b101d-288f-fdf4-35f5-a7293e208d7e";

        /// <summary>
        /// 5G黄金
        /// </summary>
        public const string AU5G = "716ccd40-ee91-1dcf-24ca-82546dacfd1f";

        /// <summary>
        /// 18K粉色
        /// </summary>
        public const string AU750Fense = "131eee96-91bf-c0e1-38ab-2895951b1f3d";

        /// <summary>
        /// 18K金黄
        /// </summary>
        public const string AU750GoldenYellow = "2d45d4d8-9f57-a079-50fc-28c1897d33e9";

        /// <summary>
        /// 18K红色
        /// </summary>
        public const string AU750Red = "1482aedf-efcb-c966-c237-4de931d4270c";

        /// <summary>
        /// 18K白色
        /// </summary>
        public const string AU750White = "72b081ef-865d-bff7-7346-500daed750db";

        /// <summary>
        /// 18K黄色
        /// </summary>
        public const string AU750Yellow = "b14f4228-5461-3b17-5be9-e3627b3c4eab";

        /// <summary>
        /// 古法金
        /// </summary>
        public const string AUGF = "28be821c-1097-9ef5-f8a9-be0f16d8ca07";

        /// <summary>
        /// 金镶玉
        /// </summary>
        public const string AUJXY = "d1084dd4-a557-2956-d434-e1327af66c94";

        /// <summary>
        /// 足金镶嵌
        /// </summary>
        public const string AUZZ = "87b4c611-1ba4-f554-d9d1-cd7ea6fc7890";

        /// <summary>
        /// 铂金PT950
        /// </summary>
        public const string PT950 = "5cbe4605-2fb7-1296-d580-97e7c81be36e";
    }
}
