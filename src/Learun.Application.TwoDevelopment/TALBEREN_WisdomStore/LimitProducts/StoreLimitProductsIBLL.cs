using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动产品配置
    /// </summary>
    public interface StoreLimitProductsIBLL
    {
        /// <summary>
        /// 查询专题的产品配置
        /// </summary>
        /// <param name="queryJson">SpecialMainId</param>
        IEnumerable<LimitProductsEntity> GetList(string queryJson);
        /// <summary>
        /// 批量新增
        /// </summary>
        void InsertEntityList(List<LimitProductsEntity> entities);
        /// <summary>
        /// 批量修改：专题的配置按传入的配置重写
        /// </summary>
        void EditEntityList(List<LimitProductsEntity> entities, string specialMainId);
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="limitProductIds">配置ID</param>
        void DeleteEntityList(List<string> limitProductIds);
    }
}
