using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 消息接口
    /// </summary>
    public class MsgServiceInfo
    {
        private TALBEREN.Application.ToolEntity.RequestHead<TALBEREN.Application.ToolEntity.ClientEntity> client;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Client"></param>
        public MsgServiceInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
        }
        /// <summary>
        /// 获取当前时间戳
        /// </summary>
        /// <returns></returns>
        public static string GetTime()
        {
            DateTime timeStampStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TjCommon.DttoInt(default(DateTime?));
            var date = DateTime.Now;
            date = date.ToUniversalTime();
            return ((date.Ticks - 621355968000000000) / 10000).ToString();
        }
        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResMessageModel>> GetMessageModelList(ReqMessageModel data, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            ResEntity<List<ResMessageModel>> res = new ResEntity<List<ResMessageModel>>();
            if (data.Pagination.IsEmpty())
            {
                res.Msg = "请求对象不能为空！";
                res.Code = EnumCode.Error;
                return res;
            }
            var _Seach = TALBEREN.Application.ToolWcfService.Common.ConvertObject.ComparePage(data.Pagination);
            var reqSearch = new
            { 
                TenantId = client.Data.CustomerId,
                pagination = new
                {
                    page = _Seach.page,
                    rows = _Seach.rows,
                    total = 0
                }
            };
            var response = MsgServiceUtil<object>.PostAsAsync<ResMessageApiResult<ResMessageModel>>(reqSearch, "/api/Message/GetMessageList", reqSearch).Result;
            if (response.IsEmpty() || response.Code != 0)
            {
                res.Code = EnumCode.Error;
                res.Msg = "查无数据！";
                return res;
            }
            res.Data = response.Data;
            res.RecordCount = response.Count.ToInt();

            return res;
        }

        /// <summary>
        /// 获取未读消息数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<int> GetUnReadMessageNums(ReqMessageModel data, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            ResValueEntity<int> res = new ResValueEntity<int>();
          
            var reqSearch = new
            {
                TenantId = client.Data.CustomerId
            };
            var response = MsgServiceUtil<object>.PostAsAsync<ResValueEntity<int>>(reqSearch, "/api/Read/GetWaitReadCount", reqSearch).Result;
            if (response.IsEmpty() || response.Code != 0)
            {
                res.Code = EnumCode.Error;
                res.Msg = "查无数据！";
                return res;
            }
            res.Data = response.Data;

            return res;
        }

        /// <summary>
        /// 更新消息已读状态
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpdateMsgReadStatus(ReqUpdateReadStatus data)
        {
            ResEntity res = new ResEntity();

            var response = MsgServiceUtil<object>.PostAsAsync<ResEntity>(data, "/api/Read/UpdateReadStatus", data).Result;
            if (response.IsEmpty() || response.Code != 0)
            {
                res.Code = EnumCode.Error;
                res.Msg = "更新失败！";
                return res;
            }
            if (response.Code == 0)
            {
                res.Msg = "更新成功！";
            }

            return res;
        }

        /// <summary>
        /// mq消息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity PutMsgModel(ReqMqMsgModel data, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            ResEntity res = new ResEntity();
            try
            {
                var response = MsgServiceUtil<object>.LongPostAsAsync<ResEntity>(data, Config.GetValue("MsgStoreUrl") + "/StoreCommon.svc/PushAppMsg", client).Result;
                if (response.Code != 0)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "推送失败！";
                    return res;
                }
                if (response.Code == 0)
                {
                    res.Msg = "更新成功！";
                }
            }
            catch (Exception)
            {

                res.Msg = "推送失败！";
            }

            return res;
        }
    }

    #region 消息http请求接口
    /// <summary>
    /// 消息基类
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public static class MsgServiceUtil<TEntity> where TEntity : new()
    {
        /// <summary>
        /// 主机地址
        /// </summary>
        private static string MsgServiceHost = Config.GetValue("MsgServiceUrl").IsNotEmpty() ? Config.GetValue("MsgServiceUrl") : "https://message-api.example";
        private static System.Net.Http.HttpClient httpLongClient = null;//长用client
        /// <summary>
        /// 获取
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async Task<T> GetAsAsync<T>(TEntity model, string url, bool IsBaseUrl = false)
        {
            try
            {
                var client = HttpClientFactory.Create(new HttpHandler(model.ToJson()));
                var response = await client.GetAsync(IsBaseUrl ? url : MsgServiceHost + url);
                return (await response.Content.ReadAsStringAsync()).ToObject<T>();

            }
            catch (Exception ex)
            {
                Utils.Info("INFO", "ex  ===>>>" + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// post请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static async Task<T> PostAsAsync<T>(TEntity model, string url, object data)
        {
            try
            {
                var client = HttpClientFactory.Create(new HttpHandler(model.ToJson()));
                var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                var response = await client.PostAsync(MsgServiceHost + url, content);
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                if (ex.InnerException.IsNotEmpty())
                {
                    Utils.Info("PostAsAsync", "ex  ===>>>" + ex.InnerException.Message);
                }
                else
                {
                    Utils.Info("PostAsAsync", "ex  ===>>>" + ex.Message);
                }
               
                return JsonConvert.DeserializeObject<T>("");
            }
        }

        /// <summary>
        /// post请求返回列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static async Task<List<T>> PostListAsync<T>(TEntity model, string url, object data)
        {
            var client = HttpClientFactory.Create(new HttpHandler(model.ToJson()));
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
            var response = await client.PostAsync(MsgServiceHost + url, content);
            return JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// 长连接httpcilent get请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async Task<T> LongGetAsAsyncLong<T>(TEntity model, string url, RequestHead<ClientEntity> Client = null)
        {
            try
            {
                if (httpLongClient == null)
                {
                    httpLongClient = HttpClientFactory.Create(new HttpLongHandler(Client));
                }

                var response = await httpLongClient.GetAsync(url);
                return (await response.Content.ReadAsStringAsync()).ToObject<T>();

            }
            catch (Exception ex)
            {
                Utils.Info("LongGetAsAsyncLong", "ex  ===>>>" + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// 长连接httpcilent post请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async Task<T> LongPostAsAsync<T>(TEntity model, string url, RequestHead<ClientEntity> Client = null)
        {
            try
            {
                if (httpLongClient == null)
                {
                    httpLongClient = HttpClientFactory.Create(new HttpLongHandler(Client));
                    Utils.Info("LongPostAsAsync", "浏览记录；" + model.ToJson());
                }
                var content = new StringContent(JsonConvert.SerializeObject(new { data = model }), Encoding.UTF8, "application/json");
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                var response = await httpLongClient.PostAsync(url, content);
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                Utils.Info("INFO", "LongPostAsAsync ex  ===>>>" + ex.Message + ",data:" + model.ToJson());
                throw;
            }
        }
    }



    /// <summary>
    /// 消息http处理程序
    /// </summary>
    public class HttpHandler : DelegatingHandler
    {
        //请求头
        private MsgHeadModel msgHead = new MsgHeadModel();

        /// <summary>
        /// 构造函数
        /// </summary>
        public HttpHandler(string message)
        {
            msgHead.Nonce = Guid.NewGuid().ToString();//生成UUID
            msgHead.Timestamp = MsgServiceInfo.GetTime();
            Sign(message);
        }

        /// <summary>
        /// 消息处理程序
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            System.Threading.CancellationToken cancellationToken)
        {
            BuildAsync(request);

            request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            request.Headers.Add("User-Agent", "C# App");


            return await base.SendAsync(request, cancellationToken);
        }
        /// <summary>
        /// 构造头
        /// </summary>
        /// <param name="request"></param>
        protected void BuildAsync(HttpRequestMessage request)
        {
            request.Headers.Add("Timestamp", msgHead.Timestamp.ToString());
            request.Headers.Add("DbId", msgHead.DbId);//分配key
            request.Headers.Add("Nonce", msgHead.Nonce);
            request.Headers.Add("SignKey", msgHead.SignKey);
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public string Sign(string message)
        {
            try
            {
                string _msg = message.StringToUnicode();
                var Signature = Md5Helper.Hash(msgHead.DbId + msgHead.Nonce + msgHead.Timestamp + _msg);
                msgHead.SignKey = Signature;
                return Signature;
            }
            catch (Exception ex)
            {
                Utils.Info("INFO", ex.Message);
                throw;
            }
        }
    }

    /// <summary>
    /// 消息请求头
    /// </summary>
    public class MsgHeadModel
    {
        /// <summary>
        /// 随机数
        /// </summary>
        public string Nonce { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string Timestamp { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string SignKey { get; set; }

        /// <summary>
        /// 分配门户ID
        /// </summary>
        public string DbId { get; set; } = "ygt";

    }

    #endregion
}
