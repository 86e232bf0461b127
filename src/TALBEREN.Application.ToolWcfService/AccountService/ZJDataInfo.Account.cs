using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 账号服务间接调用的数据（暂代：首次提交中 ZJDataInfo 各部分里的同名成员，待这些部分加入编译后删去本文件）
    /// </summary>
    public partial class ZJDataInfo
    {
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJDataInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
        }

        /// <summary>
        /// 获取首页产品类别
        /// </summary>
        public List<ResCategoryData> GetIndexCategoryList(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<CommonCategoryEntity>(t => t.EnabledMark == 1)
                .OrderBy(t => t.SortCode)
                .Select(t => new ResCategoryData { CategoryId = t.CategoryId, CategoryName = t.CategoryName, Sort = t.SortCode ?? 0 })
                .ToList();
        }
    }
}
