/*
 * Manages flash-sale product configuration for an activity and lists a customer's limit events
 * that have not yet ended. Each method first verifies the caller through VerificationHelp, stores
 * the result in the client field, and returns that error if verification fails. Add, edit and
 * delete check the activity record, then pass lists of LimitProductsEntity to
 * storeLimitProductsIBLL. Add and edit read product details from ZJDataInfoV2.ProductList, one
 * page of at most 100 rows. IsExistLimitEvent serves a per-customer Redis entry and rebuilds and
 * rewrites it when the entry is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using Pagination = TALBEREN.Application.ToolEntity.Common.Pagination;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Learun.Cache.Base;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 实现服务接口
    /// 活动服务
    /// </summary>
    public partial class ActivityService : IActivityService
    {
        #region 限时抢购

        /// <summary>
        /// Adds only the products not yet configured on the activity named by the first item's
        /// SpecialMainId, and returns the new rows joined with product details. Items whose DataId
        /// is already stored are skipped rather than rejected. For example, if A and B are stored
        /// and A and C are sent, only C is inserted and returned.
        /// </summary>
        public ResEntity<List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ProductConfigInfo>> AddProductConfig(List<WisdomStoreWcfService.ReqAddProductConfig> data)
        {
            // Data starts as an empty list so the final loop can append matched products to it.
            var send = new ResEntity<List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ProductConfigInfo>>().Create(); send.Data = new List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ProductConfigInfo>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                send.Error(client);
                return send;
            }
            List<LimitProductsEntity> itemData = new List<LimitProductsEntity>();
            // The activity is looked up from the first item only, and every item is treated as
            // belonging to that activity.
            var activityEntity = new StoreSpecialMainBLL().GetEntity(data.FirstOrDefault()?.SpecialMainId);
            if (activityEntity == null)
            {
                send.Code = EnumCode.失败;
                send.Msg = "活动不存在！";
                return send;
            }
            // EnabledMark 1 marks an online activity, and its configuration cannot be extended.
            if (activityEntity.EnabledMark == 1)
            {
                send.Code = EnumCode.失败;
                send.Msg = "上线的活动不允许新增配置！";
                return send;
            }
            if (data.Count <= 0)
            {
                send.Code = EnumCode.失败;
                send.Msg = "请选择产品！";
                return send;
            }
            // This caps a single request at 100 items. Products already stored are counted in the
            // combined check further down.
            if (data.Count > 100)
            {
                send.Code = EnumCode.失败;
                send.Msg = "产品最多添加100个！";
                return send;
            }
            //查询当前的限时抢购产品
            var bllData = storeLimitProductsIBLL.GetList(new
            {
                SpecialMainId = data.FirstOrDefault().SpecialMainId
            }.ToJson()).ToList();
            //如果已添加过的产品直接跳过，只添加新的
            foreach (var item in data)
            {
                // Only new products are validated and collected. Items skipped as already stored
                // never reach the price check.
                if (!bllData.Any(n => n.DataId == item.DataId))
                {
                    // A null PriceValue passes. Only values of zero or below are rejected, and
                    // because this returns before any insert, nothing is stored on failure.
                    if (item.PriceValue.HasValue && item.PriceValue <= 0)
                    {
                        send.Code = EnumCode.失败;
                        send.Msg = "优惠值必须大于0！";
                        return send;
                    }
                    LimitProductsEntity dataAdd = new LimitProductsEntity
                    {
                        DataCategory = item.DataCategory,
                        DataId = item.DataId,
                        PriceValue = item.PriceValue,
                        SpecialMainId = item.SpecialMainId
                    };

                    itemData.Add(dataAdd);
                }
            }
            //查询
            WisdomStoreWcfService.ProductSearch productSearch = new WisdomStoreWcfService.ProductSearch
            {
                CustomerId = client.Data.CustomerId,
                MainStoneMark = 2,
                ProductId = bllData.Select(n => n.DataId).ToList()
            };
            //请求时只能请求100个产品
            var res = new ZJDataInfoV2(client).ProductList(new WisdomStoreWcfService.ReqProductList
            {
                Pagination = new Pagination
                {
                    Page = 1,
                    Rows = 100
                },
                ProductSearch = productSearch
            });
            // Holds details of the products already stored on the activity, queried by customer
            // with MainStoneMark 2. If the call fails, the list stays empty.
            var bllProductList = new List<WisdomStoreWcfService.ResProductList>();
            if (res.Code == EnumCode.成功)
            {
                bllProductList = res.Data;
            }
            //判断是不是超过100 
            if (bllData.Count > 0 && data.Count + bllProductList.Count > 100)
            {
                // The combined limit counts every submitted item, including ones that will be
                // skipped, plus the existing products fetched. For example, 60 stored and 50 sent
                // gives 110, which is rejected. The check only runs when the activity already has
                // rows.
                send.Code = EnumCode.失败;
                send.Msg = "产品最多添加100个！";
                return send;
            }
            //条件满足本地添加
            if (itemData.Count > 0)
            {
                //查询
                productSearch = new WisdomStoreWcfService.ProductSearch
                {
                    CustomerId = client.Data.CustomerId,
                    MainStoneMark = 2,
                    ProductId = itemData.Select(n => n.DataId).ToList()
                };
                //请求时只能请求100个产品
                var res1 = new ZJDataInfoV2(client).ProductList(new WisdomStoreWcfService.ReqProductList
                {
                    Pagination = new Pagination
                    {
                        Page = 1,
                        Rows = 100
                    },
                    ProductSearch = productSearch
                });
                // The list is replaced by details of the new products only, so the output loop
                // matches new items. If this call fails, the earlier list is kept and holds none
                // of the new DataIds.
                if (res1.Code == EnumCode.成功)
                {
                    bllProductList = res1.Data;
                }
                storeLimitProductsIBLL.InsertEntityList(itemData);
            }
            foreach (var item in itemData)
            {
                // Items with no matching product detail are left out of the response even though
                // they were inserted. OriginalPrice and SellPrice both come from SellPrice, and
                // CostPrice comes from MaxCostPrice.
                var bllProduct = bllProductList.Where(n => n.ProductId == item.DataId).FirstOrDefault();
                if (bllProduct != null)
                {
                    send.Data.Add(new WisdomStoreWcfService.ProductConfigInfo
                    {
                        LimitProductId = item.LimitProductId,
                        DataId = item.DataId,
                        DataCategory = item.DataCategory,
                        SpecialMainId = item.SpecialMainId,
                        PriceValue = item.PriceValue,
                        ProductId = bllProduct.ProductId,
                        CoverPicture = bllProduct.CoverPicture,
                        MaxGoldWeight = bllProduct.MaxGoldWeight,
                        MinGoldWeight = bllProduct.MinGoldWeight,
                        SellPrice = bllProduct.SellPrice,
                        Title = bllProduct.Title,
                        StockQuantity = bllProduct.StockQuantity,
                        CostPrice = bllProduct.MaxCostPrice,
                        Tags = bllProduct.Tags,
                        DiscountType = activityEntity.DiscountType,
                        //原价是销售价
                        OriginalPrice = bllProduct.SellPrice,
                        MainStoneMark = bllProduct.MainStoneMark,
                        GoodsNo = bllProduct.GoodsNo
                    });
                }
            }
            // The success message is set even when every item was skipped and nothing was
            // inserted.
            send.Msg = "添加成功！";
            return send;
        }

        /// <summary>
        /// Validates each submitted row against product data and the activity's DiscountType, then
        /// raises PriceValue where needed so the resulting price stays at or above MaxCostPrice.
        /// All rows are saved in one EditEntityList call. Any failed check returns before saving.
        /// Exceptions are returned as a failure carrying the exception message, for example when a
        /// DataId has no product so product is null.
        /// </summary>
        ResEntity EditProductConfig(string SpecialMainId, List<WisdomStoreWcfService.ReqEditProductConfig> data)
        {
            ResEntity send = new ResEntity().Create();
            try
            {
                client = new VerificationHelp().Verification();
                if (client.Code != EnumCode.成功)
                {
                    send.Error(client);
                    return send;
                }
                List<LimitProductsEntity> itemData = new List<LimitProductsEntity>();
                //查询
                WisdomStoreWcfService.ProductSearch productSearch = new WisdomStoreWcfService.ProductSearch
                {
                    CustomerId = client.Data.CustomerId,
                    MainStoneMark = 2,
                    ProductId = data.Select(n => n.DataId).ToList()
                };
                // The activity comes from the SpecialMainId parameter, while the save below uses
                // the first item's SpecialMainId.
                var activityEntity = new StoreSpecialMainBLL().GetEntity(SpecialMainId);
                if (activityEntity == null)
                {
                    send.Code = EnumCode.失败;
                    send.Msg = "活动不存在！";
                    return send;
                }
                //请求时只能请求100个产品
                var res = new ZJDataInfoV2(client).ProductList(new WisdomStoreWcfService.ReqProductList
                {
                    Pagination = new Pagination
                    {
                        Page = 1,
                        Rows = 100
                    },
                    ProductSearch = productSearch
                });
                // Only the first 100 matching products are fetched. A row whose product is not in
                // this page gets a null product.
                var productList = new List<WisdomStoreWcfService.ResProductList>();
                if (res.Code == EnumCode.成功)
                {
                    productList = res.Data;
                }
                foreach (var item in data)
                {
                    // One row with an empty DataId rejects the whole batch.
                    if (string.IsNullOrEmpty(item.DataId))
                    {
                        send.Code = EnumCode.失败;
                        send.Msg = "请选择产品！";
                        return send;
                    }

                    if (item.PriceValue.HasValue && item.PriceValue <= 0)
                    {
                        send.Code = EnumCode.失败;
                        send.Msg = "优惠值必须大于0！";
                        return send;
                    }
                    var product = productList.Where(n => n.ProductId == item.DataId).FirstOrDefault();
                    if (item.MarketPrice.HasValue && item.MarketPrice <= 0)
                    {
                        send.Code = EnumCode.失败;
                        send.Msg = "市场价必须大于0！";
                        return send;
                    }
                    //判断抢购价不能小于成本价
                    if (activityEntity.DiscountType == 1 && item.PriceValue < product.MaxCostPrice)
                    {
                        // With DiscountType 1, PriceValue is the sale price itself. A null
                        // PriceValue or MarketPrice makes these lifted comparisons false, so that
                        // row passes the check.
                        send.Code = EnumCode.失败;
                        send.Msg = "抢购价不能小于成本价！";
                        return send;
                    }
                    //判断抢购价不能大于市场价
                    if (activityEntity.DiscountType == 1 && item.PriceValue > item.MarketPrice)
                    {
                        send.Code = EnumCode.失败;
                        send.Msg = "抢购价不能大于市场价！";
                        return send;
                    }
                    // PriceValue is read per DiscountType: in case 1 it is the final price, in
                    // case 2 an amount off SellPrice, and in case 3 a percentage of SellPrice.
                    switch (activityEntity.DiscountType)
                    {
                        case 1:
                            {
                                //设置为金额优惠的值不能低于成本价
                                if (item.PriceValue < product.MaxCostPrice)
                                {
                                    item.PriceValue = product.MaxCostPrice.ToInt();
                                }
                                break;
                            }
                        case 2:
                            {
                                // Example: SellPrice 500, MaxCostPrice 380 and PriceValue 150 give
                                // 500 - 150 = 350, which is below 380, so PriceValue becomes 120.
                                if (product.SellPrice - item.PriceValue < product.MaxCostPrice)
                                {
                                    item.PriceValue = (product.SellPrice - product.MaxCostPrice).ToInt();
                                }
                                break;
                            }
                        case 3:
                            {
                                // Example: SellPrice 500, MaxCostPrice 380 and PriceValue 70 give
                                // 350, which is below 380, so PriceValue becomes 380 / 500 * 100 =
                                // 76.
                                if (product.SellPrice * (item.PriceValue / 100d) < product.MaxCostPrice)
                                {
                                    item.PriceValue = (product.MaxCostPrice / product.SellPrice * 100.00d).ToInt();
                                }
                                break;
                            }
                    }
                    // MarketPrice is stored here on edit, whereas the add path does not set it.
                    LimitProductsEntity dataAdd = new LimitProductsEntity
                    {
                        LimitProductId = item.LimitProductId,
                        DataCategory = item.DataCategory,
                        DataId = item.DataId,
                        PriceValue = item.PriceValue,
                        SpecialMainId = item.SpecialMainId,
                        MarketPrice=item.MarketPrice
                    };

                    itemData.Add(dataAdd);
                }
                // Rows are saved under the first submitted item's SpecialMainId.
                storeLimitProductsIBLL.EditEntityList(itemData, data.Select(n => n.SpecialMainId).FirstOrDefault());
                send.Msg = "编辑成功！";
                return send;
            }
            catch (Exception e)
            {
                // Any exception from the checks, the product query or the save becomes a failure
                // carrying the exception message.
                send.Code = EnumCode.失败;
                send.Msg = e.Message;
                return send;
            }
        }

        /// <summary>
        /// Looks up the activity through ActivityInfo.GetSpecialMainModelInfo and refuses online
        /// activities, then deletes the rows listed in data.productList. There is no try/catch
        /// here, so exceptions propagate to the caller.
        /// </summary>
        public ResEntity DeleteProductConfig(WisdomStoreWcfService.ReqDeleteProductConfig data)
        {
            var send = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                send.Error(client);
                return send;
            }
            var res = new ActivityInfo(client).GetSpecialMainModelInfo(data.SpecialMainId);
            if (res == null)
            {
                send.Code = EnumCode.失败;
                send.Msg = "活动不存在！";
                return send;
            }
            if (res.EnabledMark == 1)
            {
                send.Code = EnumCode.失败;
                send.Msg = "上线的活动不允许删除配置！";
                return send;
            }
            storeLimitProductsIBLL.DeleteEntityList(data.productList);
            send.Msg = "删除成功！";
            return send;
        }

        /// <summary>
        /// 活动是否开启
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<WisdomStoreWcfService.ResSpecialMainModelInfo>> IsExistLimitEvent()
        {
            DateTime nowDate;
            var send = new ResEntity<List<WisdomStoreWcfService.ResSpecialMainModelInfo>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                send.Error(client);
                return send;
            }
            // The key is per CustomerEnCode. A cached list is returned as it is, with the statuses
            // computed when it was written, until it expires. RecordCount is only set on the
            // rebuild path.
            var key = "ToolWcfService_ActivityService_IsExistLimitEvent_" + client.Data.CustomerEnCode;
            var list = redisCache.GetCache<List<WisdomStoreWcfService.ResSpecialMainModelInfo>>(key);
            // A cached empty list is not null, so it is also served from the cache.
            if (list != null)
            {
                send.Data = list;
                return send;
            }
            var specialModelList = new List<WisdomStoreWcfService.ResSpecialMainModelInfo>();
            // Filters by the verified customer and the fixed values ActivityType 2 and Mark 1.
            var res = new StoreSpecialMainBLL().GetList(new
            {
                CustomerId = client.Data.CustomerId,
                ActivityType = 2,
                Mark=1
            }.ToJson()).ToList();
            // nowDate is captured once for the EndDate filter, while the status checks below read
            // DateTime.Now again each time.
            nowDate = DateTime.Now;

            // Only activities with EndDate after nowDate are kept, so status 4 is reached only if
            // EndDate passes between the filter and the check.
            foreach (var item in res.ToList().Where(n => n.EndDate > nowDate))
            {
                WisdomStoreWcfService.ResSpecialMainModelInfo specialMainModel = new WisdomStoreWcfService.ResSpecialMainModelInfo();
                CommonMethod.Mapper<WisdomStoreWcfService.ResSpecialMainModelInfo, SpecialMainEntity>(item, ref specialMainModel);
                // Status rules: enabled and within the window gives 2, enabled and not yet started
                // gives 3, and enabled and ended gives 4. Not enabled and not yet started gives 1,
                // and any other not-enabled case gives 5. If no enabled branch matches, the mapped
                // status is kept.
                if (specialMainModel.EnabledMark == 1)
                {
                    if (DateTime.Now >= item.StartDate && DateTime.Now <= item.EndDate)
                    {
                        //进行中
                        specialMainModel.ActivityStatus = 2;
                    }
                    else if (DateTime.Now < item.StartDate && DateTime.Now < item.EndDate)
                    {
                        //未开始
                        specialMainModel.ActivityStatus = 3;
                    }
                    else if (DateTime.Now > item.StartDate && DateTime.Now > item.EndDate)
                    {
                        //已结束
                        specialMainModel.ActivityStatus = 4;
                    }
                }
                else if (DateTime.Now < item.StartDate && DateTime.Now < item.EndDate)
                {
                    specialMainModel.ActivityStatus = 1;
                }
                else
                {
                    // 未发布
                    specialMainModel.ActivityStatus = 5;
                }
                // The style list is fetched again for each activity and matched by
                // SpecialStyleMainId. With no match, bllModel is null and the next line throws.
                var bllModel = new ZJCommonInfo(client).GetResSpecialStyleMains().Where(n => n.SpecialStyleMainId == item.SpecialStyleMainId).FirstOrDefault();
                specialMainModel.BackgroundColor = bllModel.BackgroundColor;
                // Title is overwritten with SubTitle.
                specialMainModel.Title = specialMainModel.SubTitle;
                specialModelList.Add(specialMainModel);
            }
            send.Data = specialModelList;
            // The cache lifetime in minutes comes from the DataExpireTime config value, and the
            // cache is written only on the rebuild path.
            redisCache.WriteCache(specialModelList, key, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
            send.RecordCount = specialModelList.Count;
            return send;
        }
        #endregion
    }
}
