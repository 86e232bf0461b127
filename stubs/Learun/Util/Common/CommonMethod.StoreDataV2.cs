// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the date text and entity creation stamps.
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Learun.Util.Common
{
    public static partial class CommonMethod
    {
    }
}
