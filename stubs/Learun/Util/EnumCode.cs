// Stand-in for Learun.Util (Learun framework): EnumCode, the answer codes shared by the service layer and the ERP service references.
namespace Learun.Util
{
    /// <summary>
    /// 接口返回码（0 为成功，其余为失败）
    /// 同一含义的多个名称为别名，取同一个值
    /// </summary>
    public enum EnumCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        SUCCESS = Success,
        success = Success,
        Succeed = Success,
        Successful = Success,
        Sucess = Success,
        Suc = Success,
        Ok = Success,
        OK = Success,
        成功 = Success,
        请求成功 = Success,
        操作成功 = Success,

        /// <summary>
        /// 失败
        /// </summary>
        Fail = 1,
        FAIL = Fail,
        fail = Fail,
        Failed = Fail,
        failed = Fail,
        Failure = Fail,
        失败 = Fail,
        操作失败 = Fail,

        /// <summary>
        /// 错误（自定义错误信息）
        /// </summary>
        Error = 2,
        ERROR = Error,
        error = Error,
        错误 = Error,
        LogicError = Error,

        /// <summary>
        /// 请求时间与服务器时间相差过大
        /// </summary>
        INVALIDTIMEDIFFERENCE = 1001,

        /// <summary>
        /// 全局异常
        /// </summary>
        GLOBALEXCEPTION = 1002,
        Exception = GLOBALEXCEPTION,
        异常 = GLOBALEXCEPTION,
        系统异常 = GLOBALEXCEPTION,

        /// <summary>
        /// 签名不正确
        /// </summary>
        GLOBALINVALIDSIGN = 1003,

        /// <summary>
        /// Token无效
        /// </summary>
        GLOBALTOKENINVALID = 1004,
        TokenInvalid = GLOBALTOKENINVALID,

        /// <summary>
        /// Token失效过期
        /// </summary>
        GLOBALTOKENEXPIRE = 1005,
        TokenIsNullOrExpired = GLOBALTOKENEXPIRE,
        Token已过期 = GLOBALTOKENEXPIRE,

        /// <summary>
        /// 传参错误
        /// </summary>
        传参错误 = 2001,
        ParameterError = 传参错误,
        ParaError = 传参错误,
        参数错误 = 传参错误,
        请求参数错误 = 传参错误,

        /// <summary>
        /// 数据操作错误
        /// </summary>
        数据操作错误 = 2002,

        /// <summary>
        /// 无该账号
        /// </summary>
        无该账号 = 2003,
        AccountNotExist = 无该账号,

        /// <summary>
        /// 账号已禁用
        /// </summary>
        AccountDisabled = 2004,

        /// <summary>
        /// 设备未注册
        /// </summary>
        设备未注册 = 2101,

        /// <summary>
        /// 设备已禁用
        /// </summary>
        设备已禁用 = 2102,

        /// <summary>
        /// 设备状态异常
        /// </summary>
        设备状态异常 = 2103,

        /// <summary>
        /// 禁止访问（请求头校验不通过）
        /// </summary>
        Forhid = 2201,

        /// <summary>
        /// 无客户端信息
        /// </summary>
        NoClient = 2202,

        /// <summary>
        /// 数据错误（账号不存在、密码不正确等）
        /// </summary>
        DataError = 2203,

        /// <summary>
        /// 数据有误（参数不全、校验不通过等）
        /// </summary>
        DataIsError = 2204,

        /// <summary>
        /// 数据信息不一致（设备关联等）
        /// </summary>
        DataInfoError = 2205,

        /// <summary>
        /// 已失效（账号禁用）
        /// </summary>
        Invalid = 2206,

        /// <summary>
        /// 待审核
        /// </summary>
        Uncheck = 2207,

        /// <summary>
        /// 已使用（重复注册）
        /// </summary>
        Used = 2208,
        Sys_OK = Success,
        _0 = Success,
        _1 = Fail,
        Logic_Unauthorized = GLOBALTOKENINVALID,

        /// <summary>
        /// 鉴权错误（Token无效）
        /// </summary>
        鉴权错误 = GLOBALTOKENINVALID,

        /// <summary>
        /// 数据返回成功
        /// </summary>
        数据返回成功 = Success,

        /// <summary>
        /// App版本未授权
        /// </summary>
        App版本Authorize = 2209,

        /// <summary>
        /// 非报错（业务提示）
        /// </summary>
        非报错 = 2210,

        /// <summary>
        /// 警告（无数据等提示）
        /// </summary>
        警告 = 2211,

        /// <summary>
        /// 请求错误（参数不全、查无数据等）
        /// </summary>
        请求错误 = Error,

        /// <summary>
        /// 请求异常
        /// </summary>
        请求异常 = GLOBALEXCEPTION,

