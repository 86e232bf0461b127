namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResClerkConsumerModel
    {
    }
}
