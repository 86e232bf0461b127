using Learun.DataBase.Repository;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CommonAPPSkinBLL
    {
    }
}
