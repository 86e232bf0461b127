using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 商品数据（版本V2）：活动服务用到的商品列表
    /// </summary>
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// 商品列表：按关键字、商品ID、库存筛选门店商品并分页
        /// </summary>
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data, RequestHead<ClientEntity> Client = null, object browseProduct = null, object reqProductTops = null)
        {
            var result = new ResListEntity<List<ResProductList>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (data.ProductSearch == null)
            {
                result.Code = EnumCode.错误;
                result.Msg = "参数ProductSearch不能为null！";
                return result;
            }
            if (data.Pagination == null)
            {
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination { Page = 1, Rows = 20 };
            }
            var pagination = ConvertObject.ComparePage(data.Pagination);
            data.ProductSearch.CustomerId = data.ProductSearch.CustomerId ?? TjCommon.GetUser(client).CustomerId;
            result.Data = new StoreProductBLL().GetProductList(pagination, data.ProductSearch).ToList();
            result.RecordCount = pagination.records;
            if (result.Data.Count == 0)
            {
                result.Msg = "暂无数据";
            }
            return result;
        }
    }
}
