/*
 * Maps a request's AppId to small numeric codes, builds a signed query string from the client
 * data, and splits a machine's running intervals into per-day MachineRunningLogEntity records. The
 * AppId helpers and the link builder are independent one-step lookups. TransMachineRunningLog
 * walks its intervals in list order. It carries the open start time, the day being counted and the
 * accumulated minutes from one item to the next, and appends finished records to the caller's
 * list. At the last item it searches the full interval pool for a later interval that continues
 * past that day and recurses into it.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public static class StoreCommon
    {
        /// <summary>
        /// 获取商品分类ID
        /// </summary>
        /// <param name="client">请求客户端信息</param>
        public static int GetCategoryId(this RequestHead<ClientEntity> client)
        {
            //1:现享 其他:钱包
            int cid = 0;
            // AppId "21" gives 1 and "31" gives 2; any other AppId leaves 0. GetCurrAppId maps
            // "21" to 2 instead, so the two methods are not interchangeable.
            if (client.IsNotEmpty() && client.AppId == "21")//现象
            {
                cid = 1;
            }
            if (client.AppId == "31")//充电保
            {
                cid = 2;
            }
            return cid;
        }
        public static string GetLinkSuffix(this RequestHead<ClientEntity> client)
        {
            // Returns a query string of the form sign=…&mark=…&device=…&encode=…&t=…, or an empty
            // string if building it throws.
            string Str = "";
            try
            {
                var data = client.Data;
                string LinkKey = Config.GetValue("Key20190517");
                // The signature is the 32-character MD5 of "EnCode|OnlineMark|key", with the key
                // read from configuration. When Data is null, the ?. operators make both parts
                // empty, so the hashed text is just "||key".
                string sign = Md5Helper.Encrypt(data?.EnCode + "|" + data?.OnlineMark + "|" + LinkKey, 32);
                // The local variable named Str hides the Str class, which is why the time value is
                // reached through the fully qualified Learun.Util.Str.DttoInt().
                Str = "sign=" + sign + "&mark=" + data?.OnlineMark + "&device=" + client.AppId + "&encode=" + data?.EnCode + "&t=" + Learun.Util.Str.DttoInt();
            }
            catch (Exception)
            {
                Str = "";
            }
            return Str;
        }
        /// <summary>
        /// 获取商品分类ID
        /// </summary>
        /// <param name="client">请求客户端信息</param>
        public static int GetCurrAppId(this RequestHead<ClientEntity> client)
        {
            //1:现享 其他:钱包
            int cid = 0;
            // AppIds 22, 23, 32 and 33 give 1, and AppIds 21 and 31 give 2.
            if (client.IsNotEmpty() && client.AppId.IsNotEmpty() && "22,23,32,33".Split(',').Contains(client.AppId))//新版现享
            {
                cid = 1;
            }
            else if (client.IsNotEmpty() && client.AppId.IsNotEmpty() && "21,31".Split(',').Contains(client.AppId))//新版充电柜
            {
                cid = 2;
            }
            else
            {
                // Any other AppId is converted with ToInt, so a value such as "41" returns 41
                // rather than 0.
                cid = client.AppId.ToInt();
            }
            return cid;
        }
        /// <summary>
        /// 获取商品分类ID
        /// </summary>
        /// <param name="client">请求客户端信息</param>
        public static int GetCurrAppId(StoreBaseEntity client)
        {
            // Unlike the extension overload, this one returns 0 for any AppId outside the two
            // lists instead of converting it.
            int cid = 0;
            if (client.IsNotEmpty() && client.AppId.IsNotEmpty() && "22,23,32,33".Split(',').Contains(client.AppId))//新版现享
            {
                cid = 1;
            }
            else if (client.IsNotEmpty() && client.AppId.IsNotEmpty() && "21,31".Split(',').Contains(client.AppId))//新版充电柜
            {
                cid = 2;
            }
            return cid;
        }
        /// <summary>
        /// takeMinute and statisticsDate let a nested call continue the minutes of the day its
        /// caller was still counting. Records are only ever appended to runningLogEntities, so
        /// output from every nesting level ends up in the caller's list.
        /// </summary>
        public static void TransMachineRunningLog(this List<TransRunningModel> currRunningModels, List<TransRunningModel> transRunningModels, ReqMachineRunningLog data, ref List<MachineRunningLogEntity> runningLogEntities, int takeMinute = 0, DateTime? statisticsDate = null)
        {
            if (currRunningModels.Count() <= 0) { return; }
            MachineRunningLogEntity machineRunningLogEntity = new MachineRunningLogEntity();
            DateTime? startDate = null;
            for (int i = 0; i < currRunningModels.Count(); i++)
            {
                var model = currRunningModels[i];
                // Intervals with zero or negative length contribute nothing and are skipped.
                if (model.StartDate >= model.EndDate) { continue; }
                // Carried minutes are kept only when the first interval starts on the same day the
                // caller was counting. A top-level call passes a null statisticsDate, so it always
                // starts from zero.
                if (i == 0 && statisticsDate != model.StartDay)
                {
                    takeMinute = 0;
                }
                if (i == 0)
                {
                    statisticsDate = model.StartDay;
                    startDate = model.StartDate;
                }

                // This branch handles an interval that starts on the day being counted, so its
                // minutes can merge with earlier intervals of that day.
                if (statisticsDate == model.StartDay)
                {
                    #region 当天内的时间
                    if (model.EndDay > model.StartDay)
                    {
                        #region 几天内
                        // The loop tests startDate, not dateTime. Example: 22:00 on day D to 01:30
                        // on D+1. The first pass emits D 22:00 to D+1 00:00 with 120 minutes and
                        // moves startDate to D+1. The second pass sees startDate equal to EndDay
                        // and counts 90 minutes. Moving startDate to D+2 then ends the loop.
                        for (DateTime dateTime = model.StartDay.AddDays(1); startDate <= model.EndDay; dateTime = dateTime.AddDays(1))
                        {
                            if (startDate == model.EndDay)
                            {
                                TimeSpan span = model.EndDate - ((DateTime?)startDate).ToDate();
                                // The count uses whole minutes and drops seconds. For example, 1
                                // day 2 h 5 min 40 s gives 1440 + 120 + 5 = 1565.
                                var Minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                                // The last partial day starts a new count here; it replaces the
                                // total rather than adding to it.
                                takeMinute = Minute;

                                if (i + 1 == currRunningModels.Count())//最后一个则进行嵌套查询
                                {
                                    // The continuation is an interval that starts after this one
                                    // ends but no later than its end day. This branch also accepts
                                    // one ending on that same day (>=), while the other lookups
                                    // need it to end on a later day.
                                    var transRunningModel = transRunningModels.Where(t => t.StartDate > model.EndDate && t.StartDay <= model.EndDay && t.EndDay >= model.EndDay).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                                    if (transRunningModel.IsNotEmptyList())
                                    {
                                        TransMachineRunningLog(transRunningModel, transRunningModels, data, ref runningLogEntities, takeMinute, statisticsDate);
                                    }
                                    else
                                    {
                                        machineRunningLogEntity = new MachineRunningLogEntity
                                        {
                                            MachineId = data.MachineId,
                                            StatisticsDate = statisticsDate,//统计时间
                                            StartDate = startDate,//开始时间
                                            EndDate = model.EndDate,//结束时间
                                            TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                            CreateDate = DateTime.Now//创建时间
                                        }; runningLogEntities.Add(machineRunningLogEntity);
                                    }
                                }
                            }
                            else
                            {
                                // The first day is measured from the interval's own start, later
                                // days from midnight, whichever of the two is later.
                                TimeSpan span = dateTime - (startDate > model.StartDate ? ((DateTime?)startDate).ToDate() : model.StartDate);
                                var Minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                                // Only the first day of the interval can share a day with earlier
                                // intervals, so only its minutes are added to the running total.
                                if (model.StartDay == statisticsDate)
                                {
                                    takeMinute += Minute;
                                }
                                else
                                {
                                    takeMinute = Minute;
                                }

                                machineRunningLogEntity = new MachineRunningLogEntity
                                {
                                    MachineId = data.MachineId,
                                    StatisticsDate = statisticsDate,//统计时间
                                    StartDate = startDate,//开始时间
                                    EndDate = dateTime,//结束时间
                                    TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                    CreateDate = DateTime.Now//创建时间
                                }; runningLogEntities.Add(machineRunningLogEntity);
                            }
                            // Each emitted day closes at midnight, and the next day's count opens
                            // there.
                            startDate = dateTime;
                            statisticsDate = dateTime;//统计时间
                        }

                        //特殊处理最后一天：其后的区间从结束日零点接续
                        statisticsDate = model.EndDay;
                        if (i + 1 < currRunningModels.Count())
                        {
                            startDate = statisticsDate;
                        }

                        #endregion
                    }
                    else
                    {
                        TimeSpan span = model.EndDate - model.StartDate.ToDate();
                        var Minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                        // For same-day intervals, TakeMinute is the sum of each interval's own
                        // minutes, so gaps between intervals are not counted.
                        takeMinute += Minute;
                        if (i + 1 == currRunningModels.Count())//最后一个则进行嵌套查询
                        {
                            var transRunningModel = transRunningModels.Where(t => t.StartDate > model.EndDate && t.StartDay <= model.EndDay && t.EndDay > model.EndDay).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                            if (transRunningModel.IsNotEmptyList())
                            {
                                TransMachineRunningLog(transRunningModel, transRunningModels, data, ref runningLogEntities, takeMinute, statisticsDate);
                            }
                            else
                            {
                                // The record spans from the first accumulated start to this
                                // interval's end, under the day the interval starts on.
                                machineRunningLogEntity = new MachineRunningLogEntity
                                {
                                    MachineId = data.MachineId,
                                    StatisticsDate = model.StartDay,//统计时间
                                    StartDate = startDate,//开始时间
                                    EndDate = model.EndDate,//结束时间
                                    TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                    CreateDate = DateTime.Now//创建时间
                                }; runningLogEntities.Add(machineRunningLogEntity);
                            }
                        }
                    }
                    #endregion
                }
                else if (model.EndDay > model.StartDay)
                {
                    // This branch handles a multi-day interval that begins on a different day than
                    // the one being counted. Each whole day before EndDay is emitted as its own
                    // record.
                    for (DateTime dateTime = model.StartDay.AddDays(1); dateTime <= model.EndDay; dateTime = dateTime.AddDays(1))
                    {
                        // The end day is finished when the loop reaches it, even if more items
                        // follow in the list.
                        if (model.EndDay == dateTime)
                        {
                            var transRunningModel = transRunningModels.Where(t => t.StartDate > model.EndDate && t.StartDay <= model.EndDay && t.EndDay > model.EndDay).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                            if (transRunningModel.IsNotEmptyList())
                            {
                                // The recursion starts fresh with zero minutes and no day, so
                                // nothing from this interval carries into it.
                                TransMachineRunningLog(transRunningModel, transRunningModels, data, ref runningLogEntities);
                            }
                            else
                            {
                                // When no continuation exists, the final day is measured from its
                                // midnight to the interval's end.
                                TimeSpan span = model.EndDate - dateTime;
                                int minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                                takeMinute = minute;
                                machineRunningLogEntity = new MachineRunningLogEntity
                                {
                                    MachineId = data.MachineId,
                                    StatisticsDate = dateTime,//统计时间
                                    StartDate = dateTime,//开始时间
                                    EndDate = model.EndDate,//结束时间
                                    TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                    CreateDate = DateTime.Now//创建时间
                                }; runningLogEntities.Add(machineRunningLogEntity);
                            }
                        }
                        else if (dateTime < model.EndDay)
                        {
                            TimeSpan span = dateTime - ((DateTime?)startDate).ToDate();
                            int minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                            takeMinute += minute;

                            machineRunningLogEntity = new MachineRunningLogEntity
                            {
                                MachineId = data.MachineId,
                                StatisticsDate = dateTime,//统计时间
                                StartDate = startDate,//开始时间
                                EndDate = dateTime,//结束时间
                                TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                CreateDate = DateTime.Now//创建时间
                            }; runningLogEntities.Add(machineRunningLogEntity);
                        }
                        startDate = dateTime;
                        statisticsDate = dateTime;//统计时间
                    }
                    // The loop leaves statisticsDate one day past the end, so it is set back to
                    // the day still being counted.
                    statisticsDate = model.EndDay;
                }
                else if (model.StartDay == model.EndDay)
                {
                    // A single-day interval on a new day first closes the previous day's record,
                    // if the previous interval was also single-day. That record runs from the
                    // carried start to the previous interval's end. The count then restarts from
                    // this interval.
                    if (statisticsDate != null && i > 0 && currRunningModels[i - 1].StartDay == currRunningModels[i - 1].EndDay)
                    {
                        machineRunningLogEntity = new MachineRunningLogEntity
                        {
                            MachineId = data.MachineId,
                            StatisticsDate = statisticsDate,//统计时间
                            StartDate = startDate,//开始时间
                            EndDate = currRunningModels[i - 1].EndDate,//结束时间
                            TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                            CreateDate = DateTime.Now//创建时间
                        }; runningLogEntities.Add(machineRunningLogEntity);
                        takeMinute = 0;
                        statisticsDate = model.StartDay;
                        startDate = model.StartDate;
                    }
                    TimeSpan span = model.EndDate - model.StartDate.ToDate();
                    int minute = (span.Days * 24 * 60) + (span.Hours * 60) + span.Minutes;
                    takeMinute += minute;
                    if (i + 1 == currRunningModels.Count())
                    {
                        var transRunningModel = transRunningModels.Where(t => t.StartDate > model.EndDate && t.StartDay <= model.EndDay && t.EndDay > model.EndDay).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                        if (transRunningModel.IsNotEmptyList())
                        {
                            TransMachineRunningLog(transRunningModel, transRunningModels, data, ref runningLogEntities, takeMinute, statisticsDate);
                        }
                        else
                        {
                            // Unlike the same-day branch above, this record starts at the
                            // interval's own StartDate, not at the carried start.
                            machineRunningLogEntity = new MachineRunningLogEntity
                            {
                                MachineId = data.MachineId,
                                StatisticsDate = model.StartDay,//统计时间
                                StartDate = model.StartDate,//开始时间
                                EndDate = model.EndDate,//结束时间
                                TakeMinute = takeMinute,//消耗分钟（=结束时间-开始时间）
                                CreateDate = DateTime.Now//创建时间
                            }; runningLogEntities.Add(machineRunningLogEntity);
                        }
                    }
                }
                // takeMinute and statisticsDate are value parameters, so clearing them here only
                // affects this call, never the caller's values.
                if (i + 1 == currRunningModels.Count())
                {
                    takeMinute = 0;
                    statisticsDate = null;
                }
            }
        }
    }
}
