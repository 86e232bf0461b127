// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference.DataApiClient (the ERP's data API client): the one
// stand-in of the ERP data API. It answers from the ERP's own tables in the program's database (ERP_Category,
// ERP_Classification, ERP_Product, ERP_Stock, ERP_Tag, ERP_HelpNews, ERP_ProductTop); the other service references of
// the same API (evrador_Client_References.ICyteVexDataApiServiceReference, zbs_Client_References.IZhaoJinDataApiServiceReference)
// derive from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.DataBase.Repository;
using Learun.Util;
using ErpClassificationEntity = evrador_Client_References.ICyteVexCommonServiceReference.WinClassificationEntity;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
        /// <summary>
        /// In this stub, every answer is read from the local WisdomStore repository, and a new
        /// repository is created on each access. A generated WCF service reference client would
        /// instead send each call over its channel to the remote service.
        /// </summary>
        private IRepository db => new RepositoryFactory().BaseRepository("WisdomStore");

        private static WcfResultEntityOf<T> Ok<T>(T data, int recordCount)
        {
            return new WcfResultEntityOf<T> { Code = EnumCode.Success, Msg = "请求成功", Data = data, RecordCount = recordCount };
        }

        /// <summary>
        /// 签名校验：未签名或没有用户时的回答，已签名时为空
        /// </summary>
        private static TResult Unsigned<TResult, T>(WcfBaseEntity data) where TResult : WcfResultEntityOf<T>, new()
        {
            if (data == null || string.IsNullOrEmpty(data.Sign))
                return new TResult { Code = EnumCode.GLOBALINVALIDSIGN, Msg = "签名为空" };
            if (string.IsNullOrEmpty(data.UserId))
                return new TResult { Code = EnumCode.GLOBALINVALIDSIGN, Msg = "签名错误" };
            return null;
        }

        #region ERP 表
        /// <summary>
        /// 品类（可按分组），按排序
        /// </summary>
        public List<ErpCategoryEntity> Categories(string groupName = null)
        {
            return db.FindList<ErpCategoryEntity>().Where(t => string.IsNullOrEmpty(groupName) || t.GroupName == groupName).OrderBy(t => t.SortCode ?? 0).ToList();
        }

        /// <summary>
        /// 分类，按排序
        /// </summary>
        public List<ErpClassificationEntity> Classifications()
        {
            return db.FindList<ErpClassificationEntity>().OrderBy(t => t.SortCode ?? 0).ToList();
        }

        /// <summary>
        /// 全部产品
        /// </summary>
        public List<ErpProductEntity> Products()
        {
            return db.FindList<ErpProductEntity>().ToList();
        }

        /// <summary>
        /// 有效库存
        /// </summary>
        public List<ErpStockEntity> Stocks()
        {
            return db.FindList<ErpStockEntity>().Where(t => t.EnabledMark != 0).ToList();
        }

        /// <summary>
        /// 标签，按排序
        /// </summary>
        public List<ErpTagEntity> Tags()
        {
            return db.FindList<ErpTagEntity>().OrderBy(t => t.SortCode ?? 0).ToList();
        }

        /// <summary>
        /// 推荐位的商品，按排序
        /// </summary>
        public List<ErpProductTopEntity> ProductTops()
        {
            return db.FindList<ErpProductTopEntity>().OrderBy(t => t.SortCode ?? 0).ToList();
        }
        #endregion

        #region 品类与分类
        /// <summary>
        /// 品类数据（带其产品数）
        /// </summary>
        private static ResWinCategoryData ToCategoryData(ErpCategoryEntity t, List<ErpProductEntity> products)
        {
            return new ResWinCategoryData
            {
                CategoryId = t.CategoryId,
                CategoryName = t.CategoryName,
                ImageUrl = t.ImageUrl,
                Sort = t.SortCode ?? 0,
                SortCode = t.SortCode ?? 0,
                Nums = products.Count(p => p.CategoryId == t.CategoryId || p.CategoryItemId == t.CategoryId)
            };
        }

        /// <summary>
        /// 品类按分组（款式、品类、材质...）
        /// </summary>
        private ResWinIndexCategoryData[] CategoryGroups(List<ErpProductEntity> products)
        {
            return Categories().Where(t => !string.IsNullOrEmpty(t.GroupName)).GroupBy(t => t.GroupName).Select(g => new ResWinIndexCategoryData
            {
                CategoryName = g.Key,
                CategoryData = g.Select(t => ToCategoryData(t, products)).ToArray()
            }).ToArray();
        }

        /// <summary>
        /// 分类（带其产品数）
        /// </summary>
        private ResWinClassificationList[] ClassificationData(List<ErpProductEntity> products)
        {
            return Classifications().Select(t => new ResWinClassificationList
            {
                ClassificationId = t.ClassificationId,
                ClassificationName = t.ClassificationName,
                ImageUrl = t.ImageUrl,
                Sort = t.SortCode ?? 0,
                Nums = products.Count(p => p.ClassificationId == t.ClassificationId)
            }).ToArray();
        }

        /// <summary>
        /// 首页品类数据：按分组（款式、品类、材质...），带各品类的产品数
        /// </summary>
        public WcfResultEntityOf<ResWinIndexCategoryData[]> IndexCategoryData(WcfBaseEntity data)
        {
            var unsigned = Unsigned<WcfResultEntityOf<ResWinIndexCategoryData[]>, ResWinIndexCategoryData[]>(data);
            if (unsigned != null)
                return unsigned;
            var groups = CategoryGroups(Products());
            return Ok(groups, groups.Length);
        }

        /// <summary>
        /// 分类列表，带各分类的产品数
        /// </summary>
        public WcfResultEntityOf<ResWinClassificationList[]> ClassificationList(WcfBaseEntity data)
        {
            var unsigned = Unsigned<WcfResultEntityOf<ResWinClassificationList[]>, ResWinClassificationList[]>(data);
            if (unsigned != null)
                return unsigned;
            var list = ClassificationData(Products());
            return Ok(list, list.Length);
        }
        #endregion

        #region 推荐与帮助
        /// <summary>
        /// 推荐位的推荐商品（按推荐位编号，按排序）
        /// </summary>
        public WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua ProductTopList(ReqWinProductTopList data)
        {
            var result = Unsigned<WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua, ResWinProductList[]>(data);
            if (result != null)
                return result;
            var codes = Products().ToDictionary(p => p.ProductId, p => p.ProductCode);
            var rows = ProductTops().Where(t => string.IsNullOrEmpty(data.EnCode) || t.EnCode == data.EnCode).ToList();
            return new WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua
            {
                Code = EnumCode.Success,
                Msg = "请求成功",
                Data = rows.Select(t => new ResWinProductList { ProductId = t.ProductId, ProductCode = t.ProductId != null && codes.ContainsKey(t.ProductId) ? codes[t.ProductId] : null }).ToArray(),
                RecordCount = rows.Count
            };
        }

        /// <summary>
        /// 帮助中心文章（有效的，可按分类与标题关键字，最新的在前，分页，默认每页 20 条）
        /// </summary>
        public WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            var result = Unsigned<WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua, ResWinHomeNewsList[]>(data);
            if (result != null)
                return result;
            var rows = db.FindList<ErpHelpNewsEntity>().Where(t => t.EnabledMark != 0
                && (string.IsNullOrEmpty(data.Category) || t.Category == data.Category)
                && (string.IsNullOrEmpty(data.Keyword) || (t.Title ?? "").Contains(data.Keyword)))
                .OrderByDescending(t => t.CreateDate).ToList();
            int rowsPerPage = data.Pagination == null || data.Pagination.rows <= 0 ? 20 : data.Pagination.rows;
            int page = data.Pagination == null || data.Pagination.page <= 0 ? 1 : data.Pagination.page;
            return new WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua
            {
                Code = EnumCode.Success,
                Msg = "请求成功",
                Data = rows.Skip((page - 1) * rowsPerPage).Take(rowsPerPage).Select(t => new ResWinHomeNewsList
                {
                    NewsId = t.NewsId,
                    Title = t.Title,
                    Category = t.Category,
                    Content = t.Content,
                    CreateDate = t.CreateDate,
                    ReleaseTime = t.CreateDate
                }).ToArray(),
                RecordCount = rows.Count
            };
        }
        #endregion

        #region 搜索条件
        /// <summary>
        /// 条件项及其产品数（没有产品的项不列）
        /// </summary>
        private static List<ResWinConditionItem> ConditionItems(IEnumerable<(string Id, string Name)> items, List<ErpProductEntity> products, Func<ErpProductEntity, IEnumerable<string>> keys)
        {
            return items.Select(i => new ResWinConditionItem { Id = i.Id, Name = i.Name, Nums = products.Count(p => keys(p).Contains(i.Id)) })
                .Where(i => i.Nums > 0).ToList();
        }

        /// <summary>
        /// 商品搜索条件：品类与分类，品类（分组“品类”）、金料、标签各自的产品数，有库存的商品数与产品数
        /// </summary>
        public WcfResultEntityOf<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            var unsigned = Unsigned<WcfResultEntityOf<ResWinProductListCondition>, ResWinProductListCondition>(data);
            if (unsigned != null)
                return unsigned;
            var all = Products();
            var products = all.Where(p => string.IsNullOrEmpty(data.CategoryId) || p.CategoryId == data.CategoryId).ToList();
            var categorys = Categories().Where(t => string.IsNullOrEmpty(data.CategoryId) || t.CategoryId == data.CategoryId).Select(t => ToCategoryData(t, all)).ToArray();
            var condition = new ResWinProductListCondition
            {
                Categorys = categorys,
                Classifications = ClassificationData(all),
                GoodsNums = Stocks().Select(t => t.ProductId).Distinct().Count(),
                CategoryList = ConditionItems(Categories("品类").Select(c => (c.CategoryId, c.CategoryName)), products, p => new[] { p.CategoryId }),
                GoldTypeList = ConditionItems(products.Where(p => !string.IsNullOrEmpty(p.GoldTypeId)).GroupBy(p => p.GoldTypeId).Select(g => (g.Key, g.First().GoldTypeName)), products, p => new[] { p.GoldTypeId }),
                TagList = ConditionItems(Tags().Select(t => (t.TagId, t.TagName)), products, p => (p.Tags ?? "").Split(',')),
                ProductNums = products.Count
            };
            return Ok(condition, categorys.Length);
        }

        /// <summary>
        /// 商品搜索所有条件：品类分组与分类，及品类、金料、标签三组条件
        /// </summary>
        public WcfResultEntityOf<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data)
        {
            var condition = ProductListCondition(data);
            if (condition.Code != EnumCode.Success)
                return new WcfResultEntityOf<ResWinProductListConditionModel> { Code = condition.Code, Msg = condition.Msg };
            var model = new ResWinProductListConditionModel
            {
                CategoryGroups = CategoryGroups(Products()),
                Classifications = condition.Data.Classifications,
                Conditions = new List<ResWinConditionGroup>
                {
                    new ResWinConditionGroup { GroupName = "品类", SearchKey = "CategoryId", Items = condition.Data.CategoryList },
                    new ResWinConditionGroup { GroupName = "金料", SearchKey = "GoldTypeId", Items = condition.Data.GoldTypeList },
                    new ResWinConditionGroup { GroupName = "标签", SearchKey = "TagId", Items = condition.Data.TagList }
                },
                ProductNums = condition.Data.ProductNums
            };
            return Ok(model, model.CategoryGroups.Length);
        }
        #endregion

        #region 库存
        /// <summary>
        /// 符合请求（商品、款号、条码）的有效库存及其产品（ERP 没有该产品时为空）；镶嵌库存：产品是镶嵌款，无产品时有主石或证书
        /// </summary>
        private List<(ErpStockEntity Stock, ErpProductEntity Product)> StockRows(ReqWinProductStockList data, bool inlay)
        {
            var products = Products().ToDictionary(p => p.ProductId);
            var barcodes = data.Barcodes ?? new string[0];
            return Stocks().Select(s => (Stock: s, Product: s.ProductId != null && products.ContainsKey(s.ProductId) ? products[s.ProductId] : null))
                .Where(x => (string.IsNullOrEmpty(data.ProductId) || x.Stock.ProductId == data.ProductId)
                    && (string.IsNullOrEmpty(data.GoodsNo) || (x.Stock.GoodsNo ?? x.Product?.ProductCode) == data.GoodsNo)
                    && (barcodes.Length == 0 || barcodes.Contains(x.Stock.Barcode))
                    && (!inlay || (x.Product != null ? x.Product.InlayMark == 1 : x.Stock.MSWeight > 0 || !string.IsNullOrEmpty(x.Stock.CertificateNo))))
                .ToList();
        }

        /// <summary>
        /// 镶嵌饰品库存（按商品、款号或条码）
        /// </summary>
        public WcfResultEntityOf<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data)
        {
            var unsigned = Unsigned<WcfResultEntityOf<ResWinInlayStock[]>, ResWinInlayStock[]>(data);
            if (unsigned != null)
                return unsigned;
            var list = StockRows(data, true).Select(x => new ResWinInlayStock
            {
                ProductId = x.Stock.ProductId,
                Barcode = x.Stock.Barcode,
                StockSize = x.Stock.StockSize,
                CertificateNo = x.Stock.CertificateNo,
                SalePrice = x.Stock.CostPrice ?? 0,
                StockGoldWeight = x.Stock.GoldWeight ?? 0,
                StockTotalWeight = x.Stock.StockTotalWeight ?? x.Stock.GoldWeight ?? 0,
                MSWeight = x.Stock.MSWeight,
                MSNums = x.Stock.MSNums,
                Color = x.Stock.Color,
                Clarity = x.Stock.Clarity,
                FSWeight = x.Stock.FSWeight,
                FSNums = x.Stock.FSNums
            }).ToArray();
            return Ok(list, list.Length);
        }

        /// <summary>
        /// 商品库存（按商品、款号或条码）：工费、其他费用未在库存上给出时取产品的
        /// </summary>
        public WcfResultEntityOf<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data)
        {
            var unsigned = Unsigned<WcfResultEntityOf<ResWinProductStockList[]>, ResWinProductStockList[]>(data);
            if (unsigned != null)
                return unsigned;
            var list = StockRows(data, false).Select(x => new ResWinProductStockList
            {
                ProductId = x.Stock.ProductId,
                StockId = x.Stock.StockId,
                GoodsNo = x.Stock.GoodsNo ?? x.Product?.ProductCode,
                Barcode = x.Stock.Barcode,
                InnerNumber = x.Stock.InnerNumber ?? x.Stock.StockId,
                GoldWeight = x.Stock.GoldWeight ?? 0,
                CostPrice = x.Stock.CostPrice ?? 0,
                SaleFeePrice = x.Stock.WorkFee ?? x.Product?.WorkFee ?? 0,
                SaleOtherFeePrice = x.Stock.SaleOtherFeePrice ?? x.Product?.OtherFee ?? 0,
                ExpandModel = x.Stock.MSWeight.HasValue || x.Stock.CertificateNo != null ? new StockExpandModel
                {
                    StockSize = x.Stock.StockSize,
                    CertificateNo = x.Stock.CertificateNo,
                    StockGoldWeight = x.Stock.GoldWeight,
                    StockTotalWeight = x.Stock.StockTotalWeight,
                    MSWeight = x.Stock.MSWeight,
                    MSNums = x.Stock.MSNums,
                    MSColor = x.Stock.Color,
                    MSClea = x.Stock.Clarity,
                    FSWeight = x.Stock.FSWeight,
                    FSNums = x.Stock.FSNums,
                    SalePrice = x.Stock.CostPrice
                } : null
            }).ToArray();
            return Ok(list, list.Length);
        }
        #endregion
    }
}
