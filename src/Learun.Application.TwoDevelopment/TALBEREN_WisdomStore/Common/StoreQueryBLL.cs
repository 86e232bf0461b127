/*
 * Generic read, save and delete logic for one store table type T. Reads load rows through a
 * match-all repository predicate, then filter them in memory with the Func that Filter builds from
 * queryJson, and sort and page through Page. The list overloads all end in GetList or
 * GetWcfPageList. Saves choose insert or update by whether keyValue is empty, filling the key and
 * timestamps by reflection, and batch deletes share one transaction.
 */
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
    /// 商城数据的通用查询与保存：queryJson 的每个字段按同名属性过滤（不区分大小写；xxxIds 为逗号分隔的 xxxId 集合；null 与整数 0 视为未给出）
    /// </summary>
    public class StoreQueryBLL<T> where T : class, new()
    {
        /// <summary>
        /// 数据库
        /// </summary>
        protected IRepository BaseRepository()
        {
            // Each call creates a new repository. Transactional methods call BeginTrans on it and
            // use the returned instance.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 主键属性
        /// </summary>
        protected static PropertyInfo KeyProperty
        {
            // Found by reflection on every access: the first public property carrying
            // KeyAttribute, inherited attributes included. It is null when T has none, and then
            // saves set no key.
            get { return typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true)); }
        }

        /// <summary>
        /// 把 queryJson 转为条件：与实体同名（不区分大小写）且有值的字段逐一相等；数组为“其中之一”；
        /// 复数字段（如 productIds）为逗号分隔的多个值；实体无同名字段时 StartDate/EndDate 为创建时间区间；其余字段不参与
        /// </summary>
        public static Func<T, bool> Filter(string queryJson)
        {
            // An empty string yields an empty query, and so a filter that accepts every row.
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var props = typeof(T).GetProperties();
            var createDate = typeof(T).GetProperty("CreateDate");
            var tests = new List<Func<T, bool>>();
            foreach (var field in query.Properties())
            {
                // 未给出的条件：null，以及请求模型中未赋值的整数 0
                if (field.Value == null || field.Value.Type == JTokenType.Null || (field.Value.Type == JTokenType.Integer && (long)field.Value == 0))
                {
                    continue;
                }
                // Arrays keep their non-empty elements, and any one of them may match. Scalars
                // become a one-item list, and booleans read as "1" or "0".
                List<string> values = field.Value.Type == JTokenType.Array
                    ? field.Value.Select(Text).Where(v => v.IsNotEmpty()).ToList()
                    : new List<string> { Text(field.Value) };
                // A blank scalar, or an array with no usable elements, adds no condition.
                if (values.Count == 0 || values[0].IsEmpty())
                {
                    continue;
                }
                // Names match case-insensitively. An exact property match wins over the date and
                // plural rules below, so an entity with its own StartDate property is compared by
                // equality.
                var prop = props.FirstOrDefault(p => string.Equals(p.Name, field.Name, StringComparison.OrdinalIgnoreCase));
                if (prop != null)
                {
                    tests.Add(t => values.Any(v => Same(prop.GetValue(t), v)));
                    continue;
                }
                bool start = field.Name.Equals("StartDate", StringComparison.OrdinalIgnoreCase);
                if (createDate != null && (start || field.Name.Equals("EndDate", StringComparison.OrdinalIgnoreCase)))
                {
                    // Only the first value is used as the bound. Both bounds are inclusive, and
                    // rows with a null CreateDate never pass.
                    DateTime bound = values[0].ToDate();
                    tests.Add(t =>
                    {
                        var d = createDate.GetValue(t) as DateTime?;
                        return d.HasValue && (start ? d.Value >= bound : d.Value <= bound);
                    });
                    continue;
                }
                // Plural rule: when T has ProductId, {"productIds":"p1, p2"} splits and trims to
                // [p1, p2] and keeps rows whose ProductId equals either. Fields that match no rule
                // are ignored.
                if (field.Name.EndsWith("s", StringComparison.OrdinalIgnoreCase))
                {
                    var listProp = props.FirstOrDefault(p => string.Equals(p.Name, field.Name.Substring(0, field.Name.Length - 1), StringComparison.OrdinalIgnoreCase));
                    if (listProp != null)
                    {
                        var list = values.SelectMany(v => v.Split(',')).Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
                        tests.Add(t => list.Any(v => Same(listProp.GetValue(t), v)));
                    }
                }
            }
            // Every test must pass, and with no tests every row is accepted. Each lambda captures
            // its own field's values and property, so one Func serves all rows.
            return t => tests.All(test => test(t));
        }

        private static string Text(JToken token)
        {
            return token.Type == JTokenType.Boolean ? ((bool)token ? "1" : "0") : token.ToString();
        }

        /// <summary>
        /// Compares an entity value with query text according to the value's runtime type. A null
        /// value never matches.
        /// </summary>
        private static bool Same(object field, string value)
        {
            if (field == null)
            {
                return false;
            }
            if (field is bool)
            {
                // true matches "1" or "True" in any case, and false matches "0" or "False".
                return value == ((bool)field ? "1" : "0") || string.Equals(field.ToString(), value, StringComparison.OrdinalIgnoreCase);
            }
            if (field is DateTime)
            {
                // Matches the exact "yyyy-MM-dd HH:mm:ss" text or any value on the same calendar
                // day, so a date-only value matches every time on that day.
                return ((DateTime)field).ToString("yyyy-MM-dd HH:mm:ss") == value || ((DateTime)field).Date == value.ToDate().Date;
            }
            if (field is double || field is decimal || field is float)
            {
                // Numbers compare as decimals, so "12.50" matches 12.5.
                return Convert.ToDecimal(field) == value.ToDecimal();
            }
            // Everything else, integers and enums included, compares as case-insensitive text.
            return string.Equals(field.ToString(), value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 按条件取数据
        /// </summary>
        public virtual IEnumerable<T> GetEntitysByField(Expression<Func<T, bool>> condition, Pagination pagination = null)
        {
            // Pagination goes to the repository here, unlike GetWcfPageList, which pages the
            // loaded list through Page.
            return pagination == null ? BaseRepository().FindList(condition) : BaseRepository().FindList(condition, pagination);
        }

        /// <summary>
        /// 按 queryJson 取列表
        /// </summary>
        public virtual IEnumerable<T> GetList(string queryJson)
        {
            // The repository predicate matches every row, and Filter then runs in memory, so query
            // fields need no SQL translation.
            return BaseRepository().FindList<T>(t => true).Where(Filter(queryJson)).ToList();
        }

        /// <summary>
        /// 按 queryJson 取分页列表（pagination 为空时取全部）
        /// </summary>
        public virtual IEnumerable<T> GetWcfPageList(string queryJson, Pagination pagination = null)
        {
            var list = GetList(queryJson);
            return Page(list, pagination);
        }

        /// <summary>
        /// 按 queryJson 取分页列表（分页参数在前的写法）
        /// </summary>
        public virtual IEnumerable<T> GetWcfPageList(Pagination pagination, string queryJson)
        {
            return GetWcfPageList(queryJson, pagination);
        }

        /// <summary>
        /// 排序分页（PageSort；每页行数为 0 时取全部）
        /// </summary>
        public static List<T> Page(IEnumerable<T> list, Pagination pagination)
        {
            // A null pagination returns everything unsorted. A positive page size pages through
            // PageSort.
            if (pagination == null || pagination.rows > 0)
            {
                return pagination == null ? list.ToList() : PageSort.Page(list, pagination);
            }
            // A page size of 0 or less still sorts by sidx and sord but returns every row as page
            // 1 and reports the total. For example, 37 matching rows give 37 rows and records 37.
            var rows = PageSort.Page(list, new Pagination { sidx = pagination.sidx, sord = pagination.sord, page = 1, rows = int.MaxValue });
            pagination.records = rows.Count;
            return rows;
        }

        /// <summary>
        /// 按 queryJson 取列表
        /// </summary>
        public virtual IEnumerable<T> GetEntitiesByQuery(string queryJson)
        {
            return GetList(queryJson);
        }

        /// <summary>
        /// 按 queryJson 取分页列表（pagination 为空时取全部）
        /// </summary>
        public virtual IEnumerable<T> GetEntitiesByQuery(string queryJson, Pagination pagination)
        {
            return GetWcfPageList(queryJson, pagination);
        }

        /// <summary>
        /// 按 queryJson 取列表
        /// </summary>
        public virtual IEnumerable<T> GetWcfList(string queryJson)
        {
            return GetList(queryJson);
        }

        /// <summary>
        /// 按 queryJson 取分页列表
        /// </summary>
        public virtual IEnumerable<T> GetWcfList(string queryJson, Pagination pagination)
        {
            return GetWcfPageList(queryJson, pagination);
        }

        /// <summary>
        /// 按 queryJson 取分页列表
        /// </summary>
        public virtual IEnumerable<T> GetPageList(Pagination pagination, string queryJson)
        {
            return GetWcfPageList(queryJson, pagination);
        }

        /// <summary>
        /// 按条件取列表
        /// </summary>
        public virtual IEnumerable<T> GetEntityByField(Expression<Func<T, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        /// <summary>
        /// 实体转为返回模型
        /// </summary>
        public static List<TRes> MapList<TRes>(IEnumerable<T> rows) where TRes : new()
        {
            return rows.Select(t =>
            {
                var model = new TRes();
                // Each row becomes a new TRes filled by the Learun Mapper extension. Mapping is
                // eager, into a list.
                Learun.Util.Extensions.Mapper(t, ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 保存实体（主键为空时新增）
        /// </summary>
        public virtual void SaveModel(string keyValue, T entity)
        {
            SaveEntity(keyValue, entity);
        }

        /// <summary>
        /// 保存实体（主键为空时新增）
        /// </summary>
        public virtual void WcfSaveEntity(string keyValue, T entity)
        {
            SaveEntity(keyValue, entity);
        }

        /// <summary>
        /// 按主键取实体
        /// </summary>
        public virtual T GetEntity(string keyValue)
        {
            // An empty key returns null without querying the database.
            if (keyValue.IsEmpty())
            {
                return null;
            }
            return BaseRepository().FindEntity<T>(keyValue);
        }

        /// <summary>
        /// 按 queryJson 取第一个实体
        /// </summary>
        public virtual T GetEntityByQuery(string queryJson)
        {
            // Loads all matches and returns the first in list order, or null.
            return GetList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 保存实体：主键为空时新增（生成主键，填写创建时间），否则按主键修改（填写修改时间；为空的字段不修改）
        /// </summary>
        public virtual void SaveEntity(string keyValue, T entity)
        {
            var key = KeyProperty;
            if (keyValue.IsEmpty())
            {
                // A new key is generated only for a string key that is still empty. A
                // caller-chosen key is kept, and non-string keys are left as they are.
                if (key != null && key.PropertyType == typeof(string) && ((string)key.GetValue(entity)).IsEmpty())
                {
                    key.SetValue(entity, Guid.NewGuid().ToString());
                }
                // CreateDate is filled only when the property exists and is still null.
                SetIfEmpty(entity, "CreateDate", DateTime.Now);
                BaseRepository().Insert(entity);
            }
            else
            {
                if (key != null && key.PropertyType == typeof(string))
                {
                    // keyValue overrides whatever key the entity carries, so the update targets
                    // that row.
                    key.SetValue(entity, keyValue);
                }
                // ModifyDate is written only when it is still null, so an entity already carrying
                // a value keeps it.
                SetIfEmpty(entity, "ModifyDate", DateTime.Now);
                BaseRepository().Update(entity);
            }
        }

        private static void SetIfEmpty(T entity, string name, DateTime value)
        {
            var prop = typeof(T).GetProperty(name);
            // A non-nullable DateTime boxes to a non-null value, so only DateTime? properties are
            // ever filled. A missing, read-only or differently typed property is skipped.
            if (prop != null && prop.CanWrite && prop.GetValue(entity) == null && (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime)))
            {
                prop.SetValue(entity, value);
            }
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
        public virtual void DeleteBatch(string queryJson, List<string> keyValues)
        {
            // All deletes share one transaction: a failure on any key rolls back the earlier ones
            // and rethrows. A null list commits nothing.
            var db = BaseRepository().BeginTrans();
            try
            {
                foreach (var key in keyValues ?? new List<string>())
                {
                    db.Delete<T>(key);
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
