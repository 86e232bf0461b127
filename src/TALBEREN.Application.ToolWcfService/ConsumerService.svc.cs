/*
 * Implements a WCF service for consumer-facing operations: shipping addresses, advisor-managed
 * consumer tags and consumer lists, coupon listing, issuing, use and recovery, promotional share
 * images, advisor–consumer binding, and customer feedback. Most public operations follow the same
 * sequence. They verify the request signature into the instance field client and stop with
 * res.Error on a nonzero Code. They then resolve merchant data through TjCommon.GetUser, validate
 * the request, call a business-logic object, and turn any exception into a business-parameter
 * error with a log entry. The cache and the shared business-logic objects live in static fields
 * that the constructor creates once. After tag and advisor-link writes, the matching cache keys
 * are removed so that later reads through ZJCommonInfo reload them.
 */
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.AliOss;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Cache;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using System.Linq.Expressions;
using Model = TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.IO;
using TALBEREN.Application.ToolWcfService.Common;
using Weixin.CommonService;
using System.Text;
using Learun.Util.Operat;
using OssImage = TALBEREN.Application.ToolEntity.AliOss.OssImage;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// With IncludeExceptionDetailInFaults set, WCF puts exception details into the fault sent back
    /// to the caller. Here that only matters for exceptions raised outside a method's own try
    /// block, such as a failure in the TjCommon.GetUser calls placed before the try in
    /// GetResConsumerList, GetConsumerMainModel and GetStatisticClerkConsumerModel.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class ConsumerService : IConsumerService
    {
        //缓存
        public static IStackCache redisCache;

        /// <summary>
        /// 逻辑接口
        /// </summary>
        public static ConsumerTagMainIBLL tagMainBLL;

        /// <summary>
        /// 逻辑接口
        /// </summary>
        public static ClientConsumerMainIBLL consumerMainBLL;

        /// <summary>
        /// 逻辑接口
        /// </summary>
        public static ClientCustomerClerkIBLL customerClerkBLL;

        /// <summary>
        /// 逻辑接口
        /// </summary>
        public static ClientCustomerClerkConsumerLinkIBLL consumerLinkBLL;


        /// <summary>
        /// Holds the verified request head; a Code of 0 means the signature was accepted. Each
        /// operation overwrites it with a fresh Verification result, except
        /// GetResConsumerMainModel, which keeps a value already present. Inside try blocks a local
        /// named client holds merchant data and hides this field. Catch blocks are outside that
        /// scope, so their logs serialize this field instead.
        /// </summary>
        private RequestHead<ClientEntity> client;


        public void DoWork()
        {
        }

        /// <summary>
        /// Each constructor call fills only the static fields that are still null. The cache and
        /// the four business-logic objects are therefore built by the first instance and reused by
        /// every later instance of the service.
        /// </summary>
        public ConsumerService()
        {
            if (redisCache == null) { redisCache = CacheFactory.StackCaChe(); }
            if (consumerMainBLL == null) { consumerMainBLL = new ClientConsumerMainBLL(); }
            if (customerClerkBLL == null) { customerClerkBLL = new ClientCustomerClerkBLL(); }
            if (tagMainBLL == null) { tagMainBLL = new ConsumerTagMainBLL(); }
            if (consumerLinkBLL == null) { consumerLinkBLL = new ClientCustomerClerkConsumerLinkBLL(); }
        }


        #region  WCF-用户配送地址

        /// <summary>
        /// 普通-返回会员收货地址列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResListEntity<List<ResConsumerShippingAddress>> GetShippingAddressList(ReqConsumerShippingAddressList data)
        {
            // The response starts from Create(); the code below sets only the fields that differ
            // from that starting state on each path.
            var res = new ResListEntity<List<ResConsumerShippingAddress>>().Create();
            // The signature check runs before anything else. A nonzero Code returns the
            // verification error at once, before the timer starts or any data is read, so Costtime
            // is not filled on that path.
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client);return res; }

            // The timer started here is read into Costtime after the try/catch, so both the
            // success path and the exception path report elapsed time.
            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);
                // Filters the merchant's addresses by the caller's UniqueId, default flag, address
                // category, search text and an optional single address id. The merchant's
                // CustomerId comes from TjCommon.GetUser, not from the request, so results stay
                // within the signed-in merchant.
                var entitys = new ConsumerShippingAddressBLL().GetShippingAddressList(client.CustomerId, data?.UniqueId, data.DefaultMark, data.AddressCategory, data?.SearchString, data?.ConsumerShippingAddressId);
                res.Data = ConvertMethod.ResToConsumerShippingAddress(entitys);
                res.Msg = "获取成功";
                // No paging is applied, so RecordCount is simply the number of rows returned by
                // the list query.
                res.RecordCount = entitys.Count();
            }
            catch (Exception e)
            {
                // Any exception becomes the business-parameter error code, with
                // CommonMethod.GetException(e) as the message. The warning log holds the request
                // JSON, the verified request head and the raw exception message.
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                // new StackTrace().GetFrame(0).GetMethod().Name gives the name of the current
                // method, so each log line names the operation that failed without a hard-coded
                // string.
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            // Runs after both the success path and the catch block, so the caller always sees how
            // long the lookup took once the signature was accepted.
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 普通-返回会员收货地址数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<ResConsumerShippingAddress> GetShippingAddressModel(ReqConsumerShippingAddressList data)
        {
            var res = new ResEntity<ResConsumerShippingAddress>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // A single-address lookup needs an explicit ConsumerShippingAddressId; without
                // one, the method returns an error with null Data instead of picking an arbitrary
                // address.
                if(data.ConsumerShippingAddressId.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "请输入正确的参数";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Data = null;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);
                // Uses the same list query as GetShippingAddressList, narrowed by the address id,
                // so the lookup is still limited to the current merchant.
                var entitys = new ConsumerShippingAddressBLL().GetShippingAddressList(client.CustomerId, data?.UniqueId, data.DefaultMark, data.AddressCategory, data?.SearchString, data?.ConsumerShippingAddressId);
                // FirstOrDefault yields null when no address of this merchant has the given id.
                // That case still reports "获取成功" with null Data rather than an error.
                res.Data = ConvertMethod.ResToConsumerShippingAddress(entitys).FirstOrDefault();
                res.Msg = "获取成功";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 普通-添加会员配送地址
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity AddShippingAddress(ReqConsumerShippingAddress data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                // One business-logic instance serves both the sort-code lookup and the final
                // insert.
                ConsumerShippingAddressBLL consumerShippingAddressBLL = new ConsumerShippingAddressBLL();
                var mark = data.DefaultMark;
                // Reads the caller's existing addresses to find the highest SortCode. The third
                // and fourth arguments are 0 and 5, the positions where the other list calls pass
                // DefaultMark and AddressCategory. 5 is also the category given below to addresses
                // sent without one.
                var entitys = consumerShippingAddressBLL.GetShippingAddressList(client.CustomerId, data?.UniqueId, 0, 5);
                entitys.IsNotEmptyList();
                // The required fields are checked in a fixed order: name, mobile, detailed
                // address, city, county. The first empty one returns its own message. These early
                // returns skip the Costtime assignment at the end of the method.
                if (data.AcceptName.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "收货人姓名不能为空。";
                    return res;
                }
                if (data.AcceptMobile.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "收货人手机号不能为空。";
                    return res;
                }
                if (data.AcceptAddress.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "详细地址不能为空。";
                    return res;
                }
                if (data.AcceptCity.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "市不能为空。";
                    return res;
                }
                if (data.AcceptCounty.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "省不能为空。";
                    return res;
                }
                //敏感词汇
                ResValueEntity<bool> containsRes = new ZJCommonInfo(this.client).IsContains(new ReqContains()
                {
                    Context = data.ToJsonIgnoreNull(),
                }, null);
                // The request is refused only when the sensitive-word check returns a false Data
                // together with a non-Ok Code. A result with Code Ok, or with Data true, lets the
                // save continue. The text checked is the whole request serialized without null
                // members.
                if (!containsRes.Data.ToBool() && containsRes.Code != EnumCode.Ok)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = containsRes.Msg;
                    return res;
                }
                var entity = new ConsumerShippingAddressEntity();
                // The mapping copies request fields into a new entity first. CustomerId, SortCode,
                // AddressCategory and CreateUserId are set after it, so those values override
                // whatever the mapping copied.
                CommonMethod.Mapper(data, ref entity);
                entity.CustomerId = client.CustomerId;
                // The new address sorts after every existing one. For example, with existing sort
                // codes 1 and 4 the new address gets 5.
                entity.SortCode = entitys.Max(t => t.SortCode).ToInt() + 1;
                // An address sent without a category is stored with category 5, the same value the
                // edit path uses when the category is 0.
                if (entity.AddressCategory.IsEmpty())
                {
                    entity.AddressCategory = 5;
                }
                // The creator is the caller's UniqueId as copied from the request by the mapping
                // above, not the merchant's user.
                entity.CreateUserId = entity.UniqueId;
                // Tags are appended one by one, each followed by a comma. If Tags starts as null,
                // C# string concatenation treats it as empty, so ["a","b"] becomes "a,b,".
                if(!data.Tags.IsEmpty())
                {
                    foreach(var item in data.Tags)
                    {
                        entity.Tags += item + ",";
                    }
                }
                entity.Create();
                // The insert happens only after every validation and the sensitive-word check have
                // passed, so a rejected request writes nothing.
                consumerShippingAddressBLL.AddShippingAddress(entity);
                res.Msg = "添加成功";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 普通-修改会员配送地址
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditShippingAddress(ReqEditShippingAddress data)
        {
            // This operation does not start a timer, so its responses never carry Costtime.
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                ConsumerShippingAddressBLL consumerShippingAddressBLL = new ConsumerShippingAddressBLL();
                // At least one address id is required for both deletion and editing.
                if (!data.ConsumerShippingAddressIds.IsNotEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "编号不能为空。";
                    return res;
                }
                List<string> ids = data.ConsumerShippingAddressIds.ToList();
                // A DeleteMark of 1 turns the request into a batch delete of the listed ids,
                // limited to the merchant's CustomerId. If no rows are removed only the message
                // changes; the code is not set to an error.
                if (data.DeleteMark == 1)
                {
                    if (consumerShippingAddressBLL.RemoveList(ids, client.CustomerId) > 0)
                    {
                        res.Msg = "删除成功！";
                    }
                    else
                    {
                        res.Msg = "删除失败！";
                    }
                }
                else
                {
                    // 地址校验
                    if (data.ShippingAddress.AcceptName.IsEmpty())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "收货人姓名不能为空。";
                        return res;
                    }
                    // The name check uses IsEmpty, while mobile, address, city and county use
                    // string.IsNullOrWhiteSpace. For those four fields, whitespace-only values are
                    // rejected as well.
                    if (string.IsNullOrWhiteSpace(data.ShippingAddress.AcceptMobile))
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "收货人手机号不能为空。";
                        return res;
                    }
                    if (string.IsNullOrWhiteSpace(data.ShippingAddress.AcceptAddress))
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "详细地址不能为空。";
                        return res;
                    }
                    if (string.IsNullOrWhiteSpace(data.ShippingAddress.AcceptCity))
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "市不能为空。";
                        return res;
                    }
                    if (string.IsNullOrWhiteSpace(data.ShippingAddress.AcceptCounty))
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "省不能为空。";
                        return res;
                    }
                    // Only the first address returned for the listed ids is edited, even when
                    // several ids are sent. The query is limited to the merchant's CustomerId, so
                    // an id that belongs to another merchant yields null and the "修改失败" reply.
                    var shippingAddress = consumerShippingAddressBLL.GetShippingAddressListForIds(ids, client.CustomerId).FirstOrDefault();

                    //不存id
                    if (shippingAddress == null)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "修改失败，请稍后再试";
                        return res;
                    }
                    //敏感词汇
                    ResValueEntity<bool> containsRes = new ZJCommonInfo(this.client).IsContains(new ReqContains()
                    {
                        Context = data.ToJsonIgnoreNull(),
                    }, null);
                    // Same sensitive-word rule as AddShippingAddress. Here the serialized text is
                    // the whole edit request, including the nested address.
                    if (!containsRes.Data.ToBool() && containsRes.Code != EnumCode.Ok)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = containsRes.Msg;
                        return res;
                    }
                    shippingAddress.AcceptAddress = data.ShippingAddress.AcceptAddress;
                    shippingAddress.AcceptCity = data.ShippingAddress.AcceptCity;
                    shippingAddress.AcceptCounty = data.ShippingAddress.AcceptCounty;
                    shippingAddress.AcceptMobile = data.ShippingAddress.AcceptMobile;
                    shippingAddress.AcceptName = data.ShippingAddress.AcceptName;
                    shippingAddress.AcceptProvince = data.ShippingAddress.AcceptProvince;
                    shippingAddress.AcceptStreet = data.ShippingAddress.AcceptStreet;
                    // The creator is replaced by the UniqueId sent with this edit.
                    shippingAddress.CreateUserId = data.UniqueId;//默认uid
                    shippingAddress.DefaultMark = data.ShippingAddress.DefaultMark;
                    // A category of 0 in the edit is stored as 5, matching the default used when
                    // adding.
                    shippingAddress.AddressCategory = data.ShippingAddress.AddressCategory == 0 ? 5 : data.ShippingAddress.AddressCategory;
                    shippingAddress.CustomerId = client.CustomerId;
                    // This mapping runs after the explicit field assignments above. Any field it
                    // copies from the outer edit request therefore replaces the value set just
                    // before.
                    CommonMethod.Mapper(data, ref shippingAddress);
                    // Tags are rebuilt from scratch only when the request sends some; for example
                    // ["x"] becomes "x,". When the request has no tags, the stored tag string is
                    // left unchanged.
                    if(!data.ShippingAddress.Tags.IsEmpty())
                    {
                        shippingAddress.Tags = "";
                        foreach (var item in data.ShippingAddress.Tags)
                        {
                            shippingAddress.Tags += item + ",";
                        }
                    }
                    consumerShippingAddressBLL.EditShippingAddress(shippingAddress);
                    res.Msg = "编辑成功！";
                }
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }

            // Unlike most operations here, the result carries no Costtime on any path.
            return res;
        }
        #endregion
        #region CRM-标签相关
        #region 顾问预览专属
        /// <summary>
        /// CRM-获取会员数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data)
        {
            var res = new ResEntity<ResConsumerMainModel>().Create();
            // Verification runs only when the instance field is still null. If an earlier call on
            // the same instance already set it, that head is reused, and its Code decides whether
            // the request continues.
            if (this.client == null)
            {
                this.client = new VerificationHelp().Verification();
            }
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            // Delegates to the private overload with the already-verified head. That overload
            // assigns the head back to the field and runs the advisor-scoped consumer lookup with
            // phone masking.
            res = GetConsumerMainModel(data, client);
            // Overwrites the Costtime set inside the private overload, so the value measured here
            // from this method's own start is what the caller receives.
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        /// <summary>
        /// CRM-返回会员标签列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResListEntity<List<ResConsumerTagMainList>> GetConsumerTagMainList(ReqConsumerModel data)
        {
            var res = new ResListEntity<List<ResConsumerTagMainList>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // Two gates come before the query. The caller must send a UniqueId, and it must
                // equal the WechatId of one of the merchant's advisors returned by
                // ZJCommonInfo.GetResCustomerClerkList. If no advisor matches, FirstOrDefault
                // yields null, IsEmpty is true, and the call ends with an error.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                if (new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId).IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // Converts the request's pagination into the paging object used by the query. When
                // that object is present, the paged query's records value becomes the reported
                // total below.
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                //查询会员
                var entitys = tagMainBLL.GetTagPageList(new
                {
                    customerId = client.CustomerId,
                    consumerTagMainId = data?.ConsumerTagMainId,
                    SearchString = data.SearchString,
                    customizationMark = data?.CustomizationMark,
                }.ToJson(), pagination).ToList();
                // The tag rows from GetTagPageList are returned as they are, filtered by merchant,
                // optional tag id, search text and the customization flag from the request.
                res.Data = entitys;
                // With pagination, RecordCount is the pagination's records value, so it can exceed
                // the rows on this page; without it, RecordCount is the number of rows returned.
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : entitys.Count();
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        /// <summary>
        /// CRM-返回会员标签详情
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<ResConsumerTagMain> GetConsumerTagMainModel(ReqConsumerModel data)
        {
            var res = new ResEntity<ResConsumerTagMain>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // This operation uses the same UniqueId and advisor gates as
                // GetConsumerTagMainList before looking at the tag id.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                if (new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId).IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                //是否存在该标签
                if (data.ConsumerTagMainId.IsEmpty())
                {
                    // A tag id is required. This early return leaves Costtime unset, unlike the
                    // earlier gates.
                    res.Msg = "标签不存在!";
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }

                // Looks up the tag within the merchant's tags with no paging and takes the first
                // row. An unknown id gives null Data but still reports success.
                var entity = tagMainBLL.GetTagMainPageList(new
                {
                    customerId = client.CustomerId,
                    consumerTagMainId = data.ConsumerTagMainId,
                }.ToJson(), null).FirstOrDefault();

                res.Data = entity;
                res.Msg = "获取成功!";
                res.Code = EnumCode.Ok;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// CRM-编辑/移除会员标签
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EidtConsumerTagMain(ReqConsumerTagMainModel data)
        {

            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                #region 系统赠送的标签不授权修改
                // Tags with SystemMark 1 cannot be changed or deleted. This check runs before the
                // UniqueId and advisor gates, so it applies to every caller.
                if (data?.ConsumerTagMainId.IsNotEmpty() == true && tagMainBLL.GetEntity(data.ConsumerTagMainId)?.SystemMark == 1)
                {
                    res.Msg = "系统标签不可编辑!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                #endregion
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                if (new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId).IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法编辑标签!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // Success code and message are set before the branches. Later error paths replace
                // them, and the delete branch replaces only the message.
                res.Code = EnumCode.Ok;
                res.Msg = "保存成功!";

                #region 删除
                // Deletion needs both DeleteMark 1 and a tag id. The whole request goes to
                // RemoveBatch, and the method returns before any name validation.
                if (data.DeleteMark == 1 && data.ConsumerTagMainId.IsNotEmpty())
                {
                    res.Msg = "删除成功!";
                    tagMainBLL.RemoveBatch(data);
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                #endregion

                #region 校验名称

                // A name is required only when creating, that is when no tag id is given. An edit
                // by id may omit the name.
                if (data.TagMainName.IsEmpty() && data.ConsumerTagMainId.IsEmpty())
                {
                    res.Msg = "标签名称不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                if (data.TagMainName.IsNotEmpty())
                {
                    // The limit counts bytes in Encoding.Default, not characters. Under a code
                    // page that stores each Chinese character in two bytes, 25 Chinese characters
                    // reach the 50-byte limit and a 26th is rejected, while 50 ASCII letters still
                    // pass.
                    if (Encoding.Default.GetBytes(data.TagMainName).Length > 50)
                    {
                        res.Msg = "标签名称不能超过50个字符";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Error;
                        return res;
                    }
                }
                #endregion
                // The existing tag is looked up by id when one is given, otherwise by name within
                // the merchant. Either way the lookup decides below whether this call edits a tag
                // or creates one.
                string queryJson = "";
                //标签不为空
                if (data.ConsumerTagMainId?.IsNotEmpty() == true)
                {
                    // When editing by id, the request must carry either consumer ids to attach or
                    // a non-blank name; a request with neither would have nothing to save.
                    if (!data.ConsumerMainIds.IsNotEmptyList() && !data.TagMainName.Trim().IsNotEmpty())
                    {
                        res.Msg = "标签名称不能为空!";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    queryJson = new
                    {
                        consumerTagMainId = data?.ConsumerTagMainId,
                        customerId = client.CustomerId,
                    }.ToJson();
                }
                else
                {
                    if (data.TagMainName.IsEmpty())
                    {
                        res.Msg = "标签名称不能为空!";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    queryJson = new
                    {
                        customerId = client.CustomerId,
                        tagMainName = data.TagMainName
                    }.ToJson();
                }
                // The first matching tag, or null, decides the branch below. A non-null result
                // means an existing tag is updated and null means a new tag is created, unless an
                // id was supplied.
                var entity = tagMainBLL.GetPageList(null, queryJson).FirstOrDefault();
                /*保存*/
                if (entity != null || data.ConsumerTagMainId.IsNotEmpty())/*修改*/
                {
                    /// 有修改名称资料
                    if (data.TagMainName.IsNotEmpty())
                    {
                        // A new name is applied only when it differs from the stored one. An
                        // unchanged name is rejected as "该标签已存在" unless consumer ids are sent. For
                        // example, creating "VIP" when "VIP" already exists fails without members
                        // but, with members, adds them to the existing tag.
                        if (entity.TagMainName != data.TagMainName)
                        {
                            entity.TagMainName = data.TagMainName;
                        }
                        else
                        {
                            /// 移除影响逻辑,当单纯操作用户时不校验名称是否存在
                            if (!data.ConsumerMainIds.IsNotEmptyList())
                            {
                                res.Msg = "该标签已存在!";
                                res.Costtime = CommonHelper.TimerEnd(timerStart);
                                res.Code = EnumCode.Error;
                                return res;
                            }
                        }
                    }
                }
                else
                {
                    // New tags are capped by the size of the merchant's tag colour list from
                    // ZJCommonInfo.
                    var taglist = new ZJCommonInfo(this.client).GetConsumerTagColorList(null, this.client);
                    // The check is >= 200, so a merchant with 199 tags can add one more and a
                    // merchant with 200 cannot.
                    if (taglist.IsNotEmptyList() && taglist.Count >= 200)
                    {
                        res.Msg = "标签数量已达上限，请先删除部分标签后再新增!";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    // A new tag carries only the merchant's CustomerId and the requested name;
                    // SaveBatch receives it together with the consumer ids.
                    entity = new ConsumerTagMainEntity
                    {
                        CustomerId = client.CustomerId,
                        TagMainName = data?.TagMainName,
                    };
                }
                // Saves the tag and its member list in one call. The cache key removed next is the
                // one used for the merchant's tag colour list, so later reads reload the changed
                // tags.
                tagMainBLL.SaveBatch(entity, data.ConsumerMainIds);

                /*清除缓存*/
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetConsumerTagColorList_" + client.CustomerEnCode);
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }

            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// CRM-移除标签下的会员用户
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity RemoveConsumerTag(ReqConsumerTagMainModel data)
        {

            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // Besides the UniqueId and advisor gates, removal needs a tag id and either
                // consumer ids or DeleteMark 1. With DeleteMark 1 the consumer list may be empty.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                if (new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId).IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法移除用户!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }

                //判断是否存在标签
                if (data.ConsumerTagMainId.IsEmpty())
                {
                    res.Msg = "标签不存在!";
                    res.Code = EnumCode.Error;
                    return res;
                }

                //判断是否存在标签会员数据
                if (!data.ConsumerMainIds.IsNotEmptyList() && data.DeleteMark != 1)
                {
                    res.Msg = "请选择要移除的用户!";
                    res.Code = EnumCode.Error;
                    return res;
                }

                //校验权限顾客
                if (data.CustomerId != client.CustomerId)
                {
                    // Whatever CustomerId the caller sent is replaced with the signed-in
                    // merchant's id before RemoveBatch sees the request.
                    data.CustomerId = client.CustomerId;
                }
                // RemoveBatch receives the whole request, so the tag id, consumer ids, DeleteMark
                // and the corrected CustomerId all reach it. The tag colour cache for the merchant
                // is cleared right after.
                tagMainBLL.RemoveBatch(data);
                res.Msg = "操作成功";

                /*清除缓存*/
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetConsumerTagColorList_" + client.CustomerEnCode);

                // A successful removal is also logged, with the request JSON and the result
                // message.
                Utils.WriteLog(data.ToJson(), new StackTrace().GetFrame(0).GetMethod().Name, res.Msg);
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }

            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }
        /// <summary>
        /// CRM-返回会员列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqConsumerModel data)
        {
            var res = new ResEntity<List<ResConsumerMainModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            //商户授权信息
            var clientEntity = TjCommon.GetUser(this.client);
            try
            {
                //UniqueId专属顾问信息
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // The request passes the first gate with either UniqueId or CustomerClerkId. The
                // advisor itself is still found by comparing WechatId with UniqueId, and a null
                // match ends the call with an error.
                var zjCommonInfo = new ZJCommonInfo(this.client);
                var clerkInfo = zjCommonInfo.GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId);
                //判断是否是顾问
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }

                #region 处理不是前端定义标签（系统标签）

                // If the requested tag id belongs to a system tag, its SystemMark is copied into
                // the request so the query below receives systemMark along with the tag id.
                if (data != null && data.ConsumerTagMainId.IsNotEmpty())
                {
                    var sysList = zjCommonInfo.GetSysConsumerTagList();
                    var sysEntity = sysList.FirstOrDefault(t => t.ConsumerTagMainId == data.ConsumerTagMainId);
                    if (sysEntity.IsNotEmpty())
                    {
                        data.SystemMark = sysEntity.SystemMark.ToInt();
                    }

                }

                #endregion

                // The query is scoped to this advisor's CustomerClerkId and the merchant, and
                // filtered by an excluded tag (OutConsumerTagMainId), the tag, search text and
                // systemMark.
                var pagination = ConvertObject.ComparePage(data?.Pagination);

                // The merchant's tag colour list is passed to the converter along with the rows,
                // so each consumer model is built with the tag colours.
                var tagColorList = zjCommonInfo.GetConsumerTagColorList(null, this.client);
                /*使用老sql防止老数据问题*/
                var datas = ConvertMethod
                    .ResToConsumerMainModel(
                    tagMainBLL.GetConsumerNoTagSortList(new
                {
                    customerClerkId= clerkInfo.CustomerClerkId,
                    customerId = clientEntity.CustomerId,
                    outConsumerTagMainId = data.OutConsumerTagMainId,
                    consumerTagMainId = data.ConsumerTagMainId,
                    SearchString = data.SearchString,
                    systemMark = data?.SystemMark,
                }.ToJson(), pagination)
                , tagColorList)
                .ToList();

                #region  隐藏手机号
                // Phone numbers are masked only when the advisor has a non-empty Attributes value
                // that lacks "ShowConsumerPhoneMark". An advisor with empty Attributes sees full
                // numbers.
                if (clerkInfo != null && !clerkInfo.Attributes.IsEmpty())
                {
                    if (!clerkInfo.Attributes.Contains("ShowConsumerPhoneMark"))
                    {
                        foreach (var item in datas)
                        {
                            if (item.Mobile.IsNotEmpty() && item.Mobile.Length > 3)
                            {
                                // Keeps the first three digits, puts in four asterisks, and drops
                                // characters three through six. For example, "12345678901" becomes
                                // "123****8901", and "12345" becomes "123****" because nothing
                                // follows index 7.
                                item.Mobile = item.Mobile.Substring(0, 3) + "****" + (item.Mobile.Length > 7 ? item.Mobile.Substring(7) : "");
                            }
                        }
                    }
                }
                #endregion
                res.Data = datas;
                // The total comes from the pagination when present, otherwise from the number of
                // converted rows.
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : datas.Count();
                res.Msg = "获取成功!";
                res.Code = EnumCode.Ok;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// CRM-返回会员无标签列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<List<ResConsumerMainModel>> GetResClerkConsumerLinkList(ReqConsumerModel data)
        {
            var res = new ResEntity<List<ResConsumerMainModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                // Same UniqueId and advisor gates as the tag operations. The advisor record is
                // kept so its CustomerClerkId can scope the query.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                var zjCommonInfo = new ZJCommonInfo(this.client);
                // The matched advisor's CustomerClerkId limits the consumer query below to that
                // advisor.
                var clerkInfo = zjCommonInfo.GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId);
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // Paging and the tag colour list follow the same pattern as GetResConsumerList.
                // The data comes from GetConsumerNoTagPageList, filtered by advisor, merchant, tag
                // and search text.
                var pagination = ConvertObject.ComparePage(data?.Pagination);

                var tagColorList = zjCommonInfo.GetConsumerTagColorList(null, this.client);
                /*使用老sql防止老数据问题*/
                var datas = ConvertMethod
                    .ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                    {
                        customerClerkId=clerkInfo.CustomerClerkId,
                        customerId = client.CustomerId,
                        consumerTagMainId = data.ConsumerTagMainId,
                        SearchString = data.SearchString,
                    }.ToJson(), pagination)
                    , tagColorList)
                    .ToList();

                // These rows are returned without the phone masking that GetResConsumerList
                // applies.
                res.Data = datas;
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : datas.Count();
                res.Msg = "获取成功!";
                res.Code = EnumCode.Ok;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }
        #endregion
        #region  CRM-app
        /// <summary>
        /// APP-返回会员列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResListEntity<List<ResConsumerMainModel>> GetConsumerMainList(ReqConsumerModel data)
        {
            var res = new ResListEntity<List<ResConsumerMainModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                // Requires UniqueId, then requires it to match an advisor, whose CustomerClerkId
                // scopes the page query.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                var clerkInfo = new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId);
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                var pagination = ConvertObject.ComparePage(data?.Pagination);
                #region 处理不是前端定义标签（系统标签）

                // Same system-tag handling as GetResConsumerList, using a second ZJCommonInfo
                // instance.
                if (data != null && data.ConsumerTagMainId.IsNotEmpty())
                {
                    var sysList = new ZJCommonInfo(this.client).GetSysConsumerTagList();
                    var sysEntity = sysList.FirstOrDefault(t => t.ConsumerTagMainId == data.ConsumerTagMainId);
                    if (sysEntity.IsNotEmpty())
                    {
                        data.SystemMark = sysEntity.SystemMark.ToInt();
                    }

                }

                #endregion

                // The rows from GetConsumerMainPageList are returned directly, without the tag
                // colour conversion or phone masking used by the other list operations.
                var datas = tagMainBLL.GetConsumerMainPageList(new
                {
                    customerClerkId= clerkInfo.CustomerClerkId,
                    customerId = client.CustomerId,
                    consumerTagMainId = data?.ConsumerTagMainId,
                    SearchString = data.SearchString,
                    systemMark = data?.SystemMark,
                }.ToJson(), pagination).ToList();

                // Data and RecordCount follow the same paged-versus-unpaged rule as the other list
                // operations.
                res.Data = datas;
                res.RecordCount = pagination.IsNotEmpty() ? pagination.records : datas.Count();
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// APP-返回会员信息
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<ResConsumerMainModel> GetConsumerMainModel(ReqConsumerModel data)
        {
            var res = new ResEntity<ResConsumerMainModel>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            // Resolved before the try block, so an exception in TjCommon.GetUser escapes this
            // method instead of becoming an error response.
            var clientEntity = TjCommon.GetUser(this.client);

            try
            {
                // A missing UniqueId is logged as a warning together with the request and the
                // verified head before the error is returned.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ConsumerService.svc；{res.Msg}");
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // A consumer id is required; without one, Data is null.
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }

                //判断是否是顾问
                var clerkInfo = new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId);
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员信息!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Data = null;
                    return res;
                }
                // The consumer is looked up within this merchant and this advisor's
                // CustomerClerkId. A consumer who exists but belongs to another advisor yields
                // null and the "用户数据不存在或未授权手机号" reply.
                var datas = ConvertMethod
                    .ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                    {
                        customerId = clientEntity.CustomerId,
                        customerClerkId = clerkInfo.CustomerClerkId,
                        consumerMainId = data.ConsumerMainId
                    }.ToJson(), null), null)
                    ?.FirstOrDefault();

                //不存在当前用户时，不选择客户编码
                if (datas == null)
                {
                    res.Msg = "用户数据不存在或未授权手机号!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }
                // When the found consumer has no ConsumerCode, its entity is loaded and saved
                // unchanged through SaveEntity, and the model is read again.
                if (datas != null && datas.ConsumerCode.IsEmpty())
                {
                    var consumerEntity = consumerMainBLL.GetEntityByQuery(new { consumerMainId = data.ConsumerMainId }.ToJson());

                    consumerMainBLL.SaveEntity(consumerEntity.ConsumerMainId, consumerEntity);
                    // The second read drops the customerClerkId filter and keeps only merchant and
                    // consumer id, so it does not depend on the advisor link.
                    datas = ConvertMethod
                    .ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                    {
                        customerId = clientEntity.CustomerId,
                        consumerMainId = data.ConsumerMainId
                    }.ToJson(), null), null)
                    ?.FirstOrDefault();
                }
                res.Data = datas;
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }
        /// <summary>
        /// APP-返回会员信息
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        /// <param name="Client">预览调用模式</param>
        private ResEntity<ResConsumerMainModel> GetConsumerMainModel(ReqConsumerModel data,RequestHead<ClientEntity> Client=null)
        {
            // This overload serves the advisor preview path and, unlike the public version, masks
            // the consumer's phone number.
            var res = new ResEntity<ResConsumerMainModel>();
            // When a head is passed, it replaces the instance field, so every later use of
            // this.client in the method, including ZJCommonInfo, works with that head.
            if(Client!=null)
            {
                this.client = Client;
            }
            var timerStart = CommonHelper.TimerStart();
            // Merchant data is read from whichever head the field now holds. This call sits
            // outside the try block, so an exception here leaves the method.
            var clientEntity = TjCommon.GetUser(this.client);
            try
            {
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ConsumerService.svc；{res.Msg}");
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }

                //判断是否是顾问
                var clerkInfo = new ZJCommonInfo(this.client)
                    .GetResCustomerClerkList(new ReqConsumerModel(), this.client)
                    .FirstOrDefault(t => t.WechatId == data.UniqueId);
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员信息!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Data = null;
                    return res;
                }
                // Same advisor-scoped lookup and ConsumerCode follow-up as the public
                // GetConsumerMainModel, except the advisor list is requested with an empty
                // ReqConsumerModel instead of null.
                var datas = ConvertMethod
                    .ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                    {
                        customerId = clientEntity.CustomerId,
                        customerClerkId = clerkInfo.CustomerClerkId,
                        consumerMainId = data.ConsumerMainId
                    }.ToJson(), null), null)
                    ?.FirstOrDefault();

                //不存在当前用户时，不选择客户编码
                if (datas == null)
                {
                    res.Msg = "用户数据不存在或未授权手机号!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }
                if (datas != null && datas.ConsumerCode.IsEmpty())
                {
                    var consumerEntity = consumerMainBLL.GetEntityByQuery(new { consumerMainId = data.ConsumerMainId }.ToJson());

                    consumerMainBLL.SaveEntity(consumerEntity.ConsumerMainId, consumerEntity);
                    datas = ConvertMethod
                    .ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                    {
                        customerId = clientEntity.CustomerId,
                        consumerMainId = data.ConsumerMainId
                    }.ToJson(), null), null)
                    ?.FirstOrDefault();
                }
                #region  隐藏手机号
                // Applies the same masking rule as the list method, to one record.
                if (clerkInfo != null && !clerkInfo.Attributes.IsEmpty())
                {
                    if (!clerkInfo.Attributes.Contains("ShowConsumerPhoneMark"))
                    {
                        // With datas null, the lifted comparison is false and masking is skipped.
                        // For example, a value of length 8 such as "12345678" becomes "123****8".
                        if (datas?.Mobile.Length > 3)
                        {
                            datas.Mobile = datas.Mobile.Substring(0, 3) + "****" + (datas.Mobile.Length > 7 ? datas.Mobile.Substring(7) : "");
                        }
                    }
                }
                #endregion
                res.Data = datas;
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }
        /// <summary>
        /// APP-编辑会员
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditConsumerMainModel(ReqConsumerTagMainModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {

                // Editing requires the UniqueId, a consumer id and an advisor matching the
                // UniqueId, in that order.
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                if (data.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "客户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // One ZJCommonInfo instance is created for the advisor check that follows.
                var zjCommonInfo = new ZJCommonInfo(this.client);
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                //判断是否是顾问
                if (zjCommonInfo.GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId).IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法修改会员信息!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }

                // The remark limit is 200 bytes in Encoding.Default. The message states 100
                // Chinese characters, which matches a code page that stores each such character in
                // two bytes.
                if (data.Remark.IsNotEmpty() && Encoding.Default.GetBytes(data.Remark).Length > 200)
                {
                    res.Msg = "备注不能超过100个汉字";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // A DeleteMark of 1 is reset to 0 before anything is saved.
                if (data.DeleteMark == 1)
                {
                    data.DeleteMark = 0;
                }

                // The stored entity is read by consumer id alone. The existence check on the next
                // line then confirms that the consumer belongs to this merchant.
                var consumerEntity = consumerMainBLL.GetEntityByQuery(new { consumerMainId = data.ConsumerMainId }.ToJson());
                // If the merchant-scoped query finds no consumer, the edit is refused, even when
                // the raw entity above was found.
                if (ConvertMethod.ResToConsumerMainModel(tagMainBLL.GetConsumerNoTagPageList(new
                {
                    customerId = client.CustomerId,
                    consumerMainId = data.ConsumerMainId
                }.ToJson(), null), null)?.FirstOrDefault() == null)
                {
                    res.Msg = "客户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }

                //修改基本信息
                if (consumerEntity != null && consumerEntity.ConsumerMainId.IsNotEmpty())

                {
                    //修改资料
                    if (data.Remark != consumerEntity.Remark || data.Mobile != consumerEntity.Mobile || data.RealName != consumerEntity.RealName)
                    {
                        /*修改允许修改手机号，姓名*/
                        consumerEntity.Remark = data.Remark;
                        // All three fields are overwritten once any one of them differs, so a
                        // field omitted from the request, and therefore null, is cleared in the
                        // stored record.
                        consumerEntity.Mobile = data.Mobile;
                        consumerEntity.RealName = data.RealName;
                        consumerMainBLL.SaveEntity(consumerEntity.ConsumerMainId, consumerEntity);
                        // A changed profile is logged at INFO level with the request JSON.
                        Utils.WriteLog(EnumWritLogType.INFO.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；{res.Msg}");

                    }

                }

                /*修改标签*/
                if (data.Tags.IsNotEmpty())
                {
                    // A non-empty Tags value replaces the consumer's tags through SaveBatch,
                    // scoped by consumer and merchant.
                    new ConsumerTagDetailBLL().SaveBatch(consumerEntity.ConsumerMainId, client.CustomerId, data?.Tags);
                }
                else
                {
                    // An empty Tags value calls RemoveTag for the consumer. Sending no tags is
                    // therefore part of the edit, not something that leaves tags alone.
                    new ConsumerTagDetailBLL().RemoveTag(consumerEntity.ConsumerMainId);
                }
                res.Msg = "保存成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// APP-统计顾问会员数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<ResStatisticConsumerModel> GetStatisticClerkConsumerModel(ReqConsumerModel data)
        {
            var res = new ResEntity<ResStatisticConsumerModel>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            var clientEntity = TjCommon.GetUser(this.client);

            try
            {
                // The first gate accepts either UniqueId or CustomerClerkId. The advisor is then
                // still matched on WechatId equal to UniqueId.
                if (data.UniqueId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Msg = "请求参数异常!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                //判断是否是顾问
                var clerkInfo = new ZJCommonInfo(this.client).GetResCustomerClerkList(null, this.client).FirstOrDefault(t => t.WechatId == data.UniqueId);
                if (clerkInfo.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户非顾问，无法获取会员列表!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // The statistics are computed for this advisor's CustomerClerkId within the
                // merchant, with no paging.
                var datas = tagMainBLL.GetStatisticConsumerModel(new
                {
                    customerClerkId = clerkInfo.CustomerClerkId,
                    customerId = clientEntity.CustomerId,
                }.ToJson(), null);
                res.Data = datas;
                res.Msg = "获取成功!";
                res.Code = EnumCode.Ok;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        #endregion
        #endregion
        #region 优惠券
        #region 获取优惠券活动

        /// <summary>
        /// 普通-返回优惠券活动列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        public ResEntity<List<ActiveCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data)
        {
            var res = new ResEntity<List<ActiveCouponConfigModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；{res.Msg}");
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // A ConditionValue must be sent; it travels with the request to
                // ZJOrderInfoV2.GetCouponMainConfigList.
                if (data.ConditionValue.IsEmpty())
                {
                    res.Msg = "活动方式不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // The coupon configurations come from ZJOrderInfoV2 using the verified head, not
                // from a local business-logic object.
                var orderInfo = new ZJOrderInfoV2(this.client);
                var resData = orderInfo.GetCouponMainConfigList(data, null);
                if (resData.Code != EnumCode.Ok)
                {
                    // This one upstream error code is answered with Code Ok and the authorization
                    // message, with Data left as created, so the caller does not get an error for
                    // it.
                    if(resData.Code == EnumCode.ErrorApi接口升级异常)
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Ok;
                        return res;
                    }
                    // Any other upstream failure passes its code and message through with null
                    // Data. These early returns leave Costtime unset.
                    res.Code = resData.Code;
                    res.Msg = resData.Msg;
                    res.Data = null;
                    return res;
                }
                // 过滤优惠券数据
                var entitys = ConvertMethodV2.ToActiveCouponConfigList(ConvertMethodV2.FilterConsumerTag(resData.Data, data.UniqueId, this.client), this.client);
                // The configurations are first filtered by the caller's consumer tags through
                // FilterConsumerTag, then converted to the response model.
                res.Data = entitys;
                // When filtering changed the count, the filtered count is reported; otherwise the
                // upstream RecordCount is kept. For example, 12 upstream records filtered down to
                // 9 report 9, while 12 left unchanged report 12.
                res.RecordCount = resData.RecordCount != entitys.Count() ? res.Data.Count() : resData.RecordCount;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 普通-领取优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ConsumerCouponConfigModel>> GetCustomerCouponConfigList(ReqCouponModel data)
        {
            var res = new ResEntity<List<ConsumerCouponConfigModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                var result = new ReqActiveCouponModel();
                // The coupon request is mapped onto the activity-coupon request type.
                CommonMethod.Mapper(data, ref result);
                // Pagination is assigned explicitly after the mapping, so the paging settings
                // always reach GetConsumerCouponConfigList from the original request.
                result.Pagination = data.Pagination;
                var entitysData = new ZJOrderInfoV2(this.client).GetConsumerCouponConfigList(result, null);
                if (entitysData.Code != EnumCode.Ok)
                {
                    res.Code = entitysData.Code;
                    res.Msg = entitysData.Msg;
                    res.Data = null;
                    return res;
                }
                // Converts the consumer's coupon rows into response models using the verified
                // head.
                var entitys = ConvertMethodV2.ToConsumerCouponConfigList(entitysData.Data, this.client).ToList();

                // 排序优惠券
                res.Data = entitys.OrderByDescending(t => t.Stackable).ThenByDescending(t => t.ExpirationDate).ToList();
                // The upstream RecordCount is kept even though the rows were reordered here.
                res.RecordCount = entitysData.RecordCount;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 领取优惠券
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity GiveCouponsTask(ReqCouponConfigModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                // A request must name its recipients through UniqueId or ConsumerMainIds, and at
                // least one coupon configuration id.
                if (data.UniqueId.IsEmpty() && !data.ConsumerMainIds.IsNotEmptyList())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "用户不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                if (!data.CouponConfigIds.IsNotEmptyList())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "券不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                #region 领取私聊用户优惠卷
                // When only a UniqueId is given, the consumer is resolved from it, and
                // DistributionType is set to 2. That value selects "领取" rather than "发送" in the
                // ValidDay error message below.
                if (data.UniqueId.IsNotEmpty() && data.ConsumerMainId.IsEmpty())
                {
                    var consumerEntity = consumerMainBLL.GetEntityByQuery(new
                    {
                        uniqueId = data.UniqueId,
                    }.ToJson());
                    if (consumerEntity.IsEmpty() || consumerEntity.ConsumerMainId.IsEmpty())
                    {
                        res.Msg = "用户数据异常，请重新打开应用!";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    data.ConsumerMainId = consumerEntity?.ConsumerMainId;
                    data.DistributionType = 2;
                }
                #endregion
                var couponLogEntitys = new List<CouponLogEntity>();
                var couponEntitys = new List<CouponEntity>();
                //赋值匹配条件
                var resultEntity = new ReqActiveCouponModel();
                CommonMethod.Mapper(data, ref resultEntity);
                // The configuration ids are copied as an array after the mapping. The
                // configurations are then fetched from ZJOrderInfoV2 and filtered by the
                // recipient's consumer tags before coupons are built.
                resultEntity.CouponConfigIds = data.CouponConfigIds.ToArray();
                //获取活动优惠券的券配置信息
                var couponMainConfigList = ConvertMethodV2.FilterConsumerTag(new ZJOrderInfoV2(this.client).GetCouponMainConfigList(resultEntity, null).Data, data.UniqueId, this.client);
                var couponLogEntity = new CouponLogEntity();
                var couponEntity = new CouponEntity();
                /*发送优惠卷*/
                foreach (var item in couponMainConfigList)
                {

                    // Each configuration must be still valid. DateMark 1 needs a ValidTo later
                    // than now, and DateMark 2 needs a ValidDay value; any other DateMark is
                    // rejected as expired. The first failure returns, and since saving happens
                    // only after the loop, no coupon from the request is issued.
                    if (item.DateMark == 1)
                    {
                        if (item.ValidTo.ToDate() <= DateTime.Now)
                        {
                            res.Msg = "优惠券期限小于当前时间,无法领取!";
                            res.Code = EnumCode.Error;
                            res.Costtime = CommonHelper.TimerEnd(timerStart);
                            return res;
                        }
                    }
                    else if (item.DateMark == 2)
                    {
                        if (!item.ValidDay.IsNotEmpty())
                        {
                            res.Msg = $@"优惠券有效天数小于1天，无法{(data.DistributionType == 1 ? "发送" : "领取")}!";
                            res.Code = EnumCode.Error;
                            res.Costtime = CommonHelper.TimerEnd(timerStart);
                            return res;
                        }
                    }
                    else
                    {
                        // Covers every DateMark other than 1 and 2, including an empty one.
                        res.Msg = $@"优惠券已过期!";
                        res.Code = EnumCode.Error;
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        return res;
                    }

                    // A single resolved ConsumerMainId takes priority. ConsumerMainIds is used
                    // only when no single id is present, so sending both issues coupons only to
                    // the single consumer.
                    if (data.ConsumerMainId.IsNotEmpty())
                    {
                        string consumerMainId = data.ConsumerMainId;
                        couponLogEntity = new CouponLogEntity()
                        {
                            CouponConfigId = item.CouponConfigId,
                            CustomerId = client.CustomerId,
                            CreateUserId = consumerMainId
                        };
                        // The coupon takes its CouponLogId from this log entity after Create() has
                        // run on it, so each coupon points at its own log row.
                        couponLogEntity.Create();
                        // For DateMark 1 with a ValidTo, the coupon expires at ValidTo; otherwise
                        // it expires ValidDay days from now. For example, a DateMark 2 config with
                        // ValidDay 7 issued now expires seven days from now.
                        CouponEntity newCouponEntity = new CouponEntity()
                        {
                            ConsumerMainId = consumerMainId,
                            CouponConfigId = item.CouponConfigId,
                            CouponLogId = couponLogEntity.CouponLogId,
                            DiscountType = item.DiscountType,
                            CouponNo = Str.GenUniqueNo0Text(),
                            Amount = item.Amount,
                            Status = 1,
                            UseMark = 0,
                            EnabledMark = 1,
                            DeleteMark = 0,
                            ExpirationMark = 0,
                            ExpirationDate = item.DateMark.IsNotEmpty() && item.DateMark == 1 && item.ValidTo.IsNotEmpty() ? item.ValidTo.ToDate() : DateTime.Now.AddDays(item.ValidDay.ToInt()),
                        };
                        newCouponEntity.CreateUserId = consumerMainId;
                        couponEntity = newCouponEntity;
                        couponEntity.Create();
                        couponLogEntitys.Add(couponLogEntity);
                        couponEntitys.Add(couponEntity);
                    }
                    // 发送,领取新增
                    else if (data.ConsumerMainIds.IsNotEmpty())
                    {
                        // Each listed consumer gets one log row and one coupon per configuration;
                        // for example, 2 configurations and 3 consumers produce 6 of each.
                        foreach (var consumerMainId in data.ConsumerMainIds)
                        {
                            couponLogEntity = new CouponLogEntity()
                            {
                                CouponConfigId = item.CouponConfigId,
                                CustomerId = client.CustomerId,
                                CreateUserId = consumerMainId
                            };
                            couponLogEntity.Create();
                            // This branch picks the expiry from whether both ValidFrom and ValidTo
                            // are set, instead of from DateMark. It stores ValidTo in that case
                            // and otherwise adds ValidDay days to the current time.
                            couponEntity = new CouponEntity()
                            {
                                ConsumerMainId = consumerMainId,
                                CouponConfigId = item.CouponConfigId,
                                CouponLogId = couponLogEntity.CouponLogId,
                                DiscountType = item.DiscountType,
                                CouponNo = Str.GenUniqueNo0Text(),
                                Amount = item.Amount,
                                Status = 1,
                                UseMark = 0,
                                EnabledMark = 1,
                                DeleteMark = 0,
                                ExpirationMark = 0,
                                ExpirationDate = item.ValidFrom.IsNotEmpty() && item.ValidTo.IsNotEmpty() ? item.ValidTo.ToDate() : DateTime.Now.AddDays(item.ValidDay.ToInt()),
                                CreateUserId = consumerMainId
                            };
                            couponEntity.Create();
                            couponLogEntitys.Add(couponLogEntity);
                            couponEntitys.Add(couponEntity);
                        }
                    }
                }
                // All logs and coupons built in the loop are saved together in one call. When the
                // filtered configuration list is empty, empty lists are saved and the reply is
                // still "操作成功!".
                new StoreCouponBLL().SaveBatch(couponLogEntitys, couponEntitys);
                res.Code = EnumCode.Ok;
                res.Msg = "操作成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }
        #endregion
        #region 处理优惠券
        /// <summary>
        /// 使用优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UseCouponTask(ReqCouponModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                //验证数据是否存在
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "用户不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // Sending no coupon ids is not an error: the reply is Ok with "未使用优惠券" and nothing
                // is changed.
                if (!data.CouponIds.IsNotEmpty())
                {
                    res.Msg = "未使用优惠券!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Ok;
                    return res;
                }
                //商户授权信息
                var client = TjCommon.GetUser(this.client);
                // The consumer is resolved from UniqueId. Its ConsumerMainId both scopes the
                // coupon query and serves as the lock key below.
                var consumerEntity = consumerMainBLL.GetEntityByQuery(new
                {
                    uniqueId = data.UniqueId,
                }.ToJson());
                if (consumerEntity.IsEmpty() || consumerEntity.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据异常，请重新打开应用!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                data.ConsumerMainId = consumerEntity?.ConsumerMainId;
                var couponBLL = new StoreCouponBLL();
                var couponEntitys = new List<CouponEntity>();
                var couponOrderEntitys = new List<OrderCouponEntity>();
                var neworderCouponEntity = new OrderCouponEntity();
                // The interned id gives the same string object for equal ids. Requests for the
                // same consumer within this process therefore run the read-check-write below one
                // at a time.
                lock (string.Intern(data.ConsumerMainId))
                {
                    // Only coupons owned by this consumer are returned, so ids belonging to
                    // someone else simply do not appear in the list.
                    couponEntitys = couponBLL.GetPageList(null, new
                    {
                        couponIds = string.Join(",", data.CouponIds),
                        consumerMainId = data.ConsumerMainId
                    }.ToJson()).ToList();
                    // Every coupon is checked before anything is saved. One used, expired or
                    // disabled coupon returns an error, and the in-memory changes to the coupons
                    // already checked are discarded. For example, with two ids where the second is
                    // expired, neither is marked used.
                    foreach (var couponEntity in couponEntitys)
                    {
                        /*判断当前优惠券是否已经被使用*/
                        if (couponEntity.UseMark == 1)
                        {
                            res.Msg = "优惠券已使用!";
                            res.Costtime = CommonHelper.TimerEnd(timerStart);
                            res.Code = EnumCode.Error;
                            return res;
                        }
                        //判断当前优惠券是否有效
                        if (couponEntity.ExpirationDate <= DateTime.Now.ToDate() || couponEntity.EnabledMark != 1)
                        {
                            res.Msg = $@"优惠券已过期，不可使用!";
                            res.Costtime = CommonHelper.TimerEnd(timerStart);
                            res.Code = EnumCode.Error;
                            return res;
                        }
                        // The used flag and modify date are set only in memory here. Each coupon
                        // also gets an order link carrying the request's OrderId.
                        couponEntity.UseMark = 1;
                        couponEntity.ModifyDate = DateTime.Now;
                        neworderCouponEntity = new OrderCouponEntity()
                        {
                            OrderId = data.OrderId,
                            CouponId = couponEntity.CouponId,
                            CreateUserId = data.ConsumerMainId
                        };
                        couponOrderEntitys.Add(neworderCouponEntity);
                    }
                    // Coupons and order links are written together while the lock is still held.
                    couponBLL.UseCoupons(couponEntitys, couponOrderEntitys);
                }
                res.Msg = "操作成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 回收优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity RecoveryCoupon(ReqCouponModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);
                var couponLogBLL = new StoreCouponBLL();
                var couponEntitys = new List<CouponEntity>();
                //验证数据是否存在
                if (data.UniqueId.IsEmpty())
                {
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // As in UseCouponTask, an empty coupon id list returns Ok without changes.
                if (!data.CouponIds.IsNotEmpty())
                {
                    res.Msg = "未使用优惠券!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Ok;
                    return res;
                }


                var consumerEntity = consumerMainBLL.GetEntityByQuery(new
                {
                    uniqueId = data.UniqueId,
                }.ToJson());
                if (consumerEntity.IsEmpty() || consumerEntity.ConsumerMainId.IsEmpty())
                {
                    res.Msg = "用户数据异常，请重新打开应用!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                // Despite the variable name, this loads coupon rows for the given ids that belong
                // to the resolved consumer.
                var couponLogEntitys = couponLogBLL.GetPageList(null, new
                {
                    couponIds = string.Join(",", data.CouponIds),
                    consumerMainId = consumerEntity.ConsumerMainId
                }.ToJson()).ToList();
                // Each returned coupon is set back to unused. A coupon that is expired or disabled
                // is additionally disabled. For example, a used coupon that expired yesterday ends
                // with UseMark 0 and EnabledMark 0.
                foreach (var item in couponLogEntitys)
                {
                    var couponEntity = item;
                    // couponEntity and item refer to the same object, so the later assignments
                    // through either name change the same coupon.
                    item.UseMark = item.UseMark == 1 ? 0 : item.UseMark;

                    // Uses the same expiry rule as UseCouponTask: ExpirationDate at or before
                    // DateTime.Now.ToDate(), or EnabledMark other than 1.
                    if (couponEntity.ExpirationDate <= DateTime.Now.ToDate() || couponEntity.EnabledMark != 1)
                    {
                        item.EnabledMark = 0;
                    }
                    else
                    {
                        item.UseMark = couponEntity.UseMark == 1 ? 0 : couponEntity.UseMark;
                    }
                    // ModifyDate is cleared on every recovered coupon, whereas UseCouponTask sets
                    // it to the current time.
                    couponEntity.ModifyDate = null;
                    couponEntitys.Add(item);
                }
                // Saves the changed coupons with no order links, and the recovery is logged
                // afterwards.
                couponLogBLL.UseCoupons(couponEntitys, null);
                res.Msg = "保存成功!";
                Utils.WriteLog(data.ToJson(), new StackTrace().GetFrame(0).GetMethod().Name, res.Msg);
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }
        #endregion
        #endregion

        #region  推广注册分享
        /// <summary>
        /// 推广注册
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResExtensionReg>> FXExtensionReg(ReqExtensionReg data)
        {
            var res = new ResEntity<List<ResExtensionReg>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);
                var cusMainBLL = new ClientCustomerMainBLL();
                var shareFileBLL = new StoreCommonAPPShareFileBLL();
                // The share templates are chosen by CategoryId.
                var shareFileList = shareFileBLL.GetShareFileList(data.CategoryId);
                var userInfo = cusMainBLL.GetEntity(client.UserId);
                var regList = new List<ResExtensionReg>();
                // Without a user record for client.UserId, the response is returned as created,
                // with no data and no error code set.
                if (userInfo == null)
                {
                    return res;
                }
                var commonInfo = new ZJCommonInfo(this.client);
                // The account PLUS info supplies the mall logo used for the mall categories in the
                // share loop.
                var cusPlusInfo = commonInfo.GetAccountPLUSInfo(null, null).Data;
                // These defaults match the "APPReg" settings. A CategoryId other than the named
                // ones therefore gets the registration paths and links.
                var OssFileUserxx = "WisdomStore/RegShareImg/" + userInfo.EnCode + ".jpg";
                var regUrl = Config.GetValue("UserCenterUrl") + "/" + userInfo.EnCode + "/" + Config.GetValue("ExtensionRegLink");
                var wetChatImgLan = "WisdomStore/RegShareImg/" + userInfo.EnCode;
                var MiniQrCodeImgLan = Config.GetValue("UserCenterUrl") + "/" + userInfo.EnCode + "/" + Config.GetValue("ExtensionRegLink");
                var imgLocalPath = @"\WisdomStore\RegShareImg\";
                // Category-specific values come in two layers: these web settings first, then, for
                // AppId 31 or 32, the overrides in the next block.
                if (data.CategoryId == "APPReg")
                {
                    OssFileUserxx = "WisdomStore/RegShareImg/" + userInfo.EnCode + ".jpg";
                    regUrl = Config.GetValue("UserCenterUrl") + "/" + userInfo.EnCode + "/" + Config.GetValue("ExtensionRegLink");
                    imgLocalPath = @"\WisdomStore\RegShareImg\";
                    wetChatImgLan = "WisdomStore/RegShareImg/" + userInfo.EnCode;
                }
                else if (data.CategoryId == "MiniProMall" || data.CategoryId == "UserMall")
                {
                    //分享二维码链接信息不一致
                    OssFileUserxx = "WisdomStore/UserMallImg/" + userInfo.EnCode + ".jpg";
                    regUrl = Config.GetValue("wechatshopurl") + "/" + userInfo.EnCode;
                    imgLocalPath = @"\WisdomStore\UserMallImg\";
                    wetChatImgLan = "WisdomStore/UserMallImg/" + userInfo.EnCode;
                    MiniQrCodeImgLan = regUrl;
                }
                // For AppId 31 or 32, the registration case points regUrl at a page path, and the
                // mall case clears regUrl. MiniQrCodeImgLan follows regUrl in both cases.
                if (client.AppId.ToInt() == 31 || client.AppId.ToInt() == 32)
                {
                    if (data.CategoryId == "APPReg")
                    {
                        OssFileUserxx = "MiniProReg/" + userInfo.EnCode + ".jpg";
                        regUrl = "pages/register_invitation/index";
                        imgLocalPath = @"\MiniProReg\";
                        wetChatImgLan = "MiniProReg/" + userInfo.EnCode;
                        MiniQrCodeImgLan = regUrl;
                    }
                    else if (data.CategoryId == "MiniProMall" || data.CategoryId == "UserMall")
                    {
                        //分享二维码链接信息不一致
                        OssFileUserxx = "MiniProMall/" + userInfo.EnCode + ".jpg";
                        regUrl = "";
                        imgLocalPath = @"\MiniProMall\";
                        wetChatImgLan = "MiniProMall/" + userInfo.EnCode;
                        MiniQrCodeImgLan = regUrl;
                    }
                }
                // The scene string is built from EnumMiniProCodeType values plus the user's
                // EnCode. The mall branch below replaces it with a different second value.
                var scene = $@"{EnumMiniProCodeType.A01}_{EnumMiniProCodeType.P06},{EnumMiniProCodeType.A02}_{userInfo.EnCode}";
                // The local folder under the application base directory is created on demand and
                // only holds the generated QR image until it is uploaded.
                var imgFilePath = AppDomain.CurrentDomain.BaseDirectory + imgLocalPath;
                if (!Directory.Exists(imgFilePath))
                {
                    Directory.CreateDirectory(imgFilePath);
                }
                // The file name combines a timestamp with four random digits, so two requests in
                // the same instant are unlikely to write the same file.
                var imgName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + Str.GetRandNum(4) + ".jpg";
                string QrCodePath = imgFilePath + "\\" + imgName;
                // For AppId 31 or 32, no local file is made. The code image comes from
                // WxAppletCommon.WxMiniProSceneCode using the merchant's app credentials, and the
                // aliossUrl prefix is removed from the returned address so only the object path
                // remains.
                if (client.AppId.ToInt() == 31 || client.AppId.ToInt() == 32)
                {
                    #region 小程序
                    if (data.CategoryId == "APPReg")
                    {
                        var appInfo = new APPMainBLL().GetEntityByQuery(new { customerId = client.CustomerId, categoryType = 1 }.ToJson());
                        OssFileUserxx = WxAppletCommon.WxMiniProSceneCode(scene, appInfo.AppId, appInfo.AppSecret, regUrl, "").Replace(Config.GetValue("aliossUrl"), "");
                    }
                    else if (data.CategoryId == "MiniProMall" || data.CategoryId == "UserMall")
                    {
                        scene = $@"{EnumMiniProCodeType.A01}_{EnumMiniProCodeType.P01},{EnumMiniProCodeType.A02}_{userInfo.EnCode}";
                        // Mall codes are generated only when PlusMark is 2 and an app record
                        // exists; otherwise the object path stays as set above or is cleared.
                        if (client.PlusMark.ToInt() == 2)
                        {
                            var appInfo = new APPMainBLL().GetEntityByQuery(new { customerId = client.CustomerId, categoryType = 1 }.ToJson());
                            if (appInfo != null)
                            {
                                OssFileUserxx = WxAppletCommon.WxMiniProSceneCode(scene, appInfo.AppId, appInfo.AppSecret, regUrl, "").Replace(Config.GetValue("aliossUrl"), "");
                            }
                        }
                        else
                        {
                            #region  旧逻辑
                            // An empty path here means the watermark added in the share loop
                            // refers to no code image.
                            OssFileUserxx = "";
                            #endregion
                        }
                    }
                    #endregion
                }
                else
                {
                    // For other apps, a QR image of MiniQrCodeImgLan is written locally, uploaded
                    // to OSS under wetChatImgLan, and the local copy is deleted afterwards.
                    ImageTools.GetQrCodeImg(MiniQrCodeImgLan, QrCodePath);
                    Learun.Util.Aliyun.AliOssCode.PutObject(QrCodePath, wetChatImgLan);
                    if (File.Exists(QrCodePath))
                    {
                        File.Delete(QrCodePath);
                    }
                }
                var index = 0;
                #region 分享文件处理
                // Each template is processed on its own. A template whose coordinate JSON or URL
                // fails is silently skipped, and the rest still produce entries.
                foreach (var item in shareFileList)
                {
                    try
                    {
                        var dataInfo = new ResExtensionReg();
                        dataInfo.APPShareFileId = item.APPShareFileId;
                        dataInfo.RegUrl = MiniQrCodeImgLan;
                        dataInfo.Title = item.Title;
                        dataInfo.Description = item.ShareDescription;

                        // A template without its own logo falls back to the configured
                        // WxRegSharpLogo. Otherwise OssImage.i500 is appended to the template
                        // logo.
                        dataInfo.ShareLogo = item.ShareLogo == null ? Config.GetValue("WxRegSharpLogo") : item.ShareLogo + OssImage.i500;
                        if (data.CategoryId == "MiniProMall" || data.CategoryId == "UserMall")
                        {
                            if (cusPlusInfo != null)
                            {
                                // For mall categories with PLUS info, a logo containing "http" is
                                // used as it is; any other logo is treated as an OSS path and
                                // prefixed with aliossUrl.
                                if (!cusPlusInfo.PlusMallLogo.IsEmpty() && cusPlusInfo.PlusMallLogo.IndexOf("http") >= 0)
                                {
                                    dataInfo.ShareLogo = cusPlusInfo.PlusMallLogo.IsEmpty() ? "" : cusPlusInfo.PlusMallLogo;
                                }
                                else
                                {
                                    dataInfo.ShareLogo = cusPlusInfo.PlusMallLogo.IsEmpty() ? "" : Config.GetValue("aliossUrl") + cusPlusInfo.PlusMallLogo + OssImage.i500;
                                }
                            }
                        }
                        // The three values are read from the template's coordinate JSON and kept
                        // both in the response and in the watermark parameter.
                        var FileCoordinateJson = item.FileCoordinateJson.ToJObject();
                        var obj = new FileParameter() { X = FileCoordinateJson["X"].ToInt(), Y = FileCoordinateJson["Y"].ToInt(), P = FileCoordinateJson["P"].ToInt() };
                        dataInfo.FileParameter = obj;
                        // Builds an OSS processing string that overlays the code image at the
                        // template's coordinates. The overlay object path, with its resize
                        // instruction, is Base64-encoded, and '/' and '+' are replaced with '_'
                        // and '-' to give the URL-safe alphabet.
                        var paramer = "?x-oss-process=image/watermark,image_" + Str.Base64Encode(Encoding.UTF8, OssFileUserxx + "?x-oss-process=image/resize,P_" + obj.P).Replace('/', '_').Replace('+', '-') + ",x_" + obj.X + ",y_" + obj.Y;
                        // Template URLs are switched from http to https before the processing
                        // string is appended.
                        dataInfo.FileUrl = item.FileUrl.Replace("http://", "https://") + paramer;
                        regList.Add(dataInfo);
                        index++;
                        // Stops once data.Count entries have been built; for example, Count 3 with
                        // five templates yields three. With Count 0, or a Count above the number
                        // of templates, every template is processed. Skipped templates do not
                        // count.
                        if (index == data.Count)
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion
                // The result is set without a Costtime, which this method never fills.
                res.Data = regList;
                res.RecordCount = regList.Count;
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            return res;
        }
        #endregion
        #region 客户-顾问关系链

        /// <summary>
        /// 获取顾问列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResCustomerClerkModel>> GetCustomerClerkList(ReqClerkConsumerLinkModel data)
        {
            var res = new ResEntity<List<ResCustomerClerkModel>>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                var client = TjCommon.GetUser(this.client);

                var pagin = ConvertObject.ComparePage(data?.Pagination);
                // Sorting by createdate is replaced with a raw ordering: TopMark descending first,
                // then TopDate, or CreateDate when TopDate is null, in the requested direction.
                if (pagin != null && pagin.sidx.ToLower() == "createdate")
                {
                    pagin.sidx = " TopMark DESC,ISNULL(t.TopDate,t.CreateDate) " + pagin.sord + " ";
                }

                // The query is paged first; advisors without a WechatId are then dropped in
                // memory, so a page can hold fewer rows than requested.
                var entitys = customerClerkBLL.GetWcfPageList(pagin, new
                {
                    customerId = client.CustomerId,
                    searchString = data.SearchString,
                }.ToJson()).Where(t => t.WechatId.IsNotEmpty());
                res.Data = entitys.ToList();
                // The total is the pagination's records value from the query, counted before
                // advisors without a WechatId were removed.
                res.RecordCount = pagin.IsNotEmpty() ? pagin.records : entitys.Count();
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }
        /// <summary>
        /// APP-获取顾问信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqClerkConsumerLinkModel data)
        {
            var res = new ResEntity<ResCustomerClerkModel>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                var client = TjCommon.GetUser(this.client);

                if (data.WechatId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    res.Data = null;
                    return res;
                }
                ResCustomerClerkModel entity = new ResCustomerClerkModel();
                // With a CustomerClerkId, the advisor is looked up directly within the merchant.
                // Otherwise the consumer's link record, found with the WechatId as consumerCode,
                // supplies the advisor id.
                if (data.CustomerClerkId.IsNotEmpty())
                {
                    entity = customerClerkBLL.GetWcfPageList(null, new
                    {
                        wechatId = data.WechatId,
                        customerId = client.CustomerId,
                        customerClerkId = data.CustomerClerkId
                    }.ToJson()).FirstOrDefault();
                }
                else
                {
                    // No link record means the consumer has no advisor, and the reply says so
                    // without consulting the advisor table.
                    var linkEntity = consumerLinkBLL.GetWcfPageList(null, new
                    {
                        customerId = client.CustomerId,
                        consumerCode = data.WechatId
                    }.ToJson()).FirstOrDefault();
                    if (linkEntity.IsEmpty())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "未关联专属顾问！"; ;
                        return res;
                    }
                    // This second lookup uses only merchant and the linked advisor id.
                    entity = customerClerkBLL.GetWcfPageList(null, new { customerId = client.CustomerId, customerClerkId = linkEntity.CustomerClerkId }.ToJson()).FirstOrDefault();
                }

                // Either path can end with no advisor, which gives an error with null Data.
                if (entity.IsNotEmpty())
                {
                    res.Data = entity;
                    res.Code = EnumCode.Ok;
                    res.Msg = "获取成功!";
                }
                else
                {
                    res.Data = null;
                    res.Code = EnumCode.Error;
                    res.Msg = "顾问信息异常，请咨询客服！";
                }
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 会员绑定顾问
        /// </summary>
        /// <param name="data"></param>
        public ResEntity SaveCustomerClerkLink(ReqCustomerClerkModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                // The consumer is identified by WechatId, used as uniqueId, so it must be present
                // before any lookup.
                if (data.WechatId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{this.client.ToJson()}；{res.Msg}");
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                var client = TjCommon.GetUser(this.client);
                // The consumer record must exist before it can be linked.
                var consumerMain = consumerMainBLL.GetEntityByQuery(new
                {
                    uniqueId = data.WechatId,
                }.ToJson());
                if (consumerMain.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "顾问信息异常，无法完成关联！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // Binding here only works through an advisor code. A request without EnCode falls
                // to the else branch and fails.
                if (data.EnCode.IsNotEmpty())
                {
                    // The code must match exactly one advisor of the merchant: no match means the
                    // code has expired, and more than one asks for a new code.
                    var customerClerkAll = customerClerkBLL.GetWcfPageList(null, new { enCode = data.EnCode, customerId = client.CustomerId }.ToJson());//会员专属
                    if (!customerClerkAll.IsNotEmptyList())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "此顾问关联码已失效！";
                        return res;
                    }
                    else if(customerClerkAll.Count() != 1)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "此顾问关联码已失效，请重新生成顾问专属码！";
                        return res;
                    }
                    var customerClerkLinkBLL = new ClientCustomerClerkLinkBLL();
                    // A code that already appears in a link record cannot be used again.
                    var customerClerkLink = customerClerkLinkBLL.GetWcfPageList(null, new { enCode = data.EnCode, customerId = client.CustomerId }.ToJson());//会员专属
                    if (customerClerkLink.IsNotEmptyList())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "此顾问码已绑定，无法重复绑定！";
                        return res;
                    }
                    // A consumer who already has a link record cannot bind a second code.
                    var customerClerkConsumerLink = customerClerkLinkBLL.GetWcfPageList(null, new { consumerId = consumerMain.ConsumerMainId, customerId = client.CustomerId }.ToJson());//客户绑定顾问
                    if (customerClerkConsumerLink.IsNotEmptyList())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "您已绑定顾问码，无法重复绑定！";
                        return res;
                    }

                    // An existing consumer–advisor record is reused. Its id is passed on, so the
                    // save below works on that record rather than a new one.
                    var customerClerkConsumer = consumerLinkBLL.GetWcfPageList(null, new
                    {
                        consumerId = consumerMain.ConsumerMainId,
                        customerId = client.CustomerId,
                    }.ToJson()).FirstOrDefault();
                    var clerkEntity = customerClerkAll.FirstOrDefault();
                    // OriginalId keeps the consumer's previous advisor when a record exists,
                    // otherwise the new advisor. For example, a consumer previously with advisor A
                    // binding B's code stores B with OriginalId A.
                    var originalId = customerClerkConsumer != null ? customerClerkConsumer.CustomerClerkId : clerkEntity.CustomerClerkId;
                    // Both the code link and the consumer–advisor link are saved in one call.
                    customerClerkLinkBLL.SaveConsumerLink(new CustomerClerkLinkEntity()
                    {
                        CustomerId = client.CustomerId,
                        CustomerClerkId = clerkEntity.CustomerClerkId,
                        ConsumerId = consumerMain.ConsumerMainId,
                    },
                    new CustomerClerkConsumerLinkEntity()
                    {
                        CustomerClerkConsumerLinkId = customerClerkConsumer?.CustomerClerkConsumerLinkId,
                        CustomerId = client.CustomerId,
                        CustomerClerkId = clerkEntity.CustomerClerkId,
                        ConsumerId = consumerMain.ConsumerMainId,
                        OriginalId = originalId,
                    });

                }
                else
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "顾问信息异常，无法完成关联！";
                    return res;
                }
                // The merchant's cached advisor list is removed so later reads through
                // ZJCommonInfo pick up the new binding.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetCustomerClerkList_" + client.CustomerEnCode);
                res.Code = EnumCode.Ok;
                res.Msg = "关联成功";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        /// <summary>
        /// 普通-关联专属顾问
        /// </summary>
        /// <param name="data"></param>
        public ResEntity AddClerkConsumerLink(ReqClerkConsumerLinkModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                var client = TjCommon.GetUser(this.client);

                // A consumer who already has an advisor link cannot be linked again through this
                // operation.
                var linkEntity = consumerLinkBLL.GetWcfPageList(null, new
                {
                    consumerCode = data.WechatId,
                    customerId = client.CustomerId,
                }.ToJson());
                if (linkEntity.IsNotEmptyList())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "客户已绑定专属顾问，无法重复关联！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // The advisor can be named by id or by code; the id wins when both are sent.
                if (data.CustomerClerkId.IsEmpty() && data.EnCode.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "专属顾问不存在，请切换其他顾问！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // A directly named advisor must exist and have EnabledMark 1.
                if (data.CustomerClerkId.IsNotEmpty())
                {
                    var customerClerkEntity = customerClerkBLL.GetEntity(data.CustomerClerkId);
                    if (customerClerkEntity.IsEmpty() || customerClerkEntity.EnabledMark != 1)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "专属顾问不存在，请切换其他顾问！";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        return res;
                    }
                }
                else if (data.EnCode.IsNotEmpty())
                {
                    // A code lookup takes the first advisor matching enCode, which must also be
                    // enabled.
                    var clerk = customerClerkBLL.GetWcfPageList(null, new { enCode = data.EnCode }.ToJson()).FirstOrDefault();
                    if (clerk.IsEmpty() || clerk.EnabledMark != 1)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "专属顾问不存在，请切换其他顾问！";
                        res.Costtime = CommonHelper.TimerEnd(timerStart);
                        return res;
                    }
                    // The resolved id replaces the request's empty CustomerClerkId so the save
                    // below uses it.
                    data.CustomerClerkId = clerk.CustomerClerkId;
                }
                var consumerMain = consumerMainBLL.GetEntityByQuery(new
                {
                    uniqueId = data.WechatId,
                }.ToJson());
                // A missing consumer record returns Code Ok with an explanatory message, not an
                // error code.
                if (consumerMain.IsEmpty())
                {
                    res.Code = EnumCode.Ok;
                    res.Msg = "客户信息异常，无法完成关联！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                // An empty key is passed to SaveEntity, and OriginalId equals the new advisor,
                // since there is no previous one.
                consumerLinkBLL.SaveEntity("", new CustomerClerkConsumerLinkEntity()
                {
                    CustomerId = client.CustomerId,
                    CustomerClerkId = data.CustomerClerkId,
                    ConsumerId = consumerMain.ConsumerMainId,
                    OriginalId = data.CustomerClerkId
                });
                res.Code = EnumCode.Ok;
                res.Msg = "关联成功";
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }
        /// <summary>
        /// 检查专属顾问关联状态
        /// </summary>
        /// <param name="data"></param>
        public ResValueEntity<int> CheckCustomerClerkConsumerLink(ReqClerkConsumerLinkModel data)
        {
            var res = new ResValueEntity<int>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                var client = TjCommon.GetUser(this.client);
                // The result is encoded in Data: 2 for an advisor, 1 for a linked consumer, 0 for
                // neither, and -1 when an exception occurs.
                if (data.WechatId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }

                // The advisor check runs first, so an advisor who also has a link record still
                // reports 2.
                var clerkEntity = customerClerkBLL.GetWcfPageList(null, new { consumerCode = data.WechatId, customerId = client.CustomerId }.ToJson()).FirstOrDefault();
                if (clerkEntity.IsNotEmpty())
                {
                    res.Data = 2;
                    res.Msg = "该用户为专属顾问！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Ok;
                    return res;
                }
                // A link record found by the WechatId as consumerCode means the consumer already
                // has an advisor.
                var linkEntity = consumerLinkBLL.GetWcfPageList(null, new
                {
                    consumerCode = data.WechatId,
                    customerId = client.CustomerId,
                }.ToJson());
                if (linkEntity.IsNotEmptyList())
                {
                    res.Code = EnumCode.Ok;
                    res.Data = 1;
                    res.Msg = "已关联专属顾问！";
                    return res;
                }
                // Reached only when the caller is neither an advisor nor linked.
                res.Data = 0;
                res.Msg = "未关联专属顾问！";
                res.Code = EnumCode.Ok;
            }
            catch (Exception e)
            {
                // Exceptions also set Data to -1, so callers can tell a failure from the 0 state.
                res.Data = -1;
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        /// <summary>
        /// 添加顾问关联会员
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> AddCustomerClerkConsumerLink(ReqClerkConsumerLinkModel data)
        {
            var res = new ResValueEntity<int>().Create();
            this.client = new VerificationHelp().Verification();
            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }
            var timerStart = CommonHelper.TimerStart();
            try
            {
                var client = TjCommon.GetUser(this.client);
                if (data.WechatId.IsEmpty())
                {
                    res.Msg = "请先完成微信授权!";
                    Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{this.client.ToJson()}；{res.Msg}");
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }

                // As in CheckCustomerClerkConsumerLink, an advisor gets Data 2 and an already
                // linked consumer gets Data 1; neither case writes anything.
                var clerkEntity = customerClerkBLL.GetWcfPageList(null, new { consumerCode = data.WechatId, customerId = client.CustomerId }.ToJson()).FirstOrDefault();
                if (clerkEntity.IsNotEmpty())
                {
                    res.Msg = "该用户为专属顾问！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Ok;
                    res.Data = 2;
                    return res;
                }
                // This local object shadows the static field of the same name for the rest of the
                // method.
                var consumerLinkBLL = new ClientCustomerClerkConsumerLinkBLL();
                var linkEntity = consumerLinkBLL.GetWcfPageList(null, new
                {
                    consumerCode = data.WechatId,
                    customerId = client.CustomerId,
                }.ToJson());
                if (linkEntity.IsNotEmptyList())
                {
                    res.Code = EnumCode.Ok;
                    res.Msg = "已关联专属顾问！";
                    res.Data = 1;
                    return res;
                }
                // A new consumer inherits the advisor of the consumer named by ConsumerCode.
                // Without a ConsumerCode, the else branch returns Data 0.
                if (data.ConsumerCode.IsNotEmpty())
                {
                    // The parent consumer's link record supplies both the advisor and the level.
                    // If the parent has no link record, the call returns Data 0 and asks the
                    // caller to pick an advisor.
                    var consumerLinkEntity = consumerLinkBLL.GetWcfPageList(null, new
                    {
                        customerId = client.CustomerId,
                        consumerCode = data.ConsumerCode,
                    }.ToJson()).FirstOrDefault();
                    if (consumerLinkEntity.IsEmpty())
                    {
                        /*判断专属顾问是否为空*/
                        res.Code = EnumCode.Ok;
                        res.Msg = "上级账号未关联专属顾问，请关联专属顾问！";
                        res.Data = 0;
                        return res;
                    }
                    // The new consumer must already be saved; otherwise Data 3 is returned with
                    // Code Ok.
                    var consumerMain = consumerMainBLL.GetEntityByQuery(new
                    {
                        uniqueId = data.WechatId,
                    }.ToJson());
                    if (consumerMain.IsEmpty())
                    {
                        res.Code = EnumCode.Ok;
                        res.Msg = "客户信息尚未保存，暂无法关联专属顾问！";
                        res.Data = 3;
                        return res;
                    }
                    // The new consumer's advisor link copies the parent's advisor, which also
                    // becomes OriginalId.
                    var customerClerk = new CustomerClerkConsumerLinkEntity()
                    {
                        CustomerId = client.CustomerId,
                        CustomerClerkId = consumerLinkEntity.CustomerClerkId,
                        ConsumerId = consumerMain.ConsumerMainId,
                        OriginalId = consumerLinkEntity.CustomerClerkId
                    };
                    // The parent chain is one level deeper than the parent's; for example, a
                    // parent at level 2 gives 3.
                    var consumerLink = new ConsumerLinkEntity()
                    {
                        CustomerId = client.CustomerId,
                        ParentConsumerId = consumerLinkEntity.ConsumerId,
                        ConsumerId = consumerMain.ConsumerMainId,
                        LevelNums = consumerLinkEntity.LevelNums.ToInt() + 1
                    };
                    // Both the advisor link and the parent link are saved in one call, and Data
                    // becomes 1.
                    consumerLinkBLL.SaveWcfEntity("", customerClerk, consumerLink);
                    res.Code = EnumCode.Ok;
                    res.Msg = "绑定完成！";
                    res.Data = 1;
                }
                else
                {
                    // Without a parent code the reply is Code Ok with Data 0, not an error.
                    res.Msg = "上级顾客信息异常，请关联专属顾问!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Ok;
                    res.Data = 0;
                    return res;
                }
            }
            catch (Exception e)
            {
                res.Code = EnumCode.Error业务参数异常;
                res.Msg = CommonMethod.GetException(e);
                Utils.WriteLog(EnumWritLogType.WARN.ToString(), new StackTrace().GetFrame(0).GetMethod().Name, $@"{data.ToJson()}；client:{client.ToJson()}；ErrMsg=" + e.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);
            return res;
        }

        #endregion

        #region 公用模块服务
        #region APP客户反馈
        /// <summary>
        /// APP客户反馈分类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResFeedbackCategoryList>> GetFeedbackCategoryList(ReqCommFeedbackModel data)
        {
            // Unlike most responses here, this one is not started with Create().
            var res = new ResEntity<List<ResFeedbackCategoryList>>();
            this.client = new VerificationHelp().Verification();

            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // The cache key has no merchant part, so one cached category tree serves every
                // caller.
                var rediskey = $@"ToolWcfService_ZJDataInfo_GetFeedbackCategoryList_";
                List<ResFeedbackCategoryList> GetFeedbackCategoryList = redisCache.GetCache<List<ResFeedbackCategoryList>>(rediskey);
                // A non-empty cached tree is returned without touching the database.
                if (GetFeedbackCategoryList.IsNotEmptyList())
                {
                    res.Data = GetFeedbackCategoryList;
                }
                else
                {
                    var ListResData = new List<ResFeedbackCategoryList>();
                    // Only categories with categoryState 1 are loaded.
                    var FeedbackCategoryList = ((CommonFeedbackCategoryIBLL)new CommonFeedbackCategoryBLL()).GetList(new { categoryState = 1 }.ToJson());
                    if (FeedbackCategoryList.IsNotEmptyList())
                    {
                        int sortlevel = 1;// 第一等级排序
                        //查询第一等级文案
                        var categorys = FeedbackCategoryList.Where(t => t.ParentId.IsEmpty() && t.CategoryLevel == sortlevel);
                        if (categorys.IsNotEmptyList())
                        {
                            //递归排序子元素
                            ListResData = ConvertMethod.ConvertFeedbackCategoryList(categorys, FeedbackCategoryList);
                        }
                    }
                    //添加缓存分类,远程关键字:ToolWcfService_ZJDataInfo_GetFeedbackCategoryList
                    if (ListResData.IsNotEmptyList())
                    {
                        // Only a non-empty tree is cached, for ZJCommonInfo.StaticDataExpireTime
                        // minutes. An empty result leaves Data null and is queried again on the
                        // next call.
                        redisCache.WriteCache(ListResData, rediskey, DateTime.Now.AddMinutes(ZJCommonInfo.StaticDataExpireTime));
                        res.Data = ListResData;
                    }
                }
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                // Errors go through res.Error with the exception text, the request JSON, the
                // verified head and the method name, instead of the log call used by the other
                // regions.
                res.Error(new Exception(e.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 获取用户相对应的反馈记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResFeedbackModel>> GetFeedbackModelList(ReqCommFeedbackModel data)
        {
            var res = new ResEntity<List<ResFeedbackModel>>();
            this.client = new VerificationHelp().Verification();

            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                // The app id from the verified head decides whether a UniqueId is mandatory.
                var appId = Common.StoreCommon.GetCurrAppId(this.client);
                #region 客户反馈接口仅开放在钱袋掌柜
                // Only when appId is 2 does a missing UniqueId stop the call; other apps may list
                // feedback without one.
                if (data.UniqueId.IsEmpty() && appId == 2)
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                #endregion
                #region 查询消费者信息
                if (data.UniqueId.IsNotEmpty())
                {
                    // A UniqueId is turned into a ConsumerMainId through ZJCommonInfo. If that
                    // lookup fails, its message is returned with an error code.
                    var consumerData = new ZJCommonInfo(this.client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, null);

                    if (consumerData.Code != EnumCode.Ok)
                    {
                        res.Msg = consumerData.Msg;
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    var consumerEntity = consumerData.Data;

                    data.ConsumerMainId = consumerEntity.ConsumerMainId;
                }
                #endregion
                // CustomerId is taken from the verified head's Data rather than from
                // TjCommon.GetUser.
                data.CustomerId = this.client?.Data?.CustomerId;
                CommonFeedbackIBLL feedbackBLL = new CommonFeedbackBLL();
                var pagin = ConvertObject.ComparePage(data.Pagination);
                // The whole request, now carrying ConsumerMainId and CustomerId, is serialized as
                // the filter for the paged query.
                var feedbackInfo = feedbackBLL.GetFeedbackModels(data.ToJson(), pagin);
                // With no matching rows, Data stays null while the code is still Ok.
                if (feedbackInfo.IsNotEmptyList())
                {
                    res.Data = feedbackInfo.ToList();
                    res.RecordCount = pagin != null ? pagin.records : res.Data.Count;
                }
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Error(new Exception(e.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 获取反馈详细信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResFeedbackModel> GetFeedbackModel(ReqCommFeedbackModel data)
        {
            var res = new ResEntity<ResFeedbackModel>();
            // The app id is read from the helper's client before verification, because it chooses
            // which verification to run.
            VerificationHelp vf = new VerificationHelp();
            var appId = Common.StoreCommon.GetCurrAppId(vf.client);
            // Verification is used when appId is 2 and Verification2 otherwise, so the two app
            // kinds are checked by different methods.
            this.client = appId == 2 ? vf.Verification() : vf.Verification2();

            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                if (data.FeedbackId.IsEmpty())
                {
                    res.Msg = "查无数据!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                #region 客户反馈接口仅开放在钱袋掌柜
                if (data.UniqueId.IsEmpty() && appId == 2)
                {
                    res.Msg = "请先完成微信授权!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }
                #endregion
                // The feedback row is looked up by id alone.
                var feedbackEntity = new CommonFeedbackBLL().GetEntity(data.FeedbackId);
                if (feedbackEntity.IsEmpty())
                {
                    res.Msg = "查无数据!";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Code = EnumCode.Error;
                    return res;
                }

                ResFeedbackModel resFeedback = new ResFeedbackModel();
                // The feedback entity is mapped onto the response model before the reply fields
                // are added.
                CommonMethod.Mapper(feedbackEntity, ref resFeedback);

                //客户查看
                if (feedbackEntity.ReplyMark != 1)
                {
                    //查询最新回复记录
                    var followEntity = new CommonFeedbackFollowMsgBLL().GetList(new { feedbackId = data.FeedbackId }.ToJson())?.FirstOrDefault();
                    // When ReplyMark is not 1, the reply content and images come from the first
                    // follow-up row returned for this feedback; without any follow-up, the mapped
                    // values stay.
                    if (followEntity != null)
                    {
                        resFeedback.ReplyContent = followEntity.FollowContent;
                        resFeedback.ReplayImageJson = followEntity.ImageJson;
                    }
                }
                res.Data = resFeedback;
                res.Code = EnumCode.Ok;
                res.Msg = "获取成功!";
            }
            catch (Exception e)
            {
                res.Error(new Exception(e.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(timerStart);

            return res;
        }

        /// <summary>
        /// 客户反馈-提交反馈
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity InsertFeedbackModel(ReqFeedbackModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();

            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                // A missing UniqueId returns with only a message set; the code is left as created.
                if (data.UniqueId.IsEmpty())
                {
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Msg = "OpenId 不能为空";
                    return res;
                }
                if (data.FeedbackContent.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "请描述反馈内容！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                #region 保存反馈信息
                FeedbackEntity feedbackEntity = new FeedbackEntity();
                CommonFeedbackBLL feedbackBLL = new CommonFeedbackBLL();
                // The request is mapped into a new feedback entity; ConsumerMainId and CustomerId
                // are filled below only when the mapping left them empty.
                CommonMethod.Mapper(data, ref feedbackEntity);
                // A missing ConsumerMainId is resolved from UniqueId through ZJCommonInfo, and a
                // failed lookup returns its message with an error code.
                if (feedbackEntity.ConsumerMainId.IsEmpty())
                {
                    var consumerData = new ZJCommonInfo(this.client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, null);

                    if (consumerData.Code != EnumCode.Ok)
                    {
                        res.Msg = consumerData.Msg;
                        res.Code = EnumCode.Error;
                        return res;
                    }
                    var consumerEntity = consumerData.Data;

                    feedbackEntity.ConsumerMainId = consumerEntity?.ConsumerMainId;
                }
                // The merchant's CustomerId is used only when the request did not supply one.
                if (feedbackEntity.CustomerId.IsEmpty())
                {
                    feedbackEntity.CustomerId = client.CustomerId;
                }
                // Saved under the mapped FeedbackId, which is empty for a new submission.
                feedbackBLL.SaveEntity(feedbackEntity.FeedbackId, feedbackEntity);
                res.Msg = "保存成功";
                res.Code = EnumCode.Ok;
                #endregion
                res.Costtime = CommonHelper.TimerEnd(timerStart);
            }
            catch (Exception e)
            {
                // The exception and request JSON go to res.Error, and the reply message is then
                // replaced with a fixed storage-error text.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
                res.Msg = "数据存储出错！";
            }

            return res;
        }

        /// <summary>
        /// 客户反馈-跟进反馈
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity FollowFeedbackModel(ReqFeedbackFollowModel data)
        {
            var res = new ResEntity().Create();
            this.client = new VerificationHelp().Verification();

            //签名验证
            if (this.client.Code != 0) { res.Error(client); return res; }

            var timerStart = CommonHelper.TimerStart();
            try
            {
                //商户授权信息
                var client = TjCommon.GetUser(this.client);

                // A missing FeedbackId returns with only a message; the code is left as created.
                if (data.FeedbackId.IsEmpty())
                {
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    res.Msg = "反馈ID 不能为空";
                    return res;
                }
                if (data.FollowContent.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "跟进回复内容不能为空！";
                    res.Costtime = CommonHelper.TimerEnd(timerStart);
                    return res;
                }
                #region 保存跟进反馈信息
                FeedbackFollowMsgEntity followEntity = new FeedbackFollowMsgEntity();
                CommonFeedbackFollowMsgBLL feedbackFollowMsgBLL = new CommonFeedbackFollowMsgBLL();
                // The follow-up message is mapped from the request, and defaults are filled below.
                CommonMethod.Mapper(data, ref followEntity);
                // Follow-ups without StaffMark are recorded with StaffMark 1.
                if (followEntity.StaffMark.IsEmpty())
                {
                    followEntity.StaffMark = 1;
                }
                //工作人员进度修改
                FeedbackEntity feedbackEntity = null;
                // When the follow-up carries a FeedbackId, the parent feedback is loaded so its
                // status can be saved together with the message.
                if (followEntity.FeedbackId.IsNotEmpty())
                {
                    feedbackEntity = new CommonFeedbackBLL().GetEntity(followEntity.FeedbackId);

                    // Defaults: StarMode 3 and ReplyMark 1. A ReplyMark of 3 also sets
                    // StaffCompleteMark to 1.
                    if (data.StarMode.IsEmpty())
                    {
                        data.StarMode = 3;
                    }

                    if (data.ReplyMark.IsEmpty())
                    {
                        data.ReplyMark = 1;
                    }
                    if (data.ReplyMark == 3)
                    {
                        feedbackEntity.StaffCompleteMark = 1;
                    }

                    feedbackEntity.StarMode = data.StarMode;
                    feedbackEntity.ReplyMark = data.ReplyMark;
                    feedbackEntity.ReplyDate = DateTime.Now;
                    feedbackEntity.DeleteMark = data.DeleteMark;
                }
                
                // SaveModel receives the follow-up and the updated parent, which is null when no
                // FeedbackId was mapped.
                feedbackFollowMsgBLL.SaveModel(followEntity.FollowMsgId, followEntity, feedbackEntity);
                res.Msg = "保存成功";
                res.Code = EnumCode.Ok;
                #endregion
                res.Costtime = CommonHelper.TimerEnd(timerStart);
            }
            catch (Exception e)
            {
                // Same handling as InsertFeedbackModel: the detail goes to res.Error, and the
                // reply shows a fixed storage-error message.
                res.Error(new Exception($"{e.Message };ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
                res.Msg = "数据存储出错！";
            }

            return res;
        }




        #endregion
        #endregion
    }
}
