/*
 * Holds the logged-in store's session and account flags, and stamps audit fields on entities
 * before they are saved. Create and Modify write the creation or modification time together with
 * UserId and Nickname. Create also fills DeleteMark, EnabledMark and an empty string key. Both
 * methods go through SetValue, which writes a property only when the entity has it, can write it,
 * and its type fits the value, so entities without these properties pass through unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 当前登录的门店（缓存在Token下）
    /// </summary>
    public partial class ClientEntity
    {
        public string Token { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 用户编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 门店客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }

        /// <summary>
        /// 门店管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }

        /// <summary>
        /// Written as CreateUserName and ModifyUserName by Create and Modify.
        /// </summary>
        public string Nickname { get; set; }

        public string OnlineMark { get; set; }

        /// <summary>
        /// Token过期时间
        /// </summary>
        public DateTime ExpireTime { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime FailTime { get; set; }

        /// <summary>
        /// 登录的设备
        /// </summary>
        public ResMachineMain Machine { get; set; }

        /// <summary>
        /// 是否展示克重
        /// </summary>
        public int? ShowGoldWeightMark { get; set; }

        /// <summary>
        /// 企业版标识（2 为企业版）
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 执照审核标识（2 为已审核）
        /// </summary>
        public int? LicenseCheckMark { get; set; }

        /// <summary>
        /// 试用标识
        /// </summary>
        public int? PlusTestMark { get; set; }

        /// <summary>
        /// 新增前设置实体的创建信息（有该属性时）：CreateDate、CreateUserId、CreateUserName
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="isKey">是否为空主键生成新的Guid</param>
        public void Create<T>(ref T entity, bool isKey)
        {
            // Each stamp is written only if the property exists, can be written and accepts the
            // value's type, as SetValue checks.
            SetValue(entity, "CreateDate", DateTime.Now);
            SetValue(entity, "CreateUserId", UserId);
            SetValue(entity, "CreateUserName", Nickname);
            // 新增的实体未删除；isKey 时为有效（未设置时）
            if (entity?.GetType().GetProperty("DeleteMark")?.GetValue(entity) == null)
            {
                SetValue(entity, "DeleteMark", 0);
            }
            if (isKey && entity?.GetType().GetProperty("EnabledMark")?.GetValue(entity) == null)
            {
                SetValue(entity, "EnabledMark", 1);
            }
            if (isKey)
            {
                // The key is searched on the compile-time type T, not on the entity's runtime
                // type. Inherited KeyAttribute declarations count.
                PropertyInfo key = typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true));
                // Only a writable string key that is null or empty gets a new Guid. Numeric keys
                // and keys that already have a value are left alone.
                if (key != null && key.PropertyType == typeof(string) && key.CanWrite && string.IsNullOrEmpty((string)key.GetValue(entity)))
                {
                    key.SetValue(entity, Guid.NewGuid().ToString());
                }
            }
        }

        /// <summary>
        /// 修改前设置实体的修改信息（有该属性时）：ModifyDate、ModifyUserId、ModifyUserName
        /// </summary>
        public void Modify<T>(ref T entity)
        {
            // Only the three modification fields are set. DeleteMark, EnabledMark and the key are
            // not touched.
            SetValue(entity, "ModifyDate", DateTime.Now);
            SetValue(entity, "ModifyUserId", UserId);
            SetValue(entity, "ModifyUserName", Nickname);
        }

        private static void SetValue(object entity, string name, object value)
        {
            // GetProperty matches the exact public property name, so "createdate" would not find
            // CreateDate.
            PropertyInfo property = entity?.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            // Unwrapping Nullable lets a DateTime fill a DateTime? property and an int fill an
            // int? property.
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // A value of another type is skipped without error. For example, a CreateDate declared
            // as string keeps its old value, while null is passed through as it is.
            if (value == null || type.IsInstanceOfType(value))
            {
                property.SetValue(entity, value);
            }
        }

    }
}
