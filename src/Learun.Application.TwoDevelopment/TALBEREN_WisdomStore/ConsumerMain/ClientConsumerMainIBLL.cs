namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员（消费者）
    /// </summary>
    public interface ClientConsumerMainIBLL
    {
        /// <summary>
        /// 按条件取一个会员
        /// </summary>
        ClientConsumerMainEntity GetEntityByQuery(string queryJson);
        /// <summary>
        /// 保存会员（主键为空新增）
        /// </summary>
        void SaveEntity(string keyValue, ClientConsumerMainEntity entity);
        /// <summary>
        /// 会员及其顾问
        /// </summary>
        System.Collections.Generic.List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResClerkConsumerModel> GetResClerkConsumerList(string queryJson);
        /// <summary>
        /// 一个会员及其顾问
        /// </summary>
        TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResClerkConsumerModel GetResClerkConsumerModel(string queryJson);
        /// <summary>
        /// 按条件取会员
        /// </summary>
        System.Collections.Generic.IEnumerable<ClientConsumerMainEntity> GetList(string queryJson);
    }
}
