/*
 * Exposes machine endpoints over WCF: registering, checking and updating a machine, daily
 * self-check tracking, listing a customer's machines, saving running intervals, and uploading,
 * listing and deleting scan images, plus building a QR code. Every method follows the same order:
 * create an empty response, run request verification and store its result in the shared client
 * field, return early on a failed check, then do the work inside a try block. Any exception
 * becomes a CustomError response with a WARN log entry. The static BLL and cache instances are
 * shared by every call, and MachineSelfCheck keeps a per-machine counter in that cache between
 * calls.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// With IncludeExceptionDetailInFaults set, details of exceptions that escape a method are
    /// returned to the caller in the fault; the try/catch blocks below turn most errors into normal
    /// responses instead.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class Machine : IMachine
    {
        /// <summary>
        /// Read once when the type is initialised; request logging runs only when the setting is
        /// exactly the lowercase string "true".
        /// </summary>
        public static string IsLog = Config.GetValue("IsLog");

        /// <summary>
        /// One static instance serves every service instance and call.
        /// </summary>
        public static MachineMainIBLL machineMainBLL = new MachineMainBLL();
        /// <summary>
        /// Overwritten at the start of every public method, and later read for the caller's UserId,
        /// CustomerId and Machine, so each method must run verification before touching it.
        /// </summary>
        private RequestHead<ClientEntity> client;

        public void DoWork()
        {
        }

        public Machine()
        {
        }


        /// <summary>
        /// Registration rejects only agreement or signature failures, unlike UpdateMachineMain,
        /// which requires Succeed. An existing machine code is refused whether it is enabled or
        /// not, with different messages. Otherwise the request is mapped onto a new entity, given a
        /// generated EnCode, marked enabled, stamped and saved with a fresh GUID MachineId.
        /// </summary>
        public ResValueEntity<string> RegisterMachineMain(ReqDevice data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new VerificationHelp().Verification();
            // Any other non-success verification code lets registration continue.
            if (client.Code == EnumResultCode.AgreementError || client.Code == EnumResultCode.SignError)
            {
                res.Error(client);
                return res;
            }
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(2, OperationType.RegisterMachineMain, new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }

            try
            {
                // The null-conditional means a null result from GetEntitysByField is handled the
                // same as no matching machine.
                var entity = machineMainBLL.GetEntitysByField(t => t.MachineCode == data.MachineCode)?.FirstOrDefault();
                if (entity != null)
                {
                    if (entity.EnabledMark == (int)EnumEnabPaoPao.有效)
                    {
                        res.Msg = "该设备已注册";
                        res.Code = EnumCode.无该账号;
                        return res;
                    }
                }
                // Only reached when a machine with this code exists but is not enabled, because
                // the enabled case returned above.
                if (entity != null)
                {
                    res.Msg = "该设备已禁用，请联系客服启用！";
                    res.Code = EnumCode.无该账号;
                    return res;
                }
                entity = new MachineMainEntity();
                data.Mapper(ref entity);

                // EnCode is derived from the mapped entity before MachineId is assigned, so it is
                // computed from request fields alone.
                entity.EnCode = TjCommon.GetUniqueMachineEncode(entity);
                entity.EnabledMark = (int)EnumEnabPaoPao.有效;
                // Creation stamping uses a new ClientEntity, not the verified client.Data used by
                // UpdateMachineMain.
                new ClientEntity().Create(ref entity, true);
                // Assigned after Create, so the saved row always carries this newly generated
                // GUID.
                entity.MachineId = Guid.NewGuid().ToString();

                CommonNaturalBLL<MachineMainEntity> commonNaturalBLL = new CommonNaturalBLL<MachineMainEntity>();
                // The key argument is empty here, whereas UpdateMachineMain passes the existing
                // MachineId.
                commonNaturalBLL.SaveEntity(entity, "");


                res.Msg = "设备注册成功！";
                res.Code = EnumResultCode.Succeed;
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// Data starts false and becomes true only for an enabled machine. A disabled machine
        /// returns the disabled code and a missing one returns the unregistered code, both with
        /// Data false.
        /// </summary>
        public ResValueEntity<bool> CheckMachineCode(ReqMachineEntity data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code == EnumResultCode.AgreementError || client.Code == EnumResultCode.SignError)
            {
                res.Error(client);
                return res;
            }
            res.Data = false;
            try
            {
                // Looks the code up through a JSON filter passed to GetList, not the expression
                // query used by RegisterMachineMain.
                var entity = machineMainBLL.GetList(new { MachineCode = data.MachineCode }.ToJson())?.FirstOrDefault();
                if (entity != null)
                {
                    if (entity.EnabledMark == (int)EnumEnabPaoPao.有效)
                    {
                        res.Msg = "该设备已注册";
                        res.Code = EnumResultCode.Succeed;
                        res.Data = true;
                        return res;
                    }
                }
                if (entity != null)
                {
                    res.Msg = "该设备已禁用，请联系客服启用！";
                    res.Code = EnumCode.设备已禁用;
                    return res;
                }
                res.Msg = "设备未注册！";
                res.Code = EnumCode.设备未注册;
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }


        /// <summary>
        /// Requires full verification success. Only enabled machines are searched, so a disabled
        /// machine gets the same "not found" reply as an unknown code.
        /// </summary>
        public ResEntity<ResMachineMain> UpdateMachineMain(ReqDevice data)
        {
            ResEntity<ResMachineMain> res = new ResEntity<ResMachineMain>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            if (IsLog == "true")
            {
                LogCommon.GetRequestJson(2, OperationType.UpdateMachineMain, new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            try
            {
                var entity = machineMainBLL.GetEntitysByField(t => t.MachineCode == data.MachineCode && t.EnabledMark==(int)EnumEnabPaoPao.有效)?.FirstOrDefault();
                if (entity == null)
                {
                    res.Msg = "设备信息不存在";
                    res.Code = EnumCode.无该账号;
                    return res;
                }
                // Request fields overwrite the stored entity. Modify then applies the verified
                // caller's modification stamp before the save keyed by MachineId.
                data.Mapper(ref entity);
                client.Data.Modify(ref entity);
                CommonNaturalBLL<MachineMainEntity> commonNaturalBLL = new CommonNaturalBLL<MachineMainEntity>();
                commonNaturalBLL.SaveEntity(entity, entity.MachineId);

                res.Msg = "设备信息修改成功！";
                res.Code = EnumResultCode.Succeed;
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }


        /// <summary>
        /// Static cache shared by all calls. It holds one SelfCheckModel per machine EnCode for
        /// MachineSelfCheck.
        /// </summary>
        public static IStackCache redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
        /// <summary>
        /// SearchString is used as the machine's primary key for GetEntity. For an enabled machine,
        /// the method records the check time and online state, then keeps a cached daily counter
        /// and writes a customer machine log only when a counting window starts or rolls over. A
        /// non-enabled machine gets an abnormal-state code instead.
        /// </summary>
        public ResValueEntity<string> MachineSelfCheck(AccountSearch data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Set before the checks so the success message becomes the ErrorInfo of the log
                // written on a cache miss.
                res.Msg = "操作成功";
                if (data.SearchString.IsEmpty())
                {
                    res.Code = EnumCode.传参错误;
                    res.Msg = "设备ID不存在";
                    return res;
                }
                var entity = machineMainBLL.GetEntity(data?.SearchString);
                // Stays Yes on the enabled path, where every log row is written; it is changed
                // only in the non-enabled branch.
                int onlineMark = (int)EnumYesOrNo.Yes;
                if (entity == null)
                {
                    res.Code = EnumCode.传参错误;
                    res.Msg = "设备ID不存在";
                    return res;
                }
                if (entity.EnabledMark == (int)EnumEnabPaoPao.有效)
                {
                    //保存自检信息
                    entity.AutoCheckLastDate = DateTime.Now;
                    // AutoCheckLastDate must be set before this call so the BLL persists the new
                    // check time with the online status.
                    machineMainBLL.MachineSelfCheck(entity);     //修改设备在线状态

                    //保存边缘日志信息
                    //机器自检每日初次操作时新增一条日志信息；之后每天有机器自检时仅修改最近的一条数据内容；
                    //边缘日志数据修改规则：保留近48小时的数据；
                    int houres = 48;
                    // Keyed by EnCode, not MachineId, so two machines sharing an EnCode would
                    // share one counter.
                    string key = $"ToolWcfService_MachineSelfCheck_{entity.EnCode}";
                    SelfCheckModel selfCheck = redisCache.GetCache<SelfCheckModel>(key);
                    if (selfCheck.IsNotEmpty())
                    {
                        // Rolls the window over when the cached day is before today, or when the
                        // same-day window began more than 48 hours ago. Example: the cache holds
                        // CheckDay yesterday, CheckDate yesterday 08:00 and CheckNums 5. Today's
                        // call writes a log created at yesterday 08:00 reading "自检6次", then resets
                        // the cache to today with a count of 1.
                        if (selfCheck.CheckDay < DateTime.Now.Date || (selfCheck.CheckDay == DateTime.Now.Date && selfCheck.CheckDate.AddHours(houres) < DateTime.Now))
                        {
                            CustomerMachineLogEntity customerMachineLog = new CustomerMachineLogEntity()
                            {
                                StoreCustomerId = client.Data.UserId,
                                MachineId = entity.MachineId,
                                OnlineMark = onlineMark,
                                ErrorInfo = $"初始时间：{selfCheck.CheckDate}；自检{selfCheck.CheckNums + 1}次；",
                                ErrorCode = res.Code.ToString(),
                                CreateDate = selfCheck.CheckDate
                            };
                            CustomerMachineLogBLL customerMachineLogBLL = new CustomerMachineLogBLL();

                            customerMachineLogBLL.SaveEntity("", customerMachineLog);

                            SelfCheckModel checkModel = new SelfCheckModel()
                            {
                                CheckDay = DateTime.Now.Date,
                                CheckDate = DateTime.Now,
                                MachineId = entity.MachineId,
                                CheckNums = 1
                            };
                            // The entry expires after 48 × 60 = 2880 minutes. After two days
                            // without checks the key is gone and the cache-miss branch below
                            // starts a fresh window.
                            redisCache.WriteCache<SelfCheckModel>(checkModel, key, DateTime.Now.AddMinutes(houres * 60));
                        }
                        else
                        {

                            // Within the current window only the counter changes; no log row is
                            // written, and the expiry is pushed another 48 hours out.
                            selfCheck.CheckNums += 1;
                            redisCache.WriteCache<SelfCheckModel>(selfCheck, key, DateTime.Now.AddMinutes(houres * 60));
                        }
                    }
                    else
                    {
                        // Runs on the first check for this EnCode, or after the cache entry has
                        // expired. The log carries the current message and code and no explicit
                        // CreateDate.
                        CustomerMachineLogEntity customerMachineLog = new CustomerMachineLogEntity()
                        {
                            StoreCustomerId = client.Data.UserId,
                            MachineId = entity.MachineId,
                            OnlineMark = onlineMark,
                            ErrorInfo = res.Msg,
                            ErrorCode = res.Code.ToString()
                        };
                        CustomerMachineLogBLL customerMachineLogBLL = new CustomerMachineLogBLL();

                        customerMachineLogBLL.SaveEntity("", customerMachineLog);

                        SelfCheckModel checkModel = new SelfCheckModel()
                        {
                            CheckDay = DateTime.Now.Date,
                            CheckDate = DateTime.Now,
                            MachineId = entity.MachineId,
                            CheckNums = 1
                        };
                        redisCache.WriteCache<SelfCheckModel>(checkModel, key, DateTime.Now.AddMinutes(houres * 60));
                    }
                }
                else
                {
                    // The caller gets an abnormal-state code, and the request is logged here
                    // whether or not IsLog is enabled; no cache or log entity is touched.
                    onlineMark = (int)EnumYesOrNo.No;
                    res.Code = EnumCode.设备状态异常;
                    res.Msg = "设备状态异常";
                    LogCommon.GetRequestJson(2, OperationType.IotSelfCheck, new StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), res.Msg);
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }


        //console页面展示
        public ResListEntity<List<ResMachineMain>> GetMachineMain(ReqPagingData data)
        {
            ResListEntity<List<ResMachineMain>> res = new ResListEntity<List<ResMachineMain>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                Expression<Func<CustomerMachineLinkEntity, bool>> expression = LinqExtensions.True<CustomerMachineLinkEntity>();

                expression = expression.And(t => t.EnabledMark == (int)EnumYesOrNo.Yes);
                // When data or AccountSearch is null, the expression yields null and ?? false
                // skips the filter. The customer filter is added only for a non-empty
                // SearchString, otherwise links of all customers are used.
                if (!data?.AccountSearch?.SearchString.IsEmpty() ?? false)
                {
                    expression = expression.And(t => t.StoreCustomerId == data.AccountSearch.SearchString);
                }
                CustomerMachineLinkBLL customerMachineLink = new CustomerMachineLinkBLL();
                List<string> machineArray = customerMachineLink.GetEntitysByField(expression).Select(t => t.MachineId).ToList();

                List<ResMachineMain> machineList = new List<ResMachineMain>();
                if (machineArray.Count > 0)
                {
                    Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                    // The IDs are comma-joined into a single MachineIds value inside the JSON
                    // filter, for example "a,b,c".
                    machineList = machineMainBLL.GetResMachineMain(pagination, new { MachineIds = string.Join(",", machineArray) }.ToJson()).ToList();
                }
                res.Data = machineList;
                // RecordCount is the size of the returned page, not the total number of matching
                // machines.
                res.RecordCount = machineList.Count;
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// Returns the machine behind the caller's first enabled link. No link counts as success
        /// with null Data and the "no linked machine" message, while a missing or non-enabled
        /// machine is a CustomError.
        /// </summary>
        public ResEntity<ResMachineMain> GetCustomerMachine()
        {
            ResEntity<ResMachineMain> res = new ResEntity<ResMachineMain>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                CustomerMachineLinkBLL customerMachineLinkBLL = new CustomerMachineLinkBLL();
                // FirstOrDefault on the selected IDs yields null when there is no link, which the
                // IsEmpty check below covers.
                var machine = customerMachineLinkBLL.GetEntitysByField(t => t.StoreCustomerId == client.Data.UserId && t.EnabledMark == (int)EnumEnabPaoPao.有效).Select(t => t.MachineId).FirstOrDefault();

                if (machine.IsEmpty())
                {
                    res.Code = EnumResultCode.Succeed;
                    res.Msg = "未关联设备";
                    res.Data = null;
                    return res;
                }
                MachineMainEntity machineMain = machineMainBLL.GetEntity(machine);
                ResMachineMain resMachineMain = new ResMachineMain();
                if (machineMain != null)
                {
                    if (machineMain.EnabledMark == (int)EnumEnabPaoPao.有效)
                    {
                        machineMain.Mapper(ref resMachineMain);
                        res.Data = resMachineMain;
                        res.Code = EnumResultCode.Succeed;
                    }
                    else
                    {
                        res.Code = EnumResultCode.CustomError;
                        res.Msg = "设备不存在或状态异常";
                        res.Data = null;
                    }
                }
                else
                {
                    res.Code = EnumResultCode.CustomError;
                    res.Msg = "设备不存在或状态异常";
                    res.Data = null;
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"ErrMsg={ex.Message}");
            }
            return res;
        }


        /// <summary>
        /// Running intervals arrive as strings, are converted to dates and their day parts, and are
        /// sorted by start then end. They are grouped around each distinct (StartDay, EndDay) pair
        /// and turned into log rows by StoreCommon.TransMachineRunningLog, and all rows are saved
        /// in one call.
        /// </summary>
        public ResValueEntity<bool> SaveMachineRunningLog(ReqMachineRunningLog data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A null or empty list still returns Succeed, but with Data false and an
                // interval-error message.
                if (!data.RunningModels.IsNotEmptyList())
                {
                    res.Msg = "运行时间区间异常";
                    res.Code = EnumResultCode.Succeed;
                    res.Data = false;
                    return res;
                }

                List<TransRunningModel> transRunningModels = data.RunningModels.Select(t => new TransRunningModel()
                {
                    EndDate = t.EndDate.ToDate(),
                    StartDate = t.StartDate.ToDate(),
                    StartDay = t.StartDate.ToTimeDay(),
                    EndDay = t.EndDate.ToTimeDay()
                }).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                List<MachineRunningLogEntity> machineRunningLog = new List<MachineRunningLogEntity>();
                //循环对比更新埋单时间
                List<(DateTime StartDay, DateTime EndDay)> dayList = transRunningModels.Select(t => (t.StartDay, t.EndDay)).Distinct().ToList();
                if (dayList.IsNotEmptyList())
                {
                    List<DateTime> passDay = new List<DateTime>();
                    foreach (var item in dayList)
                    {
                        // Pairs whose start day was already handled are skipped. In the example,
                        // (d1,d2) is skipped after (d1,d1) has added d1 to passDay.
                        if (!passDay.Contains(item.StartDay))
                        {
                            // Picks intervals that start on or before the pair's end day and end
                            // on or after it. For (d1,d1) that is A and B; for (d2,d2), if not
                            // skipped, it is B and C.
                            List<TransRunningModel> itemMain = transRunningModels.Where(t => t.StartDay <= item.EndDay && t.EndDay >= item.EndDay).OrderBy(t => t.StartDate).ThenBy(t => t.EndDate).ToList();
                            //对比更新时间并转换成数据库模型
                            Common.StoreCommon.TransMachineRunningLog(itemMain, transRunningModels, data, ref machineRunningLog);
                            passDay.AddRange(itemMain.Select(t => t.StartDay).ToList());
                            // Dates already produced in machineRunningLog are marked as passed
                            // too, so a later pair starting on one of them is skipped. The list
                            // accumulates across iterations, so earlier rows count as well.
                            passDay.AddRange(machineRunningLog.Select(t => t.StatisticsDate.ToDate()).ToList());//接续统计过的日期
                        }
                    }
                }
                StoreMachineRunningLogBLL storeMachineRunningLog = new StoreMachineRunningLogBLL();
                // Called even when no rows were produced.
                storeMachineRunningLog.SaveModel("", machineRunningLog);



                res.Data = true;
                res.Msg = "保存成功";
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// Accepts at most 9 image URLs per call. Each URL becomes one image-log row carrying the
        /// CategoryId, MachineId and CustomerId taken from the request body, not from the verified
        /// client, and all rows are inserted together.
        /// </summary>
        public ResValueEntity<bool> ScanUpload(ReqScanUpload data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Exactly 9 is allowed. An empty list passes and inserts nothing, and a null list
                // throws and is reported through the catch block.
                if (data.ImgUrls.Count > 9)
                {
                    res.Code = EnumResultCode.CustomError;
                    res.Data = false;
                    res.Msg = "上传失败！一次最多9张";
                    return res;
                }
                List<MachineImgLogEntity> list = new List<MachineImgLogEntity>();
                foreach (var item in data.ImgUrls)
                {
                    MachineImgLogEntity Entity = new MachineImgLogEntity
                    {
                        CategoryId = data.CategoryId,
                        ImgUrl = item,
                        MachineId = data.MachineId,
                        CustomerId = data.CustomerId
                    };
                    list.Add(Entity);
                }

                StoreMachineImgLogBLL storeMachineImgLog = new StoreMachineImgLogBLL();
                storeMachineImgLog.InsertListEntity(list);

                res.Data = true;
                res.Msg = "上传成功！";
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// Uses the second verification routine. The results are scoped to the caller's CustomerId
        /// and Machine from client.Data, not to request fields.
        /// </summary>
        public ResListEntity<List<ResMachineImgLog>> GetMachineImgLogList(ReqMachineImgLog data)
        {
            ResListEntity<List<ResMachineImgLog>> res = new ResListEntity<List<ResMachineImgLog>>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Defaults of page 1, 100 rows and newest first. When the request supplies paging,
                // its values are mapped over these defaults.
                Pagination pagination = new Pagination()
                {
                    page = 1,
                    rows = 100,
                    sidx = "CreateDate",
                    sord = "desc"
                };

                if (data.pagination != null)
                {
                    data.pagination.Mapper(ref pagination);
                }
                var logs = new StoreMachineImgLogBLL().GetPageList(pagination, new { CustomerId = client.Data?.CustomerId, MachineId = client.Data?.Machine?.MachineId }.ToJson());
                // Converted to the response type by serialising to JSON and deserialising, so only
                // fields with matching names carry over.
                res.Data = logs.ToJson().ToObject<List<ResMachineImgLog>>();
                // Counts the rows on this page only.
                res.RecordCount = logs.Count();
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// Deletes the given image-log IDs, with the caller's CustomerId and MachineId passed
        /// alongside as a JSON filter. The BLL's boolean result becomes Data and picks the message;
        /// the response code is left as created.
        /// </summary>
        public ResValueEntity<bool> DeleteMachineImgLog(ReqDeleteMachineImgLog data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var status = new StoreMachineImgLogBLL().DeleteEntity(data.MachineImgLogIds, new { CustomerId = client.Data?.CustomerId, MachineId = client.Data?.Machine?.MachineId }.ToJson());

                res.Data = status;
                if (status)
                {
                    res.Msg = "删除成功！";
                }
                else
                {
                    res.Msg = "删除失败！";
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }


        /// <summary>
        /// Appends MachineId, CustomerId and a link suffix built from the verified client to the
        /// caller's content, renders that as a QR image at the requested pixel size, and returns
        /// the bytes Base64-encoded.
        /// </summary>
        public ResValueEntity<string> GetQrCode(ReqGetQrCode data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumResultCode.Succeed)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // The parameters are concatenated straight after the supplied content with no
                // separator added, so the content must already end where a query string can
                // continue.
                data.Content += $"MachineId={client.Data.Machine?.MachineId}&CustomerId={client.Data.CustomerId}&{Common.StoreCommon.GetLinkSuffix(client)}";
                var bytes = QRCoderUtil.GetPTQRCode(data.Content, data.Pixel);
                res.Data = Convert.ToBase64String(bytes);
            }
            catch (Exception ex)
            {
                res.Code = EnumResultCode.CustomError;
                res.Msg = ex.GetException();
                Utils.WriteLog("WARN", new StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }
    }
}
