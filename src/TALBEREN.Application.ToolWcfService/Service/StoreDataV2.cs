/*
 * Serves a customer's V2 store price systems over WCF: it lists them, lists one system's product
 * categories, and creates, renames and deletes custom systems. Each operation first verifies the
 * caller with Verification2, stores the result in the shared client field, and returns that error
 * at once if verification fails. Otherwise it times the work, delegates reads and writes to
 * PriceMechanismCenter, and catches exceptions into the result. The cache and data client are
 * static and shared by every instance; the price center is created per instance.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using zbs_Client_References.ICyteVexDataApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class StoreDataV2 : IStoreDataV2
    {

        /// <summary>
        /// Created once by the first constructor call and then reused by every later instance.
        /// </summary>
        public static IStackCache redisCache;

        /// <summary>
        /// Shared data client, rebuilt by the constructor whenever it is missing or its channel has
        /// faulted.
        /// </summary>
        public static IDataApi dataService;


        /// <summary>
        /// Overwritten by each operation's verification; later steps read CustomerId from its Data.
        /// </summary>
        RequestHead<ClientEntity> client;

        PriceMechanismCenter priceMechanismCenter;

        public void DoWork()
        {
        }

        /// <summary>
        /// A faulted WCF channel cannot be reused, so a new DataApiClient replaces it; a missing or
        /// healthy client is left as is.
        /// </summary>
        public StoreDataV2()
        {
            if (redisCache == null)
            {
                redisCache = CacheFactory.StackCaChe();
            }
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new DataApiClient();
            }
            priceMechanismCenter = new PriceMechanismCenter();
        }


        /// <summary>
        /// 获取商城V2价格体系
        /// </summary>
        /// <returns></returns>
        public async Task<ResListEntity<AddPriceSaveRes>> GetAddPriceSave()
        {
            var result = new ResListEntity<AddPriceSaveRes>();
            // Verification runs before the timer starts, so a rejected call returns without
            // Costtime.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }

            //记录开始时间  
            var watch = CommonHelper.TimerStart();

            try
            {
                result.Data = new AddPriceSaveRes();
                result.Data.AddPriceSaveId = "";
                result.Data.AddPriceSave = new List<AddPriceSaveOutput>();
                // The customer role flag for channel Four9ToThree9Mark is converted to bool and
                // passed on to the completeness check.
                var four9ToThree9Mark = (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                })).Data.ToBool();
                var models = await priceMechanismCenter.GetAddPriceSave(client.Data.CustomerId);
                foreach (var item in models)
                {
                    // System-marked entries (SystemMark 1) count as complete without asking the
                    // price center; only custom entries are checked.
                    if (item.SystemMark == 1)
                    {
                        item.IsCompleteSetup = true;
                        continue;
                    }
                    item.IsCompleteSetup = priceMechanismCenter.IsCompleteSetup(item.AddPriceSaveId,four9ToThree9Mark);
                }
                // System entries sort by SortCode ascending; custom entries sort newest CreateDate
                // first, so the two groups always appear in this order.
                var one = new AddPriceSaveOutput()
                {
                    Title = "系统推荐价格体系",
                    AddPriceSaveList = models.Where(n => n.SystemMark == 1).OrderBy(n => n.SortCode).ToList(),
                };
                var two = new AddPriceSaveOutput()
                {
                    Title = "自定义价格体系",
                    AddPriceSaveList = models.Where(n => n.SystemMark != 1).OrderByDescending(n => n.CreateDate).ToList(),
                };
                result.Data.AddPriceSave.Add(one);
                result.Data.AddPriceSave.Add(two);
                // Reports which system the customer currently uses, taken from the saved mode's
                // ShopGoldPriceV2SetId.
                result.Data.AddPriceSaveId = priceMechanismCenter.GetMode(client.Data.CustomerId,false).ShopGoldPriceV2SetId;
                result.Msg = "操作成功";
            }
            catch (Exception ex)
            {
                // Any failure, including in the role lookup or the mode read, becomes an error
                // result; Data may still hold the partly built lists.
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }

            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }

        /// <summary>
        /// Lists the price items of one price system, grouped by category, so the client can edit
        /// retail pricing per category.
        /// </summary>
        public ResListEntity<List<ProductCategorysOutput>> GetProductCategorys(ProductCategorysInput input)
        {
            var result = new ResListEntity<List<ProductCategorysOutput>>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // An empty AddPriceSaveId returns a format error from inside the try, so Costtime
                // stays unset on this path.
                if (input.AddPriceSaveId.IsEmpty())
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Msg = "请求数据不能为空！";
                    return result;
                }
                result.Data = new List<ProductCategorysOutput>();
                var cacheKey = "ToolWcfService_StoreDataV2_GetProductCategorys_:" + client.Data.CustomerId + "_" + input.AddPriceSaveId;
                var data = redisCache.GetCache<List<ProductCategorysOutput>>(cacheKey);

                var four9ToThree9Mark = (new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                })).Data.ToBool();
                // The role flag goes into the query and also controls the filter below.
                var models = priceMechanismCenter.GetProductCategorys(input.AddPriceSaveId, four9ToThree9Mark);
                // When the flag is true, items whose PriceAddId equals this fixed id are removed;
                // when false, the list passes through unchanged.
                models = models.WhereIF(four9ToThree9Mark,n=>n.PriceAddId != "ab71decb-957c-472f-a16a-99bc3a07b641").ToList();
                result.Data = models == null ? null : models.GroupBy(n => n.CategoryId).Select(n =>
                {
                    // Category keys 0, 1, 3 and 4 get named headings; any other key, such as 2,
                    // gets an empty name.
                    var pro = new ProductCategorysOutput()
                    {
                        CategoryId = n.Key,
                        CategoryName = n.Key == 0 ? "素金零售价格设置" : n.Key == 1 ? "钻石零售价格设置" : n.Key == 3 ? "综合零售价格设置" : n.Key == 4 ? "配套零售价格设置" : "",

                    };
                    // Only category 0 is split: its items named 摆件 or 礼品 go to FixedList and the
                    // rest to BuyCategoryList. For example, items 戒指 and 摆件 in group 0 put 戒指 in
                    // BuyCategoryList and 摆件 in FixedList; other groups keep every item and have a
                    // null FixedList.
                    pro.BuyCategoryList = n.Key == 0 ? n.Where(m => m.BuyCategoryName != "摆件").Where(m => m.BuyCategoryName != "礼品").OrderBy(m => m.SortCode).ToList() : n.OrderBy(m => m.SortCode).ToList();
                    pro.FixedList = n.Key == 0 ? n.Where(m => m.BuyCategoryName == "摆件" || m.BuyCategoryName == "礼品").OrderBy(m => m.SortCode).ToList() : null;
                    return pro;
                }).OrderBy(n => n.CategoryId).ToList();
            }
            catch (Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }

            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }

        /// <summary>
        /// Creates a custom price system for the caller and returns what the price center gives
        /// back, in Data.
        /// </summary>
        public ResValueEntity<string> GenerateAddPrice(GenerateAddPriceInput input)
        {
            var result = new ResValueEntity<string>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // The async lookup is waited on synchronously because this operation is not async.
                var list = priceMechanismCenter.GetAddPriceSave(client.Data.CustomerId).GetAwaiter().GetResult();
                // Only entries whose CustomerId matches the caller count, so with three such
                // entries a fourth is refused, while entries with other owners do not count.
                if (list.Where(n => n.CustomerId == client.Data.CustomerId).Count() >= 3)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = null;
                    result.Msg = "自定义价格体系最多为三个！";
                    return result;
                }
                if (input.SaveName.IsEmpty())
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = null;
                    result.Msg = "名称不能为空！";
                    return result;
                }
                // The name must differ from every entry in the returned list, not only the
                // caller's own.
                if (list.Any(n => n.SaveName == input.SaveName))
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = null;
                    result.Msg = "名称重复！";
                    return result;
                }
                // Names up to 50 characters are accepted here.
                if (input.SaveName.Length > 50)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = null;
                    result.Msg = "名称过长！";
                    return result;
                }
                result.Data = priceMechanismCenter.GenerateAddPrice(input,client.Data.CustomerId);
                result.Msg = "操作成功";
            }
            catch (Exception ex)
            {
                // Clears Data so a failed create never returns an id.
                result.Data = null;
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }

            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }

        /// <summary>
        /// Renames a custom price system after checking the name and that the target is not
        /// system-marked.
        /// </summary>
        public ResValueEntity<bool> UpdateSaveName(UpdateSaveNameInput input)
        {
            var result = new ResValueEntity<bool>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                if (input.SaveName.IsEmpty())
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "名称不能为空！";
                    return result;
                }
                var list = priceMechanismCenter.GetAddPriceSave(client.Data.CustomerId).GetAwaiter().GetResult();
                if (list.Any(n => n.SaveName == input.SaveName))
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "名称重复！";
                    return result;
                }
                // Renames allow at most 20 characters, stricter than the 50 allowed on creation.
                if (input.SaveName.Length > 20)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "名称过长！";
                    return result;
                }
                // An id not in the list gives null, which is not 1, so the rename still goes on to
                // the price center.
                if (list.Where(n => n.AddPriceSaveId == input.AddPriceSaveId).FirstOrDefault()?.SystemMark == 1)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "系统模式，禁止修改！";
                    return result;
                }
                // Data carries the price center's own success flag; no further check is made here.
                result.Data = priceMechanismCenter.UpdateSaveName(input);
                
            }
            catch (Exception ex)
            {
                result.Data = false;
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Msg = "操作成功";
            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;

        }

        /// <summary>
        /// Deletes a custom price system unless it is system-marked or is the customer's active
        /// one.
        /// </summary>
        public ResValueEntity<bool> DeleteAddPriceSave(DeleteAddPriceSaveInput input)
        {
            var result = new ResValueEntity<bool>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var list = priceMechanismCenter.GetAddPriceSave(client.Data.CustomerId).GetAwaiter().GetResult();
                // Both checks use null propagation: an unknown id or a missing mode leaves the
                // comparison false, so deletion proceeds.
                if (list.Where(n => n.AddPriceSaveId == input.AddPriceSaveId).FirstOrDefault()?.SystemMark == 1)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "系统模式，禁止删除！";
                    return result;
                }else if(priceMechanismCenter.GetMode(client.Data.CustomerId, false)?.ShopGoldPriceV2SetId == input.AddPriceSaveId)
                {
                    result.Code = EnumCode.请求格式错误;
                    result.Data = false;
                    result.Msg = "当前模式正在使用，禁止删除！";
                    return result;
                }
                // Data becomes true only after this call returns; an exception resets it to false
                // in the catch.
                priceMechanismCenter.DeleteAddPriceSave(input.AddPriceSaveId);
                result.Data = true;
            }
            catch (Exception ex)
            {
                result.Data = false;
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            result.Msg = "操作成功";
            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }
    }
}
