namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 登录用户：手机号
    /// </summary>
    public partial class ClientEntity
    {
    }
}
