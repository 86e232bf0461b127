/*
 * Reads store device records, filters and maps them for the service layer, and records device
 * self-checks. GetList and GetResMachineMain turn a JSON string into an AND-ed LINQ condition,
 * adding one test for each non-empty key, and pass it to a new repository. MachineSelfCheck writes
 * the online flag and the check time, then copies both back onto the caller's entity.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店设备
    /// </summary>
    public class MachineMainBLL : MachineMainIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// Passes the caller's condition straight to the repository, with no paging or ordering.
        /// </summary>
        public IEnumerable<MachineMainEntity> GetEntitysByField(Expression<Func<MachineMainEntity, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        public IEnumerable<MachineMainEntity> GetList(string queryJson)
        {
            // An empty queryJson means no filters, so every device row is returned.
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<MachineMainEntity, bool>> expression = LinqExtensions.True<MachineMainEntity>();

            string machineId = queryParam["MachineId"]?.ToString();
            if (machineId.IsNotEmpty())
            {
                expression = expression.And(t => t.MachineId == machineId);
            }
            string machineCode = queryParam["MachineCode"]?.ToString();
            if (machineCode.IsNotEmpty())
            {
                expression = expression.And(t => t.MachineCode == machineCode);
            }
            // 设备登录时传的设备码
            string machineEnCode = queryParam["MachineEnCode"]?.ToString();
            if (machineEnCode.IsNotEmpty())
            {
                // MachineEnCode is tested against the same MachineCode column as MachineCode, so
                // if both keys are sent with different values no row can match.
                expression = expression.And(t => t.MachineCode == machineEnCode);
            }
            string enCode = queryParam["EnCode"]?.ToString();
            if (enCode.IsNotEmpty())
            {
                expression = expression.And(t => t.EnCode == enCode);
            }
            string storeCustomerId = queryParam["StoreCustomerId"]?.ToString();
            if (storeCustomerId.IsNotEmpty())
            {
                expression = expression.And(t => t.StoreCustomerId == storeCustomerId);
            }
            string enabledMark = queryParam["EnabledMark"]?.ToString();
            if (enabledMark.IsNotEmpty())
            {
                // The flag text is converted with ToInt before the comparison, so "1" filters on
                // EnabledMark == 1.
                int mark = enabledMark.ToInt();
                expression = expression.And(t => t.EnabledMark == mark);
            }
            string checkMark = queryParam["CheckMark"]?.ToString();
            if (checkMark.IsNotEmpty())
            {
                int check = checkMark.ToInt();
                expression = expression.And(t => t.CheckMark == check);
            }
            return BaseRepository().FindList(expression);
        }

        /// <summary>
        /// Looks up a single device by its primary key.
        /// </summary>
        public MachineMainEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<MachineMainEntity>(keyValue);
        }

        public void MachineSelfCheck(MachineMainEntity entity)
        {
            // 只修改在线状态和自检时间，其余字段不变
            MachineMainEntity check = new MachineMainEntity
            {
                MachineId = entity.MachineId,
                OnlineMark = 1,
                AutoCheckLastDate = entity.AutoCheckLastDate ?? DateTime.Now
            };
            BaseRepository().Update(check);
            // Copies the saved values back so the caller's entity shows the same online mark and
            // check time that were written.
            entity.OnlineMark = check.OnlineMark;
            entity.AutoCheckLastDate = check.AutoCheckLastDate;
        }

        public IEnumerable<ResMachineMain> GetResMachineMain(Pagination pagination, string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<MachineMainEntity, bool>> expression = LinqExtensions.True<MachineMainEntity>();

            string machineIds = queryParam["MachineIds"]?.ToString();
            if (machineIds.IsNotEmpty())
            {
                // Blank pieces are dropped but the pieces are not trimmed, so "a,,b" gives
                // ["a","b"] while "a, b" keeps " b" with its space.
                List<string> idList = machineIds.Split(',').Where(t => t.IsNotEmpty()).ToList();
                expression = expression.And(t => idList.Contains(t.MachineId));
            }
            // A null pagination returns every matching device; otherwise the repository pages the
            // result.
            IEnumerable<MachineMainEntity> list = pagination == null
                ? BaseRepository().FindList(expression)
                : BaseRepository().FindList(expression, pagination);

            List<ResMachineMain> result = new List<ResMachineMain>();
            foreach (var item in list)
            {
                ResMachineMain res = new ResMachineMain();
                // Mapper fills the ResMachineMain from the entity through the ref parameter, and
                // each mapped item is added to the result list.
                item.Mapper(ref res);
                result.Add(res);
            }
            return result;
        }
    }
}
