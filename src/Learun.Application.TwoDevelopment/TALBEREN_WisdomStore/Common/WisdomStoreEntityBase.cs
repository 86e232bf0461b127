/*
 * Fills in the key and audit fields of derived entities through reflection, so each entity needs
 * no code of its own for this. Create fills a blank string key with a new Guid and writes the
 * creation time and creator. Modify writes the modification time and modifier. Both write through
 * Set, which skips any field the entity lacks or whose type does not fit the value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 实体基类：新增、修改时填写主键与时间
    /// </summary>
    public abstract class WisdomStoreEntityBase
    {
        /// <summary>
        /// 新增：主键为空时生成Guid，填写创建时间
        /// </summary>
        public void Create()
        {
            // With no user, CreateUserId and CreateUserName are written as null, which overwrites
            // any value already there.
            Create(null, true);
        }

        /// <summary>
        /// 新增：按需生成主键，填写创建时间与创建人
        /// </summary>
        /// <param name="user">当前用户</param>
        /// <param name="isKey">是否生成主键</param>
        public void Create(ClientEntity user, bool isKey)
        {
            if (isKey)
            {
                // Only the first property marked [Key] is used, and only a string key is filled; a
                // key that already has a value is kept.
                PropertyInfo key = GetType().GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true));
                if (key != null && key.PropertyType == typeof(string) && string.IsNullOrEmpty((string)key.GetValue(this, null)))
                    key.SetValue(this, Guid.NewGuid().ToString(), null);
            }
            Set("CreateDate", DateTime.Now);
            Set("CreateUserId", user?.UserId);
            Set("CreateUserName", user?.Nickname);
        }

        /// <summary>
        /// 修改：填写修改时间与修改人
        /// </summary>
        /// <param name="user">当前用户</param>
        public void Modify(ClientEntity user)
        {
            Set("ModifyDate", DateTime.Now);
            Set("ModifyUserId", user?.UserId);
            Set("ModifyUserName", user?.Nickname);
        }

        private void Set(string name, object value)
        {
            PropertyInfo prop = GetType().GetProperty(name);
            // The underlying-type check accepts a DateTime value for a DateTime? property. A value
            // of any other type is skipped without error, and so is a property with no setter.
            if (prop != null && prop.CanWrite && (value == null || prop.PropertyType.IsInstanceOfType(value) || Nullable.GetUnderlyingType(prop.PropertyType) == value.GetType()))
                prop.SetValue(this, value, null);
        }
    }
}
