/*
 * Records device image-scan log rows and lets them be paged or deleted. Paging and deletion share
 * QueryExpression, so the CustomerId and MachineId filter that limits a listing also limits which
 * ids a delete can reach.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 设备扫描图片记录
    /// </summary>
    public class StoreMachineImgLogBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 新增多条记录
        /// </summary>
        public void InsertListEntity(List<MachineImgLogEntity> list)
        {
            // Null or empty input returns before any repository is created, so nothing is written.
            if (list == null || list.Count == 0)
            {
                return;
            }
            foreach (var item in list)
            {
                // Any id the caller set is replaced, so each inserted row gets a new GUID string.
                item.MachineImgLogId = Guid.NewGuid().ToString();
                // Only a null CreateDate is filled, with local server time; a caller-supplied date
                // is kept.
                item.CreateDate = item.CreateDate ?? DateTime.Now;
            }
            BaseRepository().Insert(list);
        }

        /// <summary>
        /// 分页获取记录
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerId、MachineId</param>
        public IEnumerable<MachineImgLogEntity> GetPageList(Pagination pagination, string queryJson)
        {
            return BaseRepository().FindList(QueryExpression(queryJson), pagination);
        }

        /// <summary>
        /// 查询参数（CustomerId、MachineId）的条件
        /// </summary>
        private static Expression<Func<MachineImgLogEntity, bool>> QueryExpression(string queryJson)
        {
            // Empty query text gives an empty JObject, so both lookups below yield null and no
            // filter is added.
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // Each non-empty parameter adds one And clause to this seed; with no parameters the
            // seed is returned on its own.
            Expression<Func<MachineImgLogEntity, bool>> expression = LinqExtensions.True<MachineImgLogEntity>();

            string customerId = queryParam["CustomerId"]?.ToString();
            if (customerId.IsNotEmpty())
            {
                expression = expression.And(t => t.CustomerId == customerId);
            }
            string machineId = queryParam["MachineId"]?.ToString();
            if (machineId.IsNotEmpty())
            {
                expression = expression.And(t => t.MachineId == machineId);
            }
            return expression;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="ids">记录ID，多个以逗号分隔</param>
        /// <param name="queryJson">所属参数：CustomerId、MachineId（同分页查询），只删除符合的记录</param>
        /// <returns>有记录被删除时为true</returns>
        public bool DeleteEntity(string ids, string queryJson)
        {
            // Example: " a, ,b" becomes ["a","b"] after trimming and dropping blanks; a null or
            // all-blank ids string returns false.
            List<string> idList = (ids ?? "").Split(',').Select(t => t.Trim()).Where(t => t.IsNotEmpty()).ToList();
            if (idList.Count == 0)
            {
                return false;
            }
            IRepository db = BaseRepository();
            // The ids are joined with the CustomerId/MachineId scope, so an id outside that scope
            // is not found and therefore not deleted.
            List<MachineImgLogEntity> list = db.FindList(QueryExpression(queryJson).And(t => idList.Contains(t.MachineImgLogId))).ToList();
            if (list.Count == 0)
            {
                return false;
            }
            db.Delete(list);
            return true;
        }
    }
}