        /// <summary>
        /// 签名校验失败
        /// </summary>
        verifyCodeFailure = GLOBALINVALIDSIGN,

        /// <summary>
        /// Token失效
        /// </summary>
        tokenFailure = GLOBALTOKENEXPIRE,
        查询数据完成 = Success,
        False = Fail,
        NO = Fail,
        EnumFail = Fail,
        UnknownFail = Fail,
        ERRPARAM = 传参错误,
        ParamErr = 传参错误,
        无效的参数 = 传参错误,
        ParameterVerificationFailed = 传参错误,
        ErrorVerification = GLOBALINVALIDSIGN,
        NoVerificationClientKey = GLOBALINVALIDSIGN,
        NoAuthorization = GLOBALTOKENINVALID,
        ServiceException = GLOBALEXCEPTION,

        /// <summary>
        /// 提示（业务提示，非成功）
        /// </summary>
        提示 = 3,
        Warning = 提示,

        /// <summary>
        /// 商品已下架
        /// </summary>
        ProductOffShelf = 2209,
        EnumProductOffShelf = ProductOffShelf,

        /// <summary>
        /// 异常（简称）
        /// </summary>
        Exc = GLOBALEXCEPTION,

        /// <summary>
        /// Token过期（简称）
        /// </summary>
        Expired = GLOBALTOKENEXPIRE,

        /// 业务参数异常
        /// </summary>
        Error业务参数异常 = 2005,

        /// <summary>
        /// 接口升级异常
        /// </summary>
        ErrorApi接口升级异常 = 2104,

        /// <summary>
        /// 成功
        /// </summary>
        S0000 = Success,

        /// <summary>
        /// 失败
        /// </summary>
        S0001 = Fail,

        /// <summary>
        /// 未授权
        /// </summary>
        S1006 = 1006,

        /// <summary>
        /// 密码错误
        /// </summary>
        PWDError = 2006,

        /// <summary>
        /// 服务端数据异常
        /// </summary>
        ServerDataException = GLOBALEXCEPTION,

        /// <summary>
        /// 手机号未验证
        /// </summary>
        PhoneNotVerify = 2007,
        Defeate = Fail,
        错误码_0000_成功 = Success,
        错误码_0005_通过 = Success,
        错误码_0001_参数错误 = 传参错误,

        /// <summary>
        /// 成功（活动服务的写法）
        /// </summary>
        ZERO = Success,
        正常 = Success,

        /// <summary>
        /// 失败（活动服务的写法）
        /// </summary>
        ONE = Fail,
        业务异常 = Fail,

        /// <summary>
        /// 提示错误（自定义提示信息）
        /// </summary>
        提示错误 = Error,

        /// <summary>
        /// 保存异常
        /// </summary>
        THREE = 3,
        /// <summary>
        /// 成功（其他写法）
        /// </summary>
        zero = Success,
        N0000 = Success,

        /// <summary>
        /// 系统异常（其他写法）
        /// </summary>
        未捕获异常 = GLOBALEXCEPTION,
        系统错误 = GLOBALEXCEPTION,
        服务报错 = GLOBALEXCEPTION,

        /// <summary>
        /// 参数错误（其他写法）
        /// </summary>
        请求格式错误 = 传参错误,
        数据检验失败 = 传参错误,
        标识为空 = 传参错误,
        code = 传参错误,

        /// <summary>
        /// Token失败 / 签名验证失败（其他写法）
        /// </summary>
        token失败 = GLOBALTOKENINVALID,
        验证数据错误 = GLOBALINVALIDSIGN,

        /// <summary>
        /// 数据为空
        /// </summary>
        数据为空 = 2005,
        ZWSJ = 数据为空,

        /// <summary>
        /// 数据不存在
        /// </summary>
        NotFound_4001 = 4001,

        /// <summary>
        /// 是（校验通过）/ 否（校验未通过）
        /// </summary>
        是 = Success,
        否 = Fail,
        NONE = Success,

        /// <summary>
        /// 校验未通过 / 提示错误
        /// </summary>
        validation = 传参错误,
        ToastError = Error,
        INVALID = Invalid,
        读取数据有误 = DataError,
        导购未支持校验 = 2212,

        /// <summary>
        /// 微信支付：订单查询失败 / 订单不存在
        /// </summary>
        C0001 = 2213,
        C0002 = 2214,

        /// <summary>
        /// 未完成微信授权
        /// </summary>
        WechatAuth = S1006,

        /// <summary>
        /// 成功（公共返回码）
        /// </summary>
        Common_Success = Success,

        /// <summary>
        /// 序列化成功（成功）
        /// </summary>
        序列化成功 = Success,

        /// <summary>
        /// 其他错误
        /// </summary>
        其他错误 = Fail,

        /// <summary>
        /// 错误信息
        /// </summary>
        错误信息 = Fail
    }
}
