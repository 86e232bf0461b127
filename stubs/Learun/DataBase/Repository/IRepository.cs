// Stand-in for Learun.DataBase.Repository (Learun framework): IRepository, Learun's repository interface.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// 定义仓储接口
    /// </summary>
    public interface IRepository
    {
        #region 事务
        /// <summary>
        /// 开始事务：之后的操作在同一连接的事务中执行，直到 Commit 或 Rollback
        /// </summary>
        IRepository BeginTrans();
        /// <summary>
        /// 提交事务
        /// </summary>
        void Commit();
        /// <summary>
        /// 回滚事务
        /// </summary>
        void Rollback();
        #endregion

        #region 执行 SQL 语句
        /// <summary>
        /// 执行sql语句（参数写作 @Name 或 :Name）
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <param name="dbParameter">参数对象</param>
        /// <returns>受影响的行数</returns>
        int ExecuteBySql(string strSql, object dbParameter = null);
        #endregion

        #region 对象实体 添加、修改、删除
        /// <summary>
        /// 插入实体数据
        /// </summary>
        int Insert<T>(T entity) where T : class;
        /// <summary>
        /// 批量插入实体数据
        /// </summary>
        int Insert<T>(List<T> entity) where T : class;
        /// <summary>
        /// 删除实体数据（按主键）
        /// </summary>
        int Delete<T>(T entity) where T : class;
        /// <summary>
        /// 批量删除实体数据（按主键）
        /// </summary>
        int Delete<T>(List<T> entity) where T : class;
        /// <summary>
        /// 删除表数据（根据条件）
        /// </summary>
        int Delete<T>(Expression<Func<T, bool>> condition) where T : class, new();
        /// <summary>
        /// 删除表数据（根据主键）
        /// </summary>
        int Delete<T>(object keyValue) where T : class;
        /// <summary>
        /// 更新实体数据（按主键；值为 null 的属性不更新）
        /// </summary>
        int Update<T>(T entity) where T : class;
        /// <summary>
        /// 批量更新实体数据
        /// </summary>
        int Update<T>(List<T> entity) where T : class;
        #endregion

        #region 对象实体 查询
        /// <summary>
        /// 查找一个实体根据主键
        /// </summary>
        T FindEntity<T>(object keyValue) where T : class;
        /// <summary>
        /// 查找一个实体（根据表达式）
        /// </summary>
        T FindEntity<T>(Expression<Func<T, bool>> condition) where T : class, new();
        /// <summary>
        /// 查找一个实体（根据sql；不是查询语句且无参数时按主键查找）
        /// </summary>
        T FindEntity<T>(string strSql, object dbParameter = null) where T : class, new();
        /// <summary>
        /// 获取IQueryable表达式
        /// </summary>
        IQueryable<T> IQueryable<T>(Expression<Func<T, bool>> condition) where T : class, new();
        /// <summary>
        /// 查询列表（获取表所有数据）
        /// </summary>
        IEnumerable<T> FindList<T>() where T : class, new();
        /// <summary>
        /// 查询列表根据表达式
        /// </summary>
        IEnumerable<T> FindList<T>(Expression<Func<T, bool>> condition) where T : class, new();
        /// <summary>
        /// 查询列表根据sql语句
        /// </summary>
        IEnumerable<T> FindList<T>(string strSql) where T : class;
        /// <summary>
        /// 查询列表根据sql语句(带参数)
        /// </summary>
        IEnumerable<T> FindList<T>(string strSql, object dbParameter) where T : class;
        /// <summary>
        /// 查询列表(分页)
        /// </summary>
        IEnumerable<T> FindList<T>(Pagination pagination) where T : class, new();
        /// <summary>
        /// 查询列表(分页)
        /// </summary>
        IEnumerable<T> FindList<T>(Expression<Func<T, bool>> condition, Pagination pagination) where T : class, new();
        /// <summary>
        /// 查询列表(分页)
        /// </summary>
        IEnumerable<T> FindList<T>(string strSql, object dbParameter, Pagination pagination) where T : class;
        #endregion

        #region 数据源 查询
        /// <summary>
        /// 查询数据
        /// </summary>
        DataTable FindTable(string strSql, object dbParameter = null);
        /// <summary>
        /// 查询数据(分页)
        /// </summary>
        DataTable FindTable(string strSql, object dbParameter, Pagination pagination);
        /// <summary>
        /// 获取查询对象（第一行第一列）
        /// </summary>
        object FindObject(string strSql, object dbParameter = null);
        #endregion
    }
}
