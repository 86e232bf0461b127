using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店与设备的关联
    /// </summary>
    public partial class CustomerMachineLinkBLL : CustomerMachineLinkIBLL
    {
        /// <summary>
        /// 按条件获取关联
        /// </summary>
        public IEnumerable<CustomerMachineLinkEntity> GetEntitysByField(Expression<Func<CustomerMachineLinkEntity, bool>> condition)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(condition);
        }
    
        public IEnumerable<CustomerMachineLinkEntity> GetList(string queryJson)
        {
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            Expression<Func<CustomerMachineLinkEntity, bool>> expression = LinqExtensions.True<CustomerMachineLinkEntity>();

            string storeCustomerId = queryParam["StoreCustomerId"]?.ToString();
            if (storeCustomerId.IsNotEmpty())
            {
                expression = expression.And(t => t.StoreCustomerId == storeCustomerId);
            }
            string machineId = queryParam["MachineId"]?.ToString();
            if (machineId.IsNotEmpty())
            {
                expression = expression.And(t => t.MachineId == machineId);
            }
            string categoryId = queryParam["CategoryId"]?.ToString();
            if (categoryId.IsNotEmpty())
            {
                int category = categoryId.ToInt();
                expression = expression.And(t => t.CategoryId == category);
            }
            string enabledMark = queryParam["EnabledMark"]?.ToString();
            if (enabledMark.IsNotEmpty())
            {
                int mark = enabledMark.ToInt();
                expression = expression.And(t => t.EnabledMark == mark);
            }
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
