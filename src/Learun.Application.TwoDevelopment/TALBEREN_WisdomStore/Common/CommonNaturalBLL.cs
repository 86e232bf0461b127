namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 通用保存
    /// </summary>
    public class CommonNaturalBLL<T> : StoreQueryBLL<T> where T : class, new()
    {
        /// <summary>
        /// 保存实体：主键为空时新增，否则按主键修改（为空的字段不修改）
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="keyValue">主键值</param>
        public void SaveEntity(T entity, string keyValue = "")
        {
            base.SaveEntity(keyValue, entity);
        }

        /// <summary>
        /// 新增实体
        /// </summary>
        /// <param name="entity">实体</param>
        public void SaveEntity(T entity)
        {
            SaveEntity(entity, null);
        }
    }
}
