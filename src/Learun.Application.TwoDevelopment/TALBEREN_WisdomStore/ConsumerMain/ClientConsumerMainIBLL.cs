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
    }
}
