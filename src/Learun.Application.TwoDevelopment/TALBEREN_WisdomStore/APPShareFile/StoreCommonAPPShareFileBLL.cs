/*
 * Lists the share files of one category that are not disabled, ordered by their sort code.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 推广分享文件
    /// </summary>
    public class StoreCommonAPPShareFileBLL
    {
        /// <summary>
        /// 某分类的有效分享文件，按排序号
        /// </summary>
        public IEnumerable<APPShareFileEntity> GetShareFileList(string categoryId)
        {
            // EnabledMark != 0 keeps only rows not marked 0. A null SortCode sorts as 0. Example:
            // codes null, 2 and 1 come back as null, 1, 2.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<APPShareFileEntity>(t => t.CategoryId == categoryId && t.EnabledMark != 0)
                .OrderBy(t => t.SortCode ?? 0).ToList();
        }
    }
}
