using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序应用
    /// </summary>
    public partial class APPMainBLL : WisdomStoreBLL<APPMainEntity>
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取应用
        /// </summary>
        /// <param name="queryJson">查询参数：APPMainId、AppId、CustomerId、CategoryId、WeChatSource、Source、Enable</param>
        public APPMainEntity GetEntityByQuery(string queryJson)
        {
            return BaseRepository().FindList(QueryFilter.Build<APPMainEntity>(queryJson, "APPMainId", "AppId", "CustomerId", "CategoryId", "WeChatSource", "Source", "Enable")).FirstOrDefault();
        }
    }
}
