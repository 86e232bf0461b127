/*
 * Gives the name of the called interface method, taken from the current request URL.
 */
using System.Linq;
using System.Web;

namespace TALBEREN.Application.ToolEntity
{
    public partial class RequestHead
    {
        /// <summary>
        /// 调用的接口方法（请求地址的最后一段）
        /// </summary>
        public string Method
        {
            // Returns null when there is no current HTTP context. For example,
            // ".../Service.svc/GetList" gives "GetList", while a trailing slash leaves it in the
            // segment as "GetList/".
            get { return HttpContext.Current?.Request.Url.Segments.LastOrDefault(); }
        }
    }
}
