// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference.DataApiClient (the ERP's data API client):
// answers from the ERP's own tables (Erp_*) in the program's database.
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.DataBase.Repository;
using Learun.Util;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
        private IRepository db => new RepositoryFactory().BaseRepository("WisdomStore");

        private static WcfResultEntityOf<T> Ok<T>(T data, int recordCount)
        {
            return new WcfResultEntityOf<T> { Code = EnumCode.Success, Msg = "请求成功", Data = data, RecordCount = recordCount };
        }

        private static WcfResultEntityOf<T> Unsigned<T>(WcfBaseEntity data)
        {
            return new WcfResultEntityOf<T> { Code = EnumCode.GLOBALINVALIDSIGN, Msg = "签名为空" };
        }

        private static bool Signed(WcfBaseEntity data)
        {
            return data != null && !string.IsNullOrEmpty(data.Sign);
        }

        private List<ResWinCategoryData> Categorys()
        {
            return db.FindList<ErpIndexCategoryEntity>().OrderBy(t => t.Sort)
                .Select(t => new ResWinCategoryData { CategoryId = t.CategoryId, CategoryName = t.CategoryName, ImageUrl = t.ImageUrl, Sort = t.Sort }).ToList();
        }

        private List<ResWinClassificationList> Classifications()
        {
            return db.FindList<ErpClassificationEntity>().OrderBy(t => t.Sort)
                .Select(t => new ResWinClassificationList { ClassificationId = t.ClassificationId, ClassificationName = t.ClassificationName, ImageUrl = t.ImageUrl, Sort = t.Sort }).ToList();
        }

        private ResWinIndexCategoryData[] CategoryGroups()
        {
            var rows = db.FindList<ErpIndexCategoryEntity>().ToList();
            return rows.GroupBy(t => t.GroupName ?? "").Select(g => new ResWinIndexCategoryData
            {
                CategoryName = g.Key,
                CategoryData = g.OrderBy(t => t.Sort).Select(t => new ResWinCategoryData { CategoryId = t.CategoryId, CategoryName = t.CategoryName, ImageUrl = t.ImageUrl, Sort = t.Sort }).ToArray()
            }).ToArray();
        }

        /// <summary>
        /// 首页品类数据：按分组（款式、品类、材质...）
        /// </summary>
        public WcfResultEntityOf<ResWinIndexCategoryData[]> IndexCategoryData(WcfBaseEntity data)
        {
            if (!Signed(data))
                return Unsigned<ResWinIndexCategoryData[]>(data);
            var groups = CategoryGroups();
            return Ok(groups, groups.Length);
        }

        /// <summary>
        /// 分类列表
        /// </summary>
        public WcfResultEntityOf<ResWinClassificationList[]> ClassificationList(WcfBaseEntity data)
        {
            if (!Signed(data))
                return Unsigned<ResWinClassificationList[]>(data);
            var list = Classifications().ToArray();
            return Ok(list, list.Length);
        }

        /// <summary>
        /// 推荐位的推荐商品（按推荐位编号，按排序）
        /// </summary>
        public WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua ProductTopList(ReqWinProductTopList data)
        {
            var result = new WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua();
            if (!Signed(data))
            {
                result.Code = EnumCode.GLOBALINVALIDSIGN;
                result.Msg = "签名为空";
                return result;
            }
            var rows = db.FindList<ErpProductTopEntity>(t => string.IsNullOrEmpty(data.EnCode) || t.EnCode == data.EnCode).OrderBy(t => t.SortCode).ToList();
            result.Code = EnumCode.Success;
            result.Msg = "请求成功";
            result.Data = rows.Select(t => new ResWinProductList { ProductId = t.ProductId }).ToArray();
            result.RecordCount = rows.Count;
            return result;
        }

        /// <summary>
        /// 帮助中心文章（有效的，最新的在前，分页）
        /// </summary>
        public WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            var result = new WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua();
            if (!Signed(data))
            {
                result.Code = EnumCode.GLOBALINVALIDSIGN;
                result.Msg = "签名为空";
                return result;
            }
            var rows = db.FindList<ErpHelpNewsEntity>(t => t.EnabledMark != 0).OrderByDescending(t => t.CreateDate).ToList();
            int rowsPerPage = data.Pagination == null || data.Pagination.rows <= 0 ? rows.Count : data.Pagination.rows;
            int page = data.Pagination == null || data.Pagination.page <= 0 ? 1 : data.Pagination.page;
            result.Code = EnumCode.Success;
            result.Msg = "请求成功";
            result.Data = rows.Skip((page - 1) * rowsPerPage).Take(rowsPerPage)
                .Select(t => new ResWinHomeNewsList { NewsId = t.NewsId, Title = t.Title, Content = t.Content, CreateDate = t.CreateDate }).ToArray();
            result.RecordCount = rows.Count;
            return result;
        }

        /// <summary>
        /// 商品搜索条件：品类与分类
        /// </summary>
        public WcfResultEntityOf<ResWinProductListCondition> ProductListCondition(ReqWinProductListCondition data)
        {
            if (!Signed(data))
                return Unsigned<ResWinProductListCondition>(data);
            var categorys = Categorys().Where(t => string.IsNullOrEmpty(data.CategoryId) || t.CategoryId == data.CategoryId).ToArray();
            var condition = new ResWinProductListCondition { Categorys = categorys, Classifications = Classifications().ToArray(), GoodsNums = db.FindList<ErpStockEntity>(t => t.EnabledMark != 0).Select(t => t.ProductId).Distinct().Count() };
            return Ok(condition, categorys.Length);
        }

        /// <summary>
        /// 商品搜索所有条件：品类分组与分类
        /// </summary>
        public WcfResultEntityOf<ResWinProductListConditionModel> ProductListConditionModel(ReqWinProductListCondition data)
        {
            if (!Signed(data))
                return Unsigned<ResWinProductListConditionModel>(data);
            var model = new ResWinProductListConditionModel { CategoryGroups = CategoryGroups(), Classifications = Classifications().ToArray() };
            return Ok(model, model.CategoryGroups.Length);
        }

        private List<ErpStockEntity> Stocks(ReqWinProductStockList data)
        {
            return db.FindList<ErpStockEntity>(t => t.EnabledMark != 0).Where(t =>
                (string.IsNullOrEmpty(data.ProductId) || t.ProductId == data.ProductId)
                && (string.IsNullOrEmpty(data.GoodsNo) || t.GoodsNo == data.GoodsNo)
                && (data.Barcodes == null || data.Barcodes.Length == 0 || data.Barcodes.Contains(t.Barcode))).ToList();
        }

        /// <summary>
        /// 镶嵌饰品库存（按商品、款号或条码）
        /// </summary>
        public WcfResultEntityOf<ResWinInlayStock[]> GetInlayProductStockList(ReqWinProductStockList data)
        {
            if (!Signed(data))
                return Unsigned<ResWinInlayStock[]>(data);
            var list = Stocks(data).Select(t => new ResWinInlayStock
            {
                ProductId = t.ProductId,
                Barcode = t.Barcode,
                StockSize = t.StockSize,
                CertificateNo = t.CertificateNo,
                SalePrice = (double)t.CostPrice,
                StockGoldWeight = (double)t.GoldWeight,
                StockTotalWeight = t.StockTotalWeight,
                MSWeight = t.MSWeight,
                MSNums = t.MSNums,
                Color = t.Color,
                Clarity = t.Clarity,
                FSWeight = t.FSWeight,
                FSNums = t.FSNums
            }).ToArray();
            return Ok(list, list.Length);
        }

        /// <summary>
        /// 商品库存（按商品、款号或条码）
        /// </summary>
        public WcfResultEntityOf<ResWinProductStockList[]> ProductStockList(ReqWinProductStockList data)
        {
            if (!Signed(data))
                return Unsigned<ResWinProductStockList[]>(data);
            var list = Stocks(data).Select(t => new ResWinProductStockList
            {
                ProductId = t.ProductId,
                Barcode = t.Barcode,
                InnerNumber = t.InnerNumber,
                GoldWeight = t.GoldWeight,
                CostPrice = t.CostPrice,
                SaleOtherFeePrice = t.SaleOtherFeePrice,
                ExpandModel = t.MSWeight.HasValue || t.CertificateNo != null ? new StockExpandModel
                {
                    StockSize = t.StockSize,
                    CertificateNo = t.CertificateNo,
                    StockTotalWeight = t.StockTotalWeight,
                    MSWeight = t.MSWeight,
                    MSNums = t.MSNums,
                    FSWeight = t.FSWeight,
                    FSNums = t.FSNums,
                    SalePrice = (double)t.CostPrice
                } : null
            }).ToArray();
            return Ok(list, list.Length);
        }
    }
}
