// Stand-in for evrador_Client_References.ICyteVexOrderApiServiceReference (the same ERP order API under the evrador
// service reference): the request contracts that the code names under this reference are the zbs reference's, and its
// result code names are EnumCode's.
using Learun.Util;

namespace evrador_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 返回码
    /// </summary>
    public static class Code
    {
        public const EnumCode Success = EnumCode.Success;
        public const EnumCode 成功 = EnumCode.Success;
    }

    /// <summary>
    /// 加入购物车
    /// </summary>
    public class ReqAddWinCart : zbs_Client_References.ICyteVexOrderApiServiceReference.ReqAddWinCart
    {
    }

    /// <summary>
    /// 编辑购物车
    /// </summary>
    public class ReqEditWinCart : zbs_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart
    {
    }

    /// <summary>
    /// 加购商品
    /// </summary>
    public class WinGoods : zbs_Client_References.ICyteVexOrderApiServiceReference.WinGoods
    {
    }

    /// <summary>
    /// 分页参数
    /// </summary>
    public class Pagination : zbs_Client_References.ICyteVexOrderApiServiceReference.Pagination
    {
    }

    /// <summary>
    /// 基础请求
    /// </summary>
    public class WcfBaseEntity
    {
        public string UserId { get; set; }
        public string Time { get; set; }
        public string Sign { get; set; }
    }
}
