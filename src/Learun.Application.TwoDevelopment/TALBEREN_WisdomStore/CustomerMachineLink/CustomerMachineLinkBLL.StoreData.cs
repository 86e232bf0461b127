using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CustomerMachineLinkBLL
    {
        /// <summary>
        /// 设备关联列表：queryJson 的 MachineEncoding（设备码）、StoreCustomerId、MachineId 过滤
        /// </summary>
        public IEnumerable<CustomerMachineLinkEntity> GetList(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            var db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var links = db.FindList<CustomerMachineLinkEntity>(t => true);
            string encoding = query["MachineEncoding"]?.ToString();
            if (encoding.IsNotEmpty())
            {
                var machineIds = db.FindList<MachineMainEntity>(t => t.MachineCode == encoding || t.EnCode == encoding).Select(t => t.MachineId).ToList();
                links = links.Where(t => machineIds.Contains(t.MachineId));
            }
            string storeCustomerId = query["StoreCustomerId"]?.ToString();
            if (storeCustomerId.IsNotEmpty())
            {
                links = links.Where(t => t.StoreCustomerId == storeCustomerId);
            }
            string machineId = query["MachineId"]?.ToString();
            if (machineId.IsNotEmpty())
            {
                links = links.Where(t => t.MachineId == machineId);
            }
            return links.ToList();
        }
    }
}
