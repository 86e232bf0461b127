/*
 * Replaces the style values for the given parameter keys of one special topic with new rows,
 * running the delete and the inserts inside WisdomStoreRepository.InTrans.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动样式：写入活动服务保存的样式
    /// </summary>
    public partial class StoreCustomSpecialStyleBLL
    {
        /// <summary>
        /// 写入活动样式：替换同参数键的原有值
        /// </summary>
        public bool InsertEntity(List<CustomSpecialStyleEntity> entities, string specialMainId, List<string> paramKeys)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                // A null paramKeys becomes an empty list, so the delete matches nothing and the
                // entities are only added.
                var keys = paramKeys ?? new List<string>();
                // Only rows of this topic whose ParamKey is in keys are removed; rows with other
                // keys stay.
                db.Delete<CustomSpecialStyleEntity>(t => t.SpecialMainId == specialMainId && keys.Contains(t.ParamKey));
                foreach (var entity in entities)
                {
                    // Each entity gets a new id and is tied to specialMainId, whatever values it
                    // carried before. entities must not be null.
                    entity.CustomSpecialStyleId = Guid.NewGuid().ToString();
                    entity.SpecialMainId = specialMainId;
                    db.Insert(entity);
                }
            });
            // Returns false when entities is empty, even though the delete still ran.
            return entities.Count > 0;
        }
    }
}
