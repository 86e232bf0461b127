/*
 * Converts loose request values to int through the Learun.Util ToInt extension.
 */
using Learun.Util;

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// 工具接口公共方法
    /// </summary>
    public static class ToolCommonHelper
    {
        /// <summary>
        /// 转为整数，不能转换时为 0
        /// </summary>
        public static int ToInt(object data)
        {
            return data.ToInt();
        }
    }
}
