using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CustomerMachineLinkBLL
    {
        /// <summary>
        /// 按 queryJson 获取有效关联：MachineEnCode（设备编号或设备码，不区分大小写）、StoreCustomerId、MachineId
        /// </summary>
        public IEnumerable<CustomerMachineLinkEntity> GetList(string queryJson)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string enCode = query.GetValue("MachineEnCode", StringComparison.OrdinalIgnoreCase)?.ToString();
            var links = db.FindList<CustomerMachineLinkEntity>(t => t.EnabledMark != 0).ToList();
            if (enCode.IsNotEmpty())
            {
                var machineIds = db.FindList<MachineMainEntity>(t => t.EnCode == enCode || t.MachineCode == enCode).Select(t => t.MachineId).ToList();
                links = links.Where(t => machineIds.Contains(t.MachineId)).ToList();
                query.Remove("machineenCode");
                query.Remove("MachineEnCode");
            }
            return links.Where(WisdomStoreBLL<CustomerMachineLinkEntity>.Filter(query.ToString())).ToList();
        }
    }
}
