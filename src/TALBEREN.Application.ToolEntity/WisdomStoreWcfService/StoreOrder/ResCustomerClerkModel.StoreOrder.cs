namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResCustomerClerkModel
    {
    }
}
