// Stand-in for zbs_Client_References.IZhaoJinCommonServiceReference (the ERP's common WCF service reference): ICommon and CommonClient, answered from the ERP's account table in the local database.
using Learun.DataBase.Repository;
using Learun.Util;
using System.Linq;

namespace zbs_Client_References.IZhaoJinCommonServiceReference
{
    /// <summary>
    /// ERP 公共服务
    /// </summary>
    public interface ICommon
    {
        /// <summary>
        /// 获取企业账号信息
        /// </summary>
        ResEntityOfResGetWinAccountPLUSInfo GetAccountPLUSInfo(ReqWinAccountPLUSInfo data);
    }

    /// <summary>
    /// ERP 公共服务客户端
    /// </summary>
    public partial class CommonClient : ICommon
    {
        private static IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按客户ID（或客户编码）取企业账号
        /// </summary>
        public ResEntityOfResGetWinAccountPLUSInfo GetAccountPLUSInfo(ReqWinAccountPLUSInfo data)
        {
            ResEntityOfResGetWinAccountPLUSInfo res = new ResEntityOfResGetWinAccountPLUSInfo();
            string userId = data?.UserId;
            string enCode = data?.EnCode;
            if (userId.IsEmpty() && enCode.IsEmpty())
            {
                res.Code = 2001;
                res.Msg = "用户ID或者编码不能全为空";
                return res;
            }
            ResGetWinAccountPLUSInfo account = userId.IsNotEmpty()
                ? BaseRepository().FindList<ResGetWinAccountPLUSInfo>(t => t.CustomerId == userId).FirstOrDefault()
                : BaseRepository().FindList<ResGetWinAccountPLUSInfo>(t => t.Encode == enCode).FirstOrDefault();
            if (account == null)
            {
                res.Code = 2003;
                res.Msg = "账号不存在";
                return res;
            }
            res.Code = 0;
            res.Msg = "获取成功";
            res.Data = account;
            return res;
        }
    }
}
