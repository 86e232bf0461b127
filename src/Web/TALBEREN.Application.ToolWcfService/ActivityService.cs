/*
 * Serves raffle activities over WCF: a paged list, a detail view, and add-or-update. Every public
 * call first verifies the request through VerificationHelp and stores the result in the shared
 * client field, which each call overwrites. If the verification code is not 0, the method returns
 * that error at once. After verification, work goes to the StoreActivity business classes or to
 * ActivityInfo built from the same client. Exceptions are turned into a generic message, and
 * Costtime is filled from a stopwatch started after verification.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 微商城相关
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class ActivityService : IActivityService
    {
        /// <summary>
        /// 请求头
        /// </summary>
        private RequestHead<ClientEntity> client;

        public void DoWork()
        {
        }

        /// <summary>
        /// 限购商品
        /// </summary>
        private StoreLimitProductsIBLL storeLimitProductsIBLL = new StoreLimitProductsBLL();

       
        /// <summary>
        /// 获取抽奖活动-分页应用
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResRaffleActivityModel>> GetRaffleActivityModelList(ReqRaffleActivityModel data)
        {
            ResEntity<List<ResRaffleActivityModel>> res = new ResEntity<List<ResRaffleActivityModel>>();
            // A rejected request returns before the stopwatch starts, so Costtime stays unset on
            // that path.
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {
              
                var userEntity = TjCommon.GetUser(client);
                // The query always uses the customer of the verified user, whatever CustomerId the
                // request carried.
                data.CustomerId = userEntity.CustomerId;
               
                // If ComparePage yields null, the query runs without paging. Otherwise the sort
                // column defaults to CreateDate when none was given.
                Pagination pageModel = ConvertObject.ComparePage(data.Pagination);
                if (pageModel != null)
                {
                    if (pageModel.sidx.IsEmpty()) pageModel.sidx = "CreateDate";
                }
                var list = new Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.StoreRaffleActivityBLL().GetEntitiesByQuery(data.ToJson(), pageModel).ToList();
                // An empty result leaves Data unset. RecordCount comes from the pagination's total
                // records when paging was used, otherwise from the returned list's length.
                if (list.IsNotEmptyList())
                {
                    res.Data = list;
                    res.RecordCount = pageModel != null ? pageModel.records : res.Data.Count;

                }
            }
            catch (Exception e)
            {
                // Frame 0 of a new StackTrace is this method, so the logged text starts with its
                // name, followed by the request as JSON and the exception message.
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + e.Message), "");
                res.Msg = "数据异常，请重新获取！";
            }

            res.Costtime = sw.TimerEnd();
            return res;
        }

        /// <summary>
        ///   活动详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResRaffleActivityFatModel> GetRaffleActivityFatModel(ReqRaffleActivityModel data)
        {
            ResEntity<ResRaffleActivityFatModel> res = new ResEntity<ResRaffleActivityFatModel>();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            // All detail lookup is delegated to ActivityInfo. The response it builds replaces the
            // local one entirely.
            res = new ActivityInfo(client).GetRaffleActivityFatModel(data, null);
            return res;
        }


        /// <summary>
        /// 新增-修改活动抽奖
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> AddRaffleActivityModel(ReqRaffleActivityMainModel data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>();
            client = new VerificationHelp().Verification();
            if (client.Code != 0)
            {
                res.Error(client);
                return res;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {                
              
                // Required-field checks run before mapping. On these early returns Costtime is not
                // set.
                if (data.IsEmpty() || data.RaffleActivityModel.IsEmpty())
                {
                    res.Msg = "请求对象不能为空！";
                    res.Code = EnumCode.ParameterError;

                    return res;
                }

                if (data.RaffleActivityModel.StartDate.IsEmpty() || data.RaffleActivityModel.EndDate.IsEmpty())
                {
                    res.Msg = "活动时间不能为空！";
                    res.Code = EnumCode.ParameterError;

                    return res;
                }

                if (data.RaffleActivityModel.RedemptionEndDate.IsEmpty())
                {
                    res.Msg = "兑奖结束时间不能为空！";
                    res.Code = EnumCode.ParameterError;

                    return res;
                }
                var entity=new Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.RaffleActivityEntity();
                // Mapper copies the request model's values into the entity passed by ref. From
                // here on, the checks read the entity.
                data.RaffleActivityModel. Mapper<Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.RaffleActivityEntity,ResRaffleActivityModel>(ref entity);               
                var userEntity = TjCommon.GetUser(client);
                entity.CustomerId = userEntity.CustomerId;

                // The start must be strictly before the end, so equal start and end dates are
                // rejected.
                if(entity.StartDate>=entity.EndDate)
                {
                    res.Msg = "请输入有效的活动期限!"; 
                    res.Code = EnumCode.ParameterError;
                    res.Costtime = sw.TimerEnd();
                    return res;
                }
                // The end is compared against the server's local current time.
                if (entity.EndDate<DateTime.Now)
                {
                    res.Msg = "活动结束时间不能小于当前时间!"; 
                    res.Code = EnumCode.ParameterError;
                    res.Costtime = sw.TimerEnd();
                    return res;
                }
                if (entity.Title.IsEmpty())
                {
                    res.Msg = "活动主题不能为空！";
                    res.Costtime = sw.TimerEnd();
                    res.Code = EnumCode.ParameterError;
                    return res;
                }
                // Redemption may end exactly when the activity ends, but not earlier.
                if (entity.RedemptionEndDate < entity.EndDate)
                {
                    res.Msg = "兑奖结束时间不能小于活动活动时间！";
                    res.Code = EnumCode.ParameterError;
                    res.Costtime = sw.TimerEnd();
                    return res;
                }
                // The length is counted in bytes of the system default encoding. With a code page
                // that uses two bytes per Chinese character, 15 such characters give 30 bytes and
                // pass, while 16 give 32 and fail.
                if (entity.Title.IsNotEmpty() && System.Text.Encoding.Default.GetBytes(entity.Title).Length > 30)
                {
                    res.Msg = "活动主题不能超过15个汉字或30个字符！";
                    res.Costtime = sw.TimerEnd();
                    res.Code = EnumCode.ParameterError;
                    return res;
                }
                // Every save, new or edited, stores the activity with OnLineMark 0, EnabledMark 1
                // and CategoryId 1.
                entity.OnLineMark = 0;
                entity.EnabledMark = 1;
                entity.CategoryId = 1;
                
                // An empty ActivityId marks a new activity, which gets a fresh GUID and creation
                // time. Edits keep whatever CreateDate was mapped from the request.
                if (entity.ActivityId.IsEmpty())
                {
                    entity.ActivityId = Guid.NewGuid().ToString();
                    entity.CreateDate = DateTime.Now;
                }
                var model = new Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.ResRaffleActivityEntity();
                model.RaffleActivityEntity = entity;
                var actTask = new ActivityInfo(client);
         
                // The task list is fetched with the request's ActivityId, which is still empty for
                // a new activity. If the fetch fails, the save is aborted.
                var orderTask = actTask.GetResActivityTaskList(new ReqRaffleActivityModel() { ActivityId = data.RaffleActivityModel.ActivityId, EnabledMark = 1, SystemMark = 1 }, null);
                if (orderTask.Code != 0)
                {
                    res.Msg = orderTask.Msg;
                    res.Costtime = sw.TimerEnd();
                    res.Code = EnumCode.ParameterError;
                    return res;
                }
                var add = orderTask.Data;
               var data2 = new List<Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.ActivityTaskEntity>();
                var entity2 = new Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.ActivityTaskEntity();
                foreach (var s in add)
                {
                    s.Mapper<Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.ActivityTaskEntity, ResActivityTaskModel>(ref entity2);
                    // Because && binds tighter than ||, this reads as TaskId empty OR (ActivityId
                    // empty AND SystemMark 1). A matching task becomes a new non-system copy
                    // attached to this activity.
                    if (s.TaskId.IsEmpty() || s.ActivityId.IsEmpty() && entity2.SystemMark==1)
                    {
                        entity2.TaskId = "";
                        entity2.CreateDate = DateTime.Now;
                        entity2.SystemMark = 0;
                        entity2.ActivityId = entity.ActivityId;
                    }
                    
                    //验证数值是否追踪大小
                    if (s.TotalMaxCount > 99999999)
                    {
                        // The limit is checked on the source task, not the mapped copy. Returning
                        // here abandons the whole save.
                        res.Msg = "活动可抽奖次数不能大于99,999,999！";
                        res.Code = EnumCode.ParameterError;
                        return res;
                    }
                    // Only enabled tasks need a count, so a disabled task may leave TotalMaxCount
                    // empty.
                    if (s.TotalMaxCount.IsEmpty() && s.EnabledMark==1)
                    {
                        res.Msg ="活动可抽奖次数不能为空！";
                        res.Code = EnumCode.ParameterError;
                        return res;
                    }
                    // A DateCategory that is not set defaults to 0.
                    if (!entity2.DateCategory.IsNotEmpty())
                        entity2.DateCategory = 0;

                    // The per-task MaxCount starts equal to the total count.
                    entity2.MaxCount = entity2.TotalMaxCount;
                  
                    data2.Add(entity2);
                    // A fresh instance is needed because Mapper writes into the same reference.
                    // Reusing it would make every list entry the same object.
                    entity2 = new Learun.Application.TwoDevelopment.TALBEREN_StoreActivity.ActivityTaskEntity();
                }
                model.ActivityTasks = data2;

                // The save is keyed by the request's ActivityId, which is empty for a new
                // activity, while the generated id travels inside model.
                actTask.activityBLL.SaveModel(data.RaffleActivityModel.ActivityId, model);
                res.Msg = "添加成功!";

                // The caller gets back the activity id, whether newly generated or existing.
                res.Data = entity.ActivityId;
            }
            catch (Exception e)
            {

                // The same failure report is used as in the list method: the method name, the
                // request JSON and the exception message.
                res.Error(new Exception(new StackTrace().GetFrame(0).GetMethod().Name + "；Data=" + data.ToJson() + "；ErrMsg=" + e.Message));
                res.Msg = "数据异常，请稍后重试！";

            }
            res.Costtime = sw.TimerEnd();
            return res;
        }
    }
}
