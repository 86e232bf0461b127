using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 小程序/公众号主体
    /// </summary>
    public class APPMainBLL : WisdomStoreBLL<APPMainEntity>
    {
        /// <summary>
        /// 按条件取一个主体
        /// </summary>
        public APPMainEntity GetEntityByQuery(string queryJson)
        {
            return GetList(queryJson).FirstOrDefault();
        }
    }
}
