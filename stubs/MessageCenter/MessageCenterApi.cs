// Stand-in for the message center (the HTTP message API that MsgServiceInfo calls at MsgServiceUrl):
// stores, lists, counts and marks read a store's messages in its own table of the WisdomStore database.
// The program opens it beside its own services (SiteHost) at /MessageCenterApi.svc.
using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;

namespace MessageCenter
{
    /// <summary>
    /// 消息中心接口
    /// </summary>
    [ServiceContract]
    public interface IMessageCenterApi
    {
        /// <summary>
        /// 消息列表：{TenantId, pagination:{page, rows}}
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "api/Message/GetMessageList", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MessageResult GetMessageList(MessageRequest body);

        /// <summary>
        /// 未读数：{TenantId}
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "api/Read/GetWaitReadCount", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MessageResult GetWaitReadCount(MessageRequest body);

        /// <summary>
        /// 标记已读：{UserId, ReadIds, IsAll}
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "api/Read/UpdateReadStatus", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        MessageResult UpdateReadStatus(MessageRequest body);
    }

    /// <summary>
    /// 消息中心
    /// </summary>
    public class MessageCenterApi : IMessageCenterApi
    {
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        public MessageResult GetMessageList(MessageRequest body)
        {
            string tenantId = body?.TenantId;
            int page = Math.Max(1, body?.pagination?.page ?? 1);
            int rows = Math.Max(1, body?.pagination?.rows ?? 20);
            var list = Db().FindList<MessageCenterMessageEntity>(t => t.TenantId == tenantId).OrderByDescending(t => t.CreateTime).ToList();
            return new MessageResult
            {
                Count = list.Count,
                Data = list.Skip((page - 1) * rows).Take(rows).Select(t => new MessageItem
                {
                    MessageId = t.MessageId,
                    Title = t.Title,
                    Content = t.Content,
                    CategoryId = t.CategoryId,
                    ReadStatus = t.ReadStatus ?? 0,
                    CreateTime = t.CreateTime?.ToString("yyyy-MM-dd HH:mm:ss")
                }).ToList()
            };
        }

        public MessageResult GetWaitReadCount(MessageRequest body)
        {
            string tenantId = body?.TenantId;
            int count = Db().FindList<MessageCenterMessageEntity>(t => t.TenantId == tenantId && t.ReadStatus != 1).Count();
            return new MessageResult { Count = count, Data = count };
        }

        public MessageResult UpdateReadStatus(MessageRequest body)
        {
            string userId = body?.UserId;
            bool isAll = body?.IsAll ?? false;
            List<string> ids = body?.ReadIds ?? new List<string>();
            var unread = Db().FindList<MessageCenterMessageEntity>(t => t.TenantId == userId && t.ReadStatus != 1)
                .Where(t => isAll || ids.Contains(t.MessageId)).ToList();
            foreach (var message in unread)
            {
                Db().Update(new MessageCenterMessageEntity { MessageId = message.MessageId, ReadStatus = 1 });
            }
            return new MessageResult { Count = unread.Count, Data = unread.Count };
        }
    }

    /// <summary>
    /// 消息中心请求
    /// </summary>
    public class MessageRequest
    {
        /// <summary>
        /// 门店客户ID（列表、未读数）
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public MessagePage pagination { get; set; }

        /// <summary>
        /// 门店客户ID（标记已读）
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 标记已读的消息ID
        /// </summary>
        public List<string> ReadIds { get; set; }

        /// <summary>
        /// 全部已读
        /// </summary>
        public bool? IsAll { get; set; }
    }

    /// <summary>
    /// 分页
    /// </summary>
    public class MessagePage
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int? page { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        public int? rows { get; set; }
    }

    /// <summary>
    /// 消息中心返回（Code 0 为成功）
    /// </summary>
    [KnownType(typeof(List<MessageItem>))]
    public class MessageResult
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Msg { get; set; } = "OK";

        /// <summary>
        /// 总数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 数据（消息列表或数量）
        /// </summary>
        public object Data { get; set; }
    }

    /// <summary>
    /// 消息
    /// </summary>
    public class MessageItem
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 类别
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 已读（1）
        /// </summary>
        public int ReadStatus { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string CreateTime { get; set; }
    }

    /// <summary>
    /// 消息中心的消息
    /// </summary>
    [Table("MessageCenter_Message")]
    public class MessageCenterMessageEntity
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        [Key]
        public string MessageId { get; set; }

        /// <summary>
        /// 接收的门店客户ID
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 类别（1 系统通知，2 营销消息）
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 已读（1）
        /// </summary>
        public int? ReadStatus { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
