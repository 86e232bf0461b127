// Stand-in for Learun.DataBase.Repository (Learun framework): PageSort, Learun's sorting and paging by Pagination
// (sidx: one or several comma-separated "Field asc/desc"; sord applies to the last; page/rows; records = count).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Learun.Util;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// 分页排序
    /// </summary>
    public static class PageSort
    {
        /// <summary>
        /// 解析排序：字段名与是否倒序
        /// </summary>
        public static List<KeyValuePair<string, bool>> Parse(Pagination pagination)
        {
            var result = new List<KeyValuePair<string, bool>>();
            if (pagination == null || string.IsNullOrWhiteSpace(pagination.sidx))
                return result;
            var parts = pagination.sidx.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            for (int i = 0; i < parts.Count; i++)
            {
                var words = parts[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string direction = words.Length > 1 ? words[1] : (i == parts.Count - 1 ? pagination.sord : "asc");
                result.Add(new KeyValuePair<string, bool>(words[0], string.Equals(direction, "desc", StringComparison.OrdinalIgnoreCase)));
            }
            return result;
        }

        /// <summary>
        /// 跳过的行数
        /// </summary>
        public static int Offset(Pagination pagination)
        {
            return (Math.Max(pagination.page, 1) - 1) * Math.Max(pagination.rows, 0);
        }

        /// <summary>
        /// 内存中排序并分页，records 设为分页前的行数
        /// </summary>
        public static List<T> Page<T>(IEnumerable<T> rows, Pagination pagination)
        {
            var list = rows.ToList();
            if (pagination == null)
                return list;
            IOrderedEnumerable<T> ordered = null;
            foreach (var sort in Parse(pagination))
            {
                var property = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => string.Equals(p.Name, sort.Key, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
                if (property == null)
                    continue;
                Func<T, object> key = item => property.GetValue(item, null);
                if (ordered == null)
                    ordered = sort.Value ? list.OrderByDescending(key, ValueComparer.Instance) : list.OrderBy(key, ValueComparer.Instance);
                else
                    ordered = sort.Value ? ordered.ThenByDescending(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance);
            }
            IEnumerable<T> sorted = ordered ?? (IEnumerable<T>)list;
            pagination.records = list.Count;
            return sorted.Skip(Offset(pagination)).Take(Math.Max(pagination.rows, 0)).ToList();
        }

        /// <summary>
        /// 值比较：null 在前，字符串按序号比较
        /// </summary>
        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null)
                    return y == null ? 0 : -1;
                if (y == null)
                    return 1;
                if (x is string && y is string)
                    return string.CompareOrdinal((string)x, (string)y);
                return Comparer.Default.Compare(x, y);
            }
        }
    }
}
