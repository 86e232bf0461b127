// Stand-in for Learun.Application.Base.SystemModule (Learun framework): LogEntity, a row of Learun's system log LR_Base_Log.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.Base.SystemModule
{
    /// <summary>
    /// 系统日志
    /// </summary>
    [Table("LR_Base_Log")]
    public class LogEntity
    {
        #region 实体成员
        /// <summary>
        /// 日志主键
        /// </summary>
        [Key]
        public string F_LogId { get; set; }
        /// <summary>
        /// 分类Id 1-登陆2-访问3-操作4-异常
        /// </summary>
        public int? F_CategoryId { get; set; }
        /// <summary>
        /// 来源对象主键
        /// </summary>
        public string F_SourceObjectId { get; set; }
        /// <summary>
        /// 来源日志内容
        /// </summary>
        public string F_SourceContentJson { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? F_OperateTime { get; set; }
        /// <summary>
        /// 操作用户Id
        /// </summary>
        public string F_OperateUserId { get; set; }
        /// <summary>
        /// 操作用户
        /// </summary>
        public string F_OperateAccount { get; set; }
        /// <summary>
        /// 操作类型Id
        /// </summary>
        public string F_OperateTypeId { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public string F_OperateType { get; set; }
        /// <summary>
        /// 系统功能
        /// </summary>
        public string F_Module { get; set; }
        /// <summary>
        /// IP地址
        /// </summary>
        public string F_IPAddress { get; set; }
        /// <summary>
        /// IP地址所在城市
        /// </summary>
        public string F_IPAddressName { get; set; }
        /// <summary>
        /// 主机
        /// </summary>
        public string F_Host { get; set; }
        /// <summary>
        /// 浏览器
        /// </summary>
        public string F_Browser { get; set; }
        /// <summary>
        /// 执行结果状态
        /// </summary>
        public int? F_ExecuteResult { get; set; }
        /// <summary>
        /// 执行结果信息
        /// </summary>
        public string F_ExecuteResultJson { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string F_Description { get; set; }
        /// <summary>
        /// 删除标记
        /// </summary>
        public int? F_DeleteMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? F_EnabledMark { get; set; }
        #endregion
    }
}
