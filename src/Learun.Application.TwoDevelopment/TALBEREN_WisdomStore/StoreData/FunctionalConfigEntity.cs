using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// FunctionalConfig
    /// </summary>
    public partial class FunctionalConfigEntity
    {
    }
}
