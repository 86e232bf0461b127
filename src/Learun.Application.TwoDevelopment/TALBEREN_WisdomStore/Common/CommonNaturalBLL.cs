using Learun.DataBase.Repository;
using Learun.Util;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 通用保存
    /// </summary>
    public class CommonNaturalBLL<T> where T : class, new()
    {
        /// <summary>
        /// 保存实体：主键为空时新增，否则按主键修改（为空的字段不修改）
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="keyValue">主键值</param>
        public void SaveEntity(T entity, string keyValue = "")
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            if (keyValue.IsEmpty())
            {
                db.Insert(entity);
            }
            else
            {
                PropertyInfo key = typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true));
                if (key != null && key.PropertyType == typeof(string))
                {
                    key.SetValue(entity, keyValue);
                }
                db.Update(entity);
            }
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
