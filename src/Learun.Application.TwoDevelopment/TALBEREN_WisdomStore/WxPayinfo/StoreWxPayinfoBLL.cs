/*
 * Returns the store WeChat Pay settings that are not deleted. Alternative spellings of the app key
 * are folded into APPMainId, and then filters are built from three known keys.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店微信支付配置
    /// </summary>
    public class StoreWxPayinfoBLL : StoreWxPayinfoIBLL
    {
        /// <summary>
        /// 获取配置（未删除的）
        /// </summary>
        /// <param name="queryJson">查询参数：MchId、APPMainId（或 AppMainId、APPId）、StoreCustomerId</param>
        public IEnumerable<WxPayinfoEntity> GetList(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // The JObject indexer is case-sensitive, so each spelling is checked on its own.
            // AppMainId is checked before APPId, so when both are sent AppMainId is used.
            if (query["AppMainId"] != null && query["APPMainId"] == null)
            {
                query["APPMainId"] = query["AppMainId"];
            }
            if (query["APPId"] != null && query["APPMainId"] == null)
            {
                query["APPMainId"] = query["APPId"];
            }
            // Only MchId, APPMainId and StoreCustomerId become filters, and any other keys in the
            // query are ignored. Rows with DeleteMark 1 are always excluded.
            var expression = QueryFilter.Build<WxPayinfoEntity>(query.ToString(), "MchId", "APPMainId", "StoreCustomerId").And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
