/*
 * Gives parameterless forms of the special-topic style lookups by forwarding to their one-string
 * overloads in another part of the partial ZJCommonInfo class.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 公共信息：活动服务不带参数取专题样式及明细的写法
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 专题样式
        /// </summary>
        public List<ResSpecialStyleMainModel> GetResSpecialStyleMains()
        {
            // Passes an empty string to the overload and returns its list as is.
            return GetResSpecialStyleMains("");
        }

        /// <summary>
        /// 专题样式明细
        /// </summary>
        public IEnumerable<ResSpecialStyleDetailsModel> GetResSpecialStyleDetails()
        {
            // Uses the same forwarding for style details and returns the overload's sequence
            // unchanged.
            return GetResSpecialStyleDetails("");
        }
    }
}
