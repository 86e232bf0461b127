using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 推送消息请求
    /// </summary>
    public partial class ReqPushMsgModel
    {
        /// <summary>
        /// 接收客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 关联单号
        /// </summary>
        public string OrderId { get; set; }
    }

    /// <summary>
    /// 消息队列消息
    /// </summary>
    public partial class ReqMqMsgModel
    {
        /// <summary>
        /// 是否群发
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// 发送人
        /// </summary>
        public string SendId { get; set; }

        /// <summary>
        /// 接收人
        /// </summary>
        public string ToId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string MsgTitle { get; set; }

        /// <summary>
        /// 类别
        /// </summary>
        public string MsgCategory { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string MsgContent { get; set; }

        /// <summary>
        /// 扩展数据（JSON）
        /// </summary>
        public string ExtensionJson { get; set; }
    }

    /// <summary>
    /// 消息列表请求
    /// </summary>
    public partial class ReqMessageModel
    {
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }

        /// <summary>
        /// 消息类别
        /// </summary>
        public int? CategoryId { get; set; }
    }

    /// <summary>
    /// 消息
    /// </summary>
    public partial class ResMessageModel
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
        /// 已读状态（1 已读）
        /// </summary>
        public int? ReadStatus { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string CreateTime { get; set; }
    }

    /// <summary>
    /// 更新已读请求
    /// </summary>
    public partial class ReqUpdateReadStatus
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 消息ID
        /// </summary>
        public List<string> ReadIds { get; set; }

        /// <summary>
        /// 全部已读
        /// </summary>
        public bool? IsAll { get; set; }
    }

    /// <summary>
    /// 消息服务返回
    /// </summary>
    public partial class ResMessageApiResult<T>
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 总数
        /// </summary>
        public int? Count { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public List<T> Data { get; set; }
    }
}
