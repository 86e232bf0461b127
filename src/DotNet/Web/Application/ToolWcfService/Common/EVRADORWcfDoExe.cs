/*
 * Declares three delegate types that each take one untyped argument and return a result wrapper:
 * ResEntity, ResEntity<object> or ResListEntity<object>. Any method with a matching signature can
 * be passed as a runnable operation.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Util;
using System.Web;
using System.Web.Configuration;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class ApplicationRun
    {
        /// <summary>
        /// 运行
        /// </summary>
        /// <param name="t">参数列表</param>
        /// <returns></returns>
        public delegate ResEntity<object> CalculatorT(object t);
        /// <summary>
        /// Non-generic counterpart of CalculatorT, returning a plain ResEntity.
        /// </summary>
        public delegate ResEntity Calculator(object t);

        /// <summary>
        /// 运行
        /// </summary>
        /// <param name="t">参数列表</param>
        /// <returns></returns>
        public delegate ResListEntity<object> CalculatorListT(object t);



    }
}
