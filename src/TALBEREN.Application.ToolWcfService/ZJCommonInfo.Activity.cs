using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 公共信息：活动服务用到的专题样式
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 专题样式
        /// </summary>
        public List<ResSpecialStyleMainModel> GetResSpecialStyleMains(string queryJson = "", RequestHead<ClientEntity> Client = null)
        {
            return new StoreSpecialStyleMainBLL().GetStyleMains().Select(t =>
            {
                var model = new ResSpecialStyleMainModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 专题样式明细
        /// </summary>
        public IEnumerable<ResSpecialStyleDetailsModel> GetResSpecialStyleDetails(string queryJson = "", RequestHead<ClientEntity> Client = null)
        {
            return new StoreSpecialStyleMainBLL().GetStyleDetails().Select(t =>
            {
                var model = new ResSpecialStyleDetailsModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }
    }
}
