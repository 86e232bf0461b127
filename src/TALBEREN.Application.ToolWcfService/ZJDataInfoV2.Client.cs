using System.Collections.Generic;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家数据接口V2（门店客户服务用到的部分；第一次提交的 ToolWcfService/Wcf/API_ZJData/ZJDataInfoV2.svc.cs 中有同名成员，编入后删去本文件）
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 首页分类
        /// </summary>
        public List<ResCategoryData> GetIndexCategoryList(RequestHead<ClientEntity> Client = null)
        {
            return new ZJDataInfo(Client ?? client).GetIndexCategoryList(Client ?? client);
        }
    }
}
