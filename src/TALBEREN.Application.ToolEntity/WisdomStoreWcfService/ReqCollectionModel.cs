using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 上传浏览记录
    /// </summary>
    public class ReqCollectionModel
    {
        /// <summary>
        /// 浏览的数据（如商品ID）；为空时按下面的分类条件记录
        /// </summary>
        public string DataValue { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public List<string> ClassificationId { get; set; }

        /// <summary>
        /// 款式ID
        /// </summary>
        public List<string> CategoryItemId { get; set; }

        /// <summary>
        /// 材质ID
        /// </summary>
        public List<string> GoldTypeItemId { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        public List<string> TagItemId { get; set; }
    }
}
