/*
 * Turns a clerk entity into the service response model, returning null when no clerk has the given
 * ID.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientCustomerClerkBLL
    {
        /// <summary>
        /// 顾问详情
        /// </summary>
        /// <param name="keyValue">顾问ID</param>
        public ResCustomerClerkModel GetWcfEntity(string keyValue)
        {
            var entity = GetEntity(keyValue);
            if (entity == null)
            {
                return null;
            }
            var model = new ResCustomerClerkModel();
            CommonMethod.Mapper(entity, ref model);
            // Set after mapping because the entity's key is named ClientCustomerClerkId while the
            // model exposes CustomerClerkId.
            model.CustomerClerkId = entity.ClientCustomerClerkId;
            return model;
        }
    }
}
