using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店购物车（业务员购物车）
    /// </summary>
    public partial interface ClientCartShopIBLL
    {
        /// <summary>
        /// 购物车列表
        /// </summary>
        /// <param name="userId">加购人</param>
        /// <param name="customerEmployeeId">设备（员工）</param>
        /// <param name="cartIds">购物车ID</param>
        /// <param name="uniqueId">会员OpenId</param>
        IEnumerable<CartShopEntity> GetCartList(string userId, string customerEmployeeId, List<string> cartIds, string uniqueId);
        /// <summary>
        /// 保存一条购物车
        /// </summary>
        void SaveEntity(string keyValue, CartShopEntity entity);
        /// <summary>
        /// 批量保存购物车，返回购物车ID
        /// </summary>
        List<string> SaveFormBatch(List<CartShopEntity> list);
        /// <summary>
        /// 删除购物车
        /// </summary>
        string EditWinCart(string customerEmployeeId, List<string> cartIds, string uniqueId);
    }
}
