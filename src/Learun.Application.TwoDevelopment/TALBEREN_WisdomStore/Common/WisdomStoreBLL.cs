using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 业务基类：按 queryJson 逐字段筛选、按主键增删改查
    /// </summary>
    /// <typeparam name="T">实体</typeparam>
    public abstract class WisdomStoreBLL<T> where T : class, new()
    {
        /// <summary>
        /// 仓储
        /// </summary>
        protected IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        private static PropertyInfo KeyProperty
        {
            get { return typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true)); }
        }

        /// <summary>
        /// queryJson 的筛选条件：与实体同名（不区分大小写）且有值的字段逐一相等；数组为“其中之一”；
        /// StartDate/EndDate 为创建时间区间
        /// </summary>
        public static Func<T, bool> Filter(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var conditions = new List<Func<T, bool>>();
            PropertyInfo createDate = typeof(T).GetProperty("CreateDate");
            foreach (var field in query.Properties())
            {
                JToken value = field.Value;
                if (value == null || value.Type == JTokenType.Null || (value.Type == JTokenType.String && value.ToString() == ""))
                    continue;
                if (createDate != null && (field.Name.Equals("StartDate", StringComparison.OrdinalIgnoreCase) || field.Name.Equals("EndDate", StringComparison.OrdinalIgnoreCase)))
                {
                    DateTime bound = value.ToString().ToDate();
                    bool start = field.Name.Equals("StartDate", StringComparison.OrdinalIgnoreCase);
                    conditions.Add(t =>
                    {
                        var d = createDate.GetValue(t, null) as DateTime?;
                        return d.HasValue && (start ? d.Value >= bound : d.Value <= bound);
                    });
                    continue;
                }
                PropertyInfo prop = typeof(T).GetProperty(field.Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                if (prop == null && field.Name.Length > 1 && field.Name.EndsWith("s", StringComparison.OrdinalIgnoreCase) && value.Type == JTokenType.String)
                {
                    // 复数字段（如 productIds）：逗号分隔的多个值，按单数字段筛选
                    prop = typeof(T).GetProperty(field.Name.Substring(0, field.Name.Length - 1), BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                    value = new JArray(value.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                if (prop == null)
                    continue;
                List<string> wanted = value.Type == JTokenType.Array
                    ? value.Select(v => v.ToString()).ToList()
                    : new List<string> { value.Type == JTokenType.Boolean ? ((bool)value ? "1" : "0") : value.ToString() };
                if (wanted.Count == 0)
                    continue;
                conditions.Add(t =>
                {
                    object v = prop.GetValue(t, null);
                    string text = v is bool b ? (b ? "1" : "0") : v?.ToString();
                    return text != null && wanted.Any(w => string.Equals(w, text, StringComparison.OrdinalIgnoreCase));
                });
            }
            return t => conditions.All(c => c(t));
        }

        /// <summary>
        /// 按 queryJson 获取列表
        /// </summary>
        public virtual IEnumerable<T> GetList(string queryJson)
        {
            return BaseRepository().FindList<T>().Where(Filter(queryJson)).ToList();
        }

        /// <summary>
        /// 按 queryJson 获取列表（可分页）
        /// </summary>
        public virtual IEnumerable<T> GetWcfList(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination);
        }

        /// <summary>
        /// 按 queryJson 分页获取列表
        /// </summary>
        public virtual IEnumerable<T> GetPageList(Pagination pagination, string queryJson)
        {
            return Page(GetList(queryJson), pagination);
        }

        /// <summary>
        /// 按 queryJson 获取列表
        /// </summary>
        public virtual IEnumerable<T> GetWcfPageList(string queryJson)
        {
            return GetList(queryJson);
        }

        /// <summary>
        /// 按 queryJson 分页获取列表
        /// </summary>
        public virtual IEnumerable<T> GetWcfPageList(string queryJson, Pagination pagination)
        {
            return Page(GetList(queryJson), pagination);
        }

        /// <summary>
        /// 按 queryJson 分页获取列表
        /// </summary>
        public virtual IEnumerable<T> GetWcfPageList(Pagination pagination, string queryJson)
        {
            return Page(GetList(queryJson), pagination);
        }

        /// <summary>
        /// 按 queryJson 获取列表（可分页）
        /// </summary>
        public virtual IEnumerable<T> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination);
        }

        /// <summary>
        /// 按 queryJson 获取第一条
        /// </summary>
        public virtual T GetEntityByQuery(string queryJson)
        {
            return GetList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 按主键获取
        /// </summary>
        public virtual T GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<T>(keyValue);
        }

        /// <summary>
        /// 按条件获取
        /// </summary>
        public virtual IEnumerable<T> GetEntityByField(Expression<Func<T, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        /// <summary>
        /// 按条件获取
        /// </summary>
        public virtual IEnumerable<T> GetEntitysByField(Expression<Func<T, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        /// <summary>
        /// 保存：主键为空时新增（生成主键），否则按主键修改
        /// </summary>
        public virtual void SaveEntity(string keyValue, T entity)
        {
            var key = KeyProperty;
            if (keyValue.IsEmpty())
            {
                if (key != null && key.PropertyType == typeof(string) && ((string)key.GetValue(entity, null)).IsEmpty())
                    key.SetValue(entity, Guid.NewGuid().ToString(), null);
                SetIfEmpty(entity, "CreateDate", DateTime.Now);
                BaseRepository().Insert(entity);
            }
            else
            {
                if (key != null && key.PropertyType == typeof(string))
                    key.SetValue(entity, keyValue, null);
                SetIfEmpty(entity, "ModifyDate", DateTime.Now);
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 保存（同 SaveEntity）
        /// </summary>
        public virtual void SaveModel(string keyValue, T entity)
        {
            SaveEntity(keyValue, entity);
        }

        /// <summary>
        /// 保存（同 SaveEntity）
        /// </summary>
        public virtual void WcfSaveEntity(string keyValue, T entity)
        {
            SaveEntity(keyValue, entity);
        }

        /// <summary>
        /// 批量新增
        /// </summary>
        public virtual bool InsertEntity(List<T> entities)
        {
            foreach (var entity in entities)
            {
                SaveEntity(null, entity);
            }
            return true;
        }

        /// <summary>
        /// 按主键删除
        /// </summary>
        public virtual void DeleteEntity(string keyValue)
        {
            BaseRepository().Delete<T>(keyValue);
        }

        /// <summary>
        /// 按主键批量删除
        /// </summary>
        public virtual void DeleteBatch(string userId, List<string> keyValues)
        {
            foreach (var key in keyValues ?? new List<string>())
            {
                DeleteEntity(key);
            }
        }

        /// <summary>
        /// 排序与分页（records 为总数）
        /// </summary>
        protected static IEnumerable<TItem> Page<TItem>(IEnumerable<TItem> list, Pagination pagination)
        {
            var all = list.ToList();
            if (pagination == null)
                return all;
            pagination.records = all.Count;
            var prop = typeof(TItem).GetProperty(pagination.sidx ?? "", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)
                ?? typeof(TItem).GetProperty("SortCode") ?? typeof(TItem).GetProperty("CreateDate");
            IEnumerable<TItem> sorted = all;
            if (prop != null)
            {
                bool desc = string.Equals(pagination.sord, "desc", StringComparison.OrdinalIgnoreCase);
                sorted = desc ? all.OrderByDescending(t => prop.GetValue(t, null)) : all.OrderBy(t => prop.GetValue(t, null));
            }
            int rows = pagination.rows <= 0 ? all.Count : pagination.rows;
            int page = pagination.page <= 0 ? 1 : pagination.page;
            return sorted.Skip((page - 1) * rows).Take(rows).ToList();
        }

        private static void SetIfEmpty(T entity, string name, DateTime value)
        {
            var prop = typeof(T).GetProperty(name);
            if (prop != null && prop.CanWrite && prop.GetValue(entity, null) == null && (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime)))
                prop.SetValue(entity, value, null);
        }
    }
}
