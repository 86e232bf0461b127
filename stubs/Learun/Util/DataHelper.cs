// Stand-in for Learun.Util (Learun framework): DataHelper, list to DataTable.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Learun.Util
{
    /// <summary>
    /// 数据转换
    /// </summary>
    public partial class DataHelper
    {
        /// <summary>
        /// 列表转为 DataTable：每个公共属性一列
        /// </summary>
        public static DataTable ListToDataTable<T>(List<T> entitys)
        {
            var dt = new DataTable();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var p in properties)
            {
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                dt.Columns.Add(p.Name, type);
            }
            if (entitys == null)
            {
                return dt;
            }
            foreach (var item in entitys)
            {
                DataRow row = dt.NewRow();
                foreach (var p in properties)
                {
                    row[p.Name] = p.GetValue(item, null) ?? DBNull.Value;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
