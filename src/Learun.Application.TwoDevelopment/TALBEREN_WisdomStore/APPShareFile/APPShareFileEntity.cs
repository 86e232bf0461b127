using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 推广分享文件
    /// </summary>
    [Table("TJ_WisdomStore_APPShareFile")]
    public partial class APPShareFileEntity
    {
        /// <summary>
        /// 分享文件ID
        /// </summary>
        [Key]
        public string APPShareFileId { get; set; }
        /// <summary>
        /// 分享分类（APPReg、MiniProMall、UserMall）
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string ShareDescription { get; set; }
        /// <summary>
        /// 分享图标
        /// </summary>
        public string ShareLogo { get; set; }
        /// <summary>
        /// 文件地址
        /// </summary>
        public string FileUrl { get; set; }
        /// <summary>
        /// 水印位置（JSON：X、Y、P）
        /// </summary>
        public string FileCoordinateJson { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.APPShareFileId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.APPShareFileId = keyValue;
        }
    }
}
