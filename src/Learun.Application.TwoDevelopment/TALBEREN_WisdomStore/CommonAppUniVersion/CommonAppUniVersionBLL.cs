using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 应用版本
    /// </summary>
    public partial class CommonAppUniVersionBLL : WisdomStoreBLL<CommonAppUniVersionEntity>
    {
        /// <summary>
        /// 版本列表（新发布的在前），queryJson：ProgramCode、ProgramCodes、MarkTypedata、UniTestMark、EnabledMark
        /// </summary>
        public IEnumerable<CommonAppUniVersionEntity> GetPageList(Pagination pagination, string queryJson)
        {
            return GetList(queryJson).OrderByDescending(t => t.CreateDate).ToList();
        }
    }
}
