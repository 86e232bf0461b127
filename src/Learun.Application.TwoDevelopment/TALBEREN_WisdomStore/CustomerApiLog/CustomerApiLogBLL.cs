/*
 * Builds browse analytics for one store from visitor API logs and collected category data. Logs
 * selects the store's log rows by category, visitor and time window. The visitor and product
 * statistics group those rows, sort them and page the result, and the category statistics do the
 * same over collection data. Rank assigns shared positions to equal pageview counts and must run
 * on an already sorted list. Visitor rows are enriched from store accounts, and product rows from
 * StoreProductBLL.
 */
using Learun.Application.TwoDevelopment.TALBEREN_Collection;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 访客接口记录
    /// </summary>
    public partial class CustomerApiLogBLL
    {
        private IRepository Db()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 按条件取记录（分页）
        /// </summary>
        public IEnumerable<CustomerApiLogEntity> GetEntitysByField(Expression<Func<CustomerApiLogEntity, bool>> expression, Pagination pagination)
        {
            // A null pagination returns every match.
            return pagination == null ? Db().FindList(expression) : Db().FindList(expression, pagination);
        }

        /// <summary>
        /// 客户统计：门店的浏览记录按访客汇总（微金按会员，足金按微信），浏览量与最近访问时间；会员是门店账号时带其手机号
        /// </summary>
        public IEnumerable<ResCustomerAnalysisModel> GetCustomerAnalysis(ReqBrowseProduct data, Pagination pagination)
        {
            var list = Logs(data)
                .GroupBy(t => new { t.Category, VisitorId = t.Category == 2 ? t.WechatId : t.StoreCustomerId })
                .Select(t => new ResCustomerAnalysisModel
                {
                    VisitorId = t.Key.VisitorId,
                    NickName = t.OrderByDescending(n => n.CreateDate).Select(n => n.WechatNickName).FirstOrDefault(n => !n.IsEmpty()),
                    Pageviews = t.Count(),
                    CreateDate = t.Max(n => n.CreateDate)
                })
                .OrderByDescending(t => t.Pageviews).ThenByDescending(t => t.CreateDate).ToList();
            var visitorIds = list.Select(t => t.VisitorId).ToList();
            // Accounts for every visitor id are looked up by StoreCustomerId in one query.
            var accounts = Db().FindList<CustomerMainEntity>(t => visitorIds.Contains(t.StoreCustomerId)).ToList();
            foreach (var item in list)
            {
                var account = accounts.FirstOrDefault(t => t.StoreCustomerId == item.VisitorId);
                if (account != null)
                {
                    // A nickname from the logs is kept, and the account's UserName fills in only
                    // when none was found. Mobile always comes from the account.
                    item.NickName = item.NickName.IsEmpty() ? account.UserName : item.NickName;
                    item.Mobile = account.Mobile;
                }
            }
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 单品统计：门店的浏览记录按商品汇总，按浏览量排名，带商品标题与图片
        /// </summary>
        public IEnumerable<ResSingleItemAnalysisModel> GetSingleItemAnalysis(ReqBrowseProduct data, Pagination pagination)
        {
            // KeyData holds the product id, and rows without it are left out of the product
            // ranking.
            var list = Logs(data).Where(t => !t.KeyData.IsEmpty())
                .GroupBy(t => t.KeyData)
                .Select(t => new ResSingleItemAnalysisModel
                {
                    ProductId = t.Key,
                    Pageviews = t.Count()
                })
                .OrderByDescending(t => t.Pageviews).ThenBy(t => t.ProductId).ToList();
            // Rank fills SortCode with shared places for equal counts, so it must run after the
            // sort.
            Rank(list, t => t.Pageviews, (t, i) => t.SortCode = i);
            // Products for all ranked ids are fetched in one call; an id with no product leaves
            // Title and CoverPicture null.
            var products = new StoreProductBLL().GetProductList(data.CustomerId, list.Select(t => t.ProductId).ToList(), null).ToList();
            foreach (var item in list)
            {
                var product = products.FirstOrDefault(t => t.ProductId == item.ProductId);
                item.Title = product?.Title;
                item.CoverPicture = product?.CoverPicture;
            }
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 品类统计：门店客户端上传的品类浏览记录（采集数据）按采集字典汇总，按浏览量排名
        /// </summary>
        public IEnumerable<ResCategoryAnalysisModel> GetCategoryAnalysis(ReqBrowseProduct data, Pagination pagination)
        {
            var expression = LinqExtensions.True<CollectionDataEntity>();
            // Only the store's collection rows with an empty DataValue count as browse records.
            expression = expression.And(t => t.CustomerId == data.CustomerId && (t.DataValue == null || t.DataValue == ""));
            // Category 1 selects AppId 11 and category 2 selects AppId 12; other categories take
            // both.
            if (data.Category == 1)
            {
                expression = expression.And(t => t.AppId == 11);
            }
            else if (data.Category == 2)
            {
                expression = expression.And(t => t.AppId == 12);
            }
            if (!data.VisitorId.IsEmpty())
            {
                // Here VisitorId is matched against CustomerSonId, not against the log visitor
                // columns.
                expression = expression.And(t => t.CustomerSonId == data.VisitorId);
            }
            // The store's dictionary names are read once, and a DicId with no entry gets a null
            // MaterialCategory.
            var dics = new StoreCollectionDicBLL().GetCollectionDicModels(new { TenantId = data.CustomerId }.ToJson()).ToList();
            var list = new StoreCollectionDataBLL().GetEntitysByField(expression)
                .Where(t => BrowseFilter.InDateRange(data, t.CreateDate))
                .GroupBy(t => t.DicId)
                .Select(t => new ResCategoryAnalysisModel
                {
                    DicId = t.Key,
                    MaterialCategory = dics.FirstOrDefault(d => d.DicId == t.Key)?.DicName,
                    Pageviews = t.Count()
                })
                .OrderByDescending(t => t.Pageviews).ThenBy(t => t.DicId).ToList();
            Rank(list, t => t.Pageviews, (t, i) => t.SortCode = i);
            return PageSort.Page(list, pagination);
        }

        /// <summary>
        /// 门店的浏览记录：类别（1 微金按会员、2 足金按微信筛访客）与时间
        /// </summary>
        private IEnumerable<CustomerApiLogEntity> Logs(ReqBrowseProduct data)
        {
            var expression = LinqExtensions.True<CustomerApiLogEntity>();
            expression = expression.And(t => t.CustomerId == data.CustomerId);
            // Categories 1 and 2 restrict the rows and map VisitorId onto StoreCustomerId or
            // WechatId. Any other category includes all of the store's rows and ignores VisitorId.
            if (data.Category == 1)
            {
                expression = expression.And(t => t.Category == 1);
                if (!data.VisitorId.IsEmpty())
                {
                    expression = expression.And(t => t.StoreCustomerId == data.VisitorId);
                }
            }
            else if (data.Category == 2)
            {
                expression = expression.And(t => t.Category == 2);
                if (!data.VisitorId.IsEmpty())
                {
                    expression = expression.And(t => t.WechatId == data.VisitorId);
                }
            }
            // Only the store and visitor conditions reach the repository, and the date window
            // filters the returned rows.
            return Db().FindList(expression).Where(t => BrowseFilter.InDateRange(data, t.CreateDate));
        }

        /// <summary>
        /// 排名：浏览量相同的名次相同
        /// </summary>
        private static void Rank<T>(List<T> list, Func<T, int> pageviews, Action<T, int> setRank)
        {
            // last starts at -1, below any count, so the first item always opens rank 1.
            int rank = 0, last = -1;
            for (int i = 0; i < list.Count; i++)
            {
                int views = pageviews(list[i]);
                if (views != last)
                {
                    // A new count takes its position i+1 as its rank, so ranks skip after ties:
                    // counts 9, 9, 5 get 1, 1, 3.
                    rank = i + 1;
                    last = views;
                }
                setRank(list[i], rank);
            }
        }
    }
}
