using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 采集字典（品类与其包含的分类、款式、材质、标签ID）
    /// </summary>
    [Table("TJ_Collection_CollectionDic")]
    public class CollectionDicEntity
    {
        #region 实体成员
        /// <summary>
        /// 字典ID
        /// </summary>
        [Key]
        public int? DicId { get; set; }
        /// <summary>
        /// 名称（材质品类）
        /// </summary>
        public string DicName { get; set; }
        /// <summary>
        /// 包含的分类、款式、材质、标签ID（逗号分隔）
        /// </summary>
        public string LevelList { get; set; }
        /// <summary>
        /// 门店客户ID（为空时所有门店通用）
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
    }
}
