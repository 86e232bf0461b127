/*
 * Hands the link's creator and modifier fields to the ClientEntity Create and Modify helpers.
 */
using TALBEREN.Application.ToolEntity;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CommonAPPSkinLinkEntity
    {
        /// <summary>
        /// 新增调用：创建人、创建时间（isKey 为真时生成主键）
        /// </summary>
        public void Create(ClientEntity user, bool isKey)
        {
            // In a class, this cannot be passed by ref, so it is copied into a local first. If the
            // helper replaces the local, this object is unchanged.
            CommonAPPSkinLinkEntity entity = this;
            user.Create(ref entity, isKey);
        }

        /// <summary>
        /// 编辑调用：修改人、修改时间
        /// </summary>
        public void Modify(ClientEntity user)
        {
            CommonAPPSkinLinkEntity entity = this;
            user.Modify(ref entity);
        }
    }
}
