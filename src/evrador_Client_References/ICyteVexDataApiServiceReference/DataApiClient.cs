// Stand-in for evrador_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference):
// DataApiClient answers from the ERP's own tables (ERP_Category, ERP_Product, ERP_Stock, ERP_Tag, ERP_News) in the
// program's SQLite database.
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using ReqWinGetHelpNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinGetHelpNewsList;
using ReqWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductListCondition;
using ReqWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductStockList;
using ReqWinProductTopList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductTopList;
using ResWinHomeNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinHomeNewsList;
using ResWinInlayStock = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinInlayStock;
using ResWinProductListCondition = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListCondition;
using ResWinProductListConditionModel = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductListConditionModel;
using ResWinProductStockList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinProductStockList;
using WcfBaseEntity = zbs_Client_References.ICyteVexDataApiServiceReference.WcfBaseEntity;
using ResWinConditionGroup = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinConditionGroup;
using ResWinConditionItem = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinConditionItem;
using ResWinCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinCategoryData;
using ResWinClassificationList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList;
using ResWinIndexCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData;

namespace evrador_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
        /// <summary>
        /// ERP 的数据库
        /// </summary>
        protected IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 校验请求签名
        /// </summary>
        private static bool Signed(WcfBaseEntity data)
        {
            return data != null && data.Sign.IsNotEmpty() && data.UserId.IsNotEmpty();
        }

        /// <summary>
        /// 按分组列出品类
        /// </summary>
        public List<ErpCategoryEntity> Categories(string groupName = null)
        {
            var list = Db().FindList<ErpCategoryEntity>(t => true).ToList();
            if (groupName.IsNotEmpty())
            {
                list = list.Where(t => t.GroupName == groupName).ToList();
            }
            return list.OrderBy(t => t.SortCode ?? 0).ToList();
        }

        /// <summary>
        /// 全部产品
        /// </summary>
        public List<ErpProductEntity> Products()
        {
            return Db().FindList<ErpProductEntity>(t => true).ToList();
        }

        /// <summary>
        /// 全部现货
        /// </summary>
        public List<ErpStockEntity> Stocks()
        {
            return Db().FindList<ErpStockEntity>(t => true).ToList();
        }

        /// <summary>
        /// 全部标签
        /// </summary>
        public List<ErpTagEntity> Tags()
        {
            return Db().FindList<ErpTagEntity>(t => true).OrderBy(t => t.SortCode ?? 0).ToList();
        }

        public WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua IndexCategoryData(WcfBaseEntity data)
        {
            var res = new WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            var products = Products();
            res.Data = Categories().Where(t => t.GroupName.IsNotEmpty()).GroupBy(t => t.GroupName).Select(g => new ResWinIndexCategoryData
            {
                CategoryName = g.Key,
                CategoryData = g.Select(c => new ResWinCategoryData
                {
                    CategoryId = c.CategoryId,
                    CategoryName = c.CategoryName,
                    ImageUrl = c.ImageUrl,
                    SortCode = c.SortCode ?? 0,
                    Nums = products.Count(p => p.CategoryId == c.CategoryId || p.ClassificationId == c.CategoryId)
                }).ToArray()
            }).ToArray();
            res.RecordCount = res.Data.Length;
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua ClassificationList(WcfBaseEntity data)
        {
            var res = new WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            var products = Products();
            res.Data = Categories("金特色").Select(c => new ResWinClassificationList
            {
                ClassificationId = c.CategoryId,
                ClassificationName = c.CategoryName,
                ImageUrl = c.ImageUrl,
                Nums = products.Count(p => p.ClassificationId == c.CategoryId)
            }).ToArray();
            res.RecordCount = res.Data.Length;
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntity<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            var res = new WcfResultEntity<ResWinProductListCondition>();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            var products = Products().Where(p => data.CategoryId.IsEmpty() || p.CategoryId == data.CategoryId).ToList();
            res.Data = new ResWinProductListCondition
            {
                CategoryList = ConditionItems(Categories("品类").Select(c => (c.CategoryId, c.CategoryName)), products, p => new[] { p.CategoryId }),
                GoldTypeList = ConditionItems(products.Where(p => p.GoldTypeId.IsNotEmpty()).GroupBy(p => p.GoldTypeId).Select(g => (g.Key, g.First().GoldTypeName)), products, p => new[] { p.GoldTypeId }),
                TagList = ConditionItems(Tags().Select(t => (t.TagId, t.TagName)), products, p => (p.Tags ?? "").Split(',')),
                ProductNums = products.Count
            };
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntity<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data)
        {
            var res = new WcfResultEntity<ResWinProductListConditionModel>();
            var condition = ProductListCondition(data);
            res.Code = condition.Code;
            res.Msg = condition.Msg;
            if (condition.Code == Code.Success)
            {
                res.Data = new ResWinProductListConditionModel
                {
                    Conditions = new List<ResWinConditionGroup>
                    {
                        new ResWinConditionGroup { GroupName = "品类", SearchKey = "CategoryId", Items = condition.Data.CategoryList },
                        new ResWinConditionGroup { GroupName = "金料", SearchKey = "GoldTypeId", Items = condition.Data.GoldTypeList },
                        new ResWinConditionGroup { GroupName = "标签", SearchKey = "TagId", Items = condition.Data.TagList }
                    },
                    ProductNums = condition.Data.ProductNums
                };
            }
            return res;
        }

        /// <summary>
        /// 条件项及其产品数
        /// </summary>
        private static List<ResWinConditionItem> ConditionItems(IEnumerable<(string Id, string Name)> items, List<ErpProductEntity> products, System.Func<ErpProductEntity, IEnumerable<string>> keys)
        {
            return items.Select(i => new ResWinConditionItem
            {
                Id = i.Id,
                Name = i.Name,
                Nums = products.Count(p => keys(p).Contains(i.Id))
            }).Where(i => i.Nums > 0).ToList();
        }

        public WcfResultEntity<ResWinHomeNewsList[]> GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            var res = new WcfResultEntity<ResWinHomeNewsList[]>();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            var list = Db().FindList<ErpNewsEntity>(t => true)
                .Where(t => data.Category.IsEmpty() || t.Category == data.Category)
                .Where(t => data.Keyword.IsEmpty() || (t.Title ?? "").Contains(data.Keyword))
                .OrderByDescending(t => t.ReleaseTime).ToList();
            int rows = data.Pagination == null || data.Pagination.rows <= 0 ? 20 : data.Pagination.rows;
            int page = data.Pagination == null || data.Pagination.page <= 0 ? 1 : data.Pagination.page;
            res.RecordCount = list.Count;
            res.Data = list.Skip((page - 1) * rows).Take(rows).Select(t => new ResWinHomeNewsList
            {
                NewsId = t.NewsId,
                Title = t.Title,
                Category = t.Category,
                Content = t.Content,
                ReleaseTime = t.ReleaseTime
            }).ToArray();
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntity<ResWinProductTop[]> ProductTopList(ReqWinProductTopList data)
        {
            var res = new WcfResultEntity<ResWinProductTop[]>();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            var list = Products().Where(p => p.TopEnCode.IsNotEmpty() && (data.EnCode.IsEmpty() || p.TopEnCode == data.EnCode))
                .OrderBy(p => p.SortCode ?? 0).ToList();
            res.RecordCount = list.Count;
            res.Data = list.Select(p => new ResWinProductTop { ProductId = p.ProductId, ProductCode = p.ProductCode }).ToArray();
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }
    
        /// <summary>
        /// 符合请求（产品、款号、条码）的现货
        /// </summary>
        private List<(ErpStockEntity Stock, ErpProductEntity Product)> StockRows(ReqWinProductStockList data, bool inlay)
        {
            var products = Products();
            var barcodes = data.Barcodes ?? new string[0];
            return Stocks().Select(s => (Stock: s, Product: products.FirstOrDefault(p => p.ProductId == s.ProductId)))
                .Where(x => x.Product != null
                    && (!inlay || x.Product.InlayMark == 1)
                    && (data.ProductId.IsEmpty() || x.Stock.ProductId == data.ProductId)
                    && (data.GoodsNo.IsEmpty() || x.Product.ProductCode == data.GoodsNo)
                    && (barcodes.Length == 0 || barcodes.Contains(x.Stock.BarCode))).ToList();
        }

        public WcfResultEntity<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data)
        {
            var res = new WcfResultEntity<ResWinProductStockList[]>();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            res.Data = StockRows(data, false).Select(x => new ResWinProductStockList
            {
                Barcode = x.Stock.BarCode,
                ProductId = x.Stock.ProductId,
                GoldWeight = x.Stock.GoldWeight ?? 0,
                SaleFeePrice = x.Stock.WorkFee ?? x.Product.WorkFee ?? 0,
                SaleOtherFeePrice = x.Product.OtherFee ?? 0,
                CostPrice = x.Stock.SellPrice ?? 0,
                InnerNumber = x.Stock.StockId
            }).ToArray();
            res.RecordCount = res.Data.Length;
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntity<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data)
        {
            var res = new WcfResultEntity<ResWinInlayStock[]>();
            if (!Signed(data))
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            res.Data = StockRows(data, true).Select(x => new ResWinInlayStock
            {
                Barcode = x.Stock.BarCode,
                ProductId = x.Stock.ProductId,
                StockGoldWeight = x.Stock.GoldWeight ?? 0,
                StockTotalWeight = x.Stock.GoldWeight ?? 0,
                StockSize = x.Stock.Size,
                SalePrice = x.Stock.SellPrice ?? 0
            }).ToArray();
            res.RecordCount = res.Data.Length;
            res.Code = Code.Success;
            res.Msg = "获取成功";
            return res;
        }
    }
}
