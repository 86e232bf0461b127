/*
 * Serves self-built activities: reading one with its styles and products, creating, updating and
 * deleting one, plus a batch pass that copies background images into style rows. GetCustomActivity
 * and DeleteCustomActivity verify the request header and store the result in the shared client
 * field. Insert and update call VerifyCustomActivityParam first, then read the caller's CustomerId
 * from that same field. Style values are kept as key/value rows apart from the main record:
 * InsertCustomSpecialStyle writes them and GetCustomActivity folds them back onto the model. Each
 * write clears the Redis-cached special-main list for that customer and channel so the next read
 * reloads it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        /// <summary>
        /// 获取自建活动详情
        /// </summary>
        /// <param name="data">数据对象</param>
        /// <returns>活动详情</returns>
        public ResEntity<CustomActivityModel> GetCustomActivity(ReqQuCustomActivity data)
        {
            // Data stays unset on the early "活动不存在！" returns, which set only Msg.
            ResEntity<CustomActivityModel> res = new ResEntity<CustomActivityModel>();
            #region 请求头签名
            VerificationHelp verification = new VerificationHelp();
            // client is a field shared by the partial class, and the product search below reads
            // CustomerId from it, so this assignment must come first.
            client = verification.Verification();
            if (client.Code != Learun.Util.EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            #endregion
            try
            {
                // An empty id skips every lookup and falls through to the not-found message at the
                // end.
                if (data.SpecialMainId.IsNotEmpty())
                {
                    CustomActivityModel data2 = new StoreCustomSpecialMainBLL().GetCustomActivityModel(new
                    {
                        specialMainId = data.SpecialMainId
                    }.ToJson());
                    if (data2 == null)
                    {
                        res.Msg = "活动不存在！";
                        return res;
                    }
                    IEnumerable<CustomSpecialStyleEntity> customSpecialStyles = new StoreCustomSpecialStyleBLL().GetList(new
                    {
                        specialMainId = data2.SpecialMainId
                    }.ToJson());
                    // The cover picture is the default banner, and a stored ActivityBanner row
                    // replaces it in the loop below. Keys the switch does not list are ignored,
                    // and if a key appears twice the later row wins.
                    data2.ActivityBanner = data2.CoverPicture;
                    foreach (CustomSpecialStyleEntity item in customSpecialStyles)
                    {
                        switch (item.ParamKey)
                        {
                            case "ActivityColor":
                                //活动颜色
                                data2.ActivityColor = item.ParamValue;
                                break;
                            case "ActivityBackGroundImg":
                                //活动背景图
                                data2.ActivityBackGroundImg = item.ParamValue;
                                break;
                            case "ActivityBanner":
                                //活动Banner
                                data2.ActivityBanner = item.ParamValue;
                                break;
                            case "ProductDisplay":
                                //商品展示样式
                                data2.ProductDisplay = item.ParamValue;
                                break;
                        }
                    }
                    // For example, two product rows with DataId A and B give a search limited to
                    // ProductId [A, B]. With no rows, Products is left as the model returned it.
                    List<CustomSpecialProduct> list = new StoreCustomSpecialProductBLL().GetSpecialProductList(new { specialMainId = data2.SpecialMainId }.ToJson()).ToList();
                    //自建活动商品MainStoneMark=2
                    if (list?.Count > 0)
                    {
                        // Keyword comes from the request and the customer from the verified
                        // client. MainStoneMark 2 selects self-built activity products, unlike the
                        // value 1 that SwitchingActivity queries.
                        ProductSearch search = new ProductSearch()
                        {
                            SearchString = data.Keyword,
                            CustomerId = client.Data.CustomerId,
                            MainStoneMark = 2, // 自建活动
                            ProductId = list.Select(n => n.DataId).ToList()
                        };
                        data2.Products = GetCustomActivityProduct(search);
                    }
                    res.Data = data2;
                    res.Msg = "查询成功！";
                    return res;
                }
                res.Msg = "活动不存在！";
                return res;
            }
            catch (Exception ex)
            {
                res.Error(ex);
                return res;
            }
        }

        /// <summary>
        /// 新增自建活动信息
        /// </summary>
        /// <param name="data">数据对象</param>
        /// <returns>结果</returns>
        public ResValueEntity<bool> InsertCustomActivity(ReqCrCustomActivity data)
        {
            // The body runs only when the check's Data is exactly true. client.Data.CustomerId is
            // read afterwards, so the check must leave client holding the verified caller.
            var param = VerifyCustomActivityParam(data);
            try
            {
                if (param.Data is true)
                {
                    // The default colour is applied before saving, so both the main record and the
                    // ActivityColor style row receive it.
                    if (data.ActivityColor.IsEmpty())
                    {
                        //活动默认颜色
                        data.ActivityColor = "#f4f4f4";
                    }
                    data.CustomerId = client.Data.CustomerId;
                    // A null key makes SaveEntity create a record, and the returned id links the
                    // style rows to it.
                    string specialMainId = new StoreCustomSpecialMainBLL().SaveEntity(null, data);
                    InsertCustomSpecialStyle(data, specialMainId);
                    // The key combines customer and channel, so only that caller's cached list for
                    // this channel is dropped.
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{data.CustomerId}_{data.ChannelCode}");
                    param.Code = Learun.Util.EnumCode.成功;
                    param.Msg = "操作成功！";
                }
            }
            catch (Exception ex)
            {
                param.Error(ex);
            }
            return param;
        }

        /// <summary>
        /// 修改自建活动信息
        /// </summary>
        /// <param name="data">数据对象</param>
        /// <returns>结果</returns>
        public ResValueEntity<bool> UpdateCustomActivity(ReqUpCustomActivity data)
        {
            var param = VerifyCustomActivityParam(data);
            try
            {
                if (param.Data is true)
                {
                    if (data.ActivityColor.IsEmpty())
                    {
                        //活动默认颜色
                        data.ActivityColor = "#f4f4f4";
                    }
                    var specialMain = new StoreCustomSpecialMainBLL().GetEntity(data.SpecialMainId);
                    // The update is refused only when the record exists and belongs to another
                    // customer.
                    if (specialMain != null && specialMain.CustomerId != client.Data.CustomerId)
                    {
                        param.Data = false;
                        param.Msg = "活动不存在！";
                        return param;
                    }
                    // CustomerId is overwritten with the caller's id, so a saved record always
                    // ends up owned by the caller.
                    data.CustomerId = client.Data.CustomerId;
                    new StoreCustomSpecialMainBLL().SaveEntity(data.SpecialMainId, data);
                    // Style rows are rebuilt under the same id from the submitted values. Empty
                    // values produce no row.
                    InsertCustomSpecialStyle(data, data.SpecialMainId);
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{data.CustomerId}_{data.ChannelCode}");
                    param.Code = Learun.Util.EnumCode.成功;
                    param.Msg = "操作成功！";
                }
            }
            catch (Exception ex)
            {
                param.Error(ex);
            }
            return param;
        }

        /// <summary>
        /// 删除自建活动
        /// </summary>
        /// <param name="data">数据对象</param>
        /// <returns>结果</returns>
        public ResValueEntity<bool> DeleteCustomActivity(ReqDeleteCustomActivity data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            #region 请求头签名
            VerificationHelp verification = new VerificationHelp();
            client = verification.Verification();
            if (client.Code != Learun.Util.EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            #endregion
            try
            {
                // An empty id, a missing record and another customer's record all return the same
                // message, so callers cannot tell them apart.
                if (string.IsNullOrEmpty(data.SpecialMainId))
                {
                    res.Data = false;
                    res.Msg = "活动不存在！";
                    return res;
                }
                var specialMain = new StoreCustomSpecialMainBLL().GetEntity(data.SpecialMainId);
                if (specialMain == null || specialMain.CustomerId != client.Data.CustomerId)
                {
                    res.Data = false;
                    res.Msg = "活动不存在！";
                    return res;
                }
                new StoreCustomSpecialMainBLL().DeleteEntity(data.SpecialMainId);
                res.Data = true;
                res.Msg = "删除成功！";
                // The cache is cleared only after a successful delete. An exception from
                // DeleteEntity skips this step.
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{client.Data.CustomerId}_{data.ChannelCode}");
            }
            catch (Exception ex)
            {
                res.Error(ex);
            }
            return res;
        }

        /// <summary>
        /// This method has no header check. It loads mains with style 4 and mainStoneMark 1 and
        /// copies the first BackgroundImage from each StyleExtendJson into a style row.
        /// </summary>
        public ResValueEntity<bool> SwitchingActivity()
        {
            var res = new ResValueEntity<bool>();
            StoreCustomSpecialMainBLL bLL = new StoreCustomSpecialMainBLL();
            List<CustomSpecialMainEntity> list = bLL.GetList(new
            {
                style = 4,
                mainStoneMark = 1,
            }.ToJson()).ToList();
            foreach (CustomSpecialMainEntity item in list)
            {
                if (item.StyleExtendJson.IsNotEmpty())
                {
                    // A JSON array that deserializes to no items gives a null background image, so
                    // no style row is built for that main.
                    var style = item.StyleExtendJson.ToObject<List<StyleExtendModel>>();
                    // Only ActivityBackGroundImg is filled, so at most that key is written.
                    // res.Data is overwritten on each pass, so it holds the last main's result, or
                    // false when nothing was processed.
                    res.Data = InsertCustomSpecialStyle(new ReqCrCustomActivity() { ActivityBackGroundImg = style.FirstOrDefault()?.BackgroundImage }, item.SpecialMainId);
                }
            }
            return res;
        }

        /// <summary>
        /// 新增自建活动样式
        /// </summary>
        /// <param name="data">数据对象</param>
        /// <returns>结果</returns>
        private bool InsertCustomSpecialStyle(ReqCrCustomActivity data, string specialMainId)
        {
            StoreCustomSpecialStyleBLL detailBll = new StoreCustomSpecialStyleBLL();
            List<CustomSpecialStyleEntity> customSpecialStyles = new List<CustomSpecialStyleEntity>();
            //活动通用样式
            List<ResCommonStyleParam> commonStyleParams = new StoreStyleParamSettingBLL().GetStyleParam(new
            {
                specialMainId = specialMainId
            }.ToJson()).ToList();
            foreach (ResCommonStyleParam item in commonStyleParams)
            {
                CustomSpecialStyleEntity customSpecialStyle = new CustomSpecialStyleEntity()
                {
                    SpecialMainId = specialMainId,
                    ParamId = item.ParamId,
                    ParamKey = item.ParamKey
                };
                // continue inside this switch moves on to the next parameter, so unknown keys and
                // empty values add nothing. For example, ActivityColor "#f4f4f4" with every other
                // value empty yields a single ActivityColor row.
                switch (item.ParamKey)
                {
                    case "ActivityColor":
                        //活动颜色
                        if (data.ActivityColor.IsEmpty())
                        {
                            continue;
                        }
                        customSpecialStyle.ParamValue = data.ActivityColor;
                        break;
                    case "ActivityBackGroundImg":
                        //活动背景图
                        if (data.ActivityBackGroundImg.IsEmpty())
                        {
                            continue;
                        }
                        customSpecialStyle.ParamValue = data.ActivityBackGroundImg;
                        break;
                    case "ActivityBanner":
                        //活动Banner
                        if (data.ActivityBanner.IsEmpty())
                        {
                            continue;
                        }
                        customSpecialStyle.ParamValue = data.ActivityBanner;
                        break;
                    case "ProductDisplay":
                        //商品展示样式
                        if (data.ProductDisplay.IsEmpty())
                        {
                            continue;
                        }
                        customSpecialStyle.ParamValue = data.ProductDisplay;
                        break;
                    default:
                        continue;
                }
                customSpecialStyles.Add(customSpecialStyle);
            }
            // The keys actually built are passed alongside the rows, and InsertEntity's result
            // becomes this method's return value.
            return detailBll.InsertEntity(customSpecialStyles, specialMainId, customSpecialStyles.Select(n => n.ParamKey).ToList());
        }
    }
}
