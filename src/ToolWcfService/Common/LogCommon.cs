/*
 * Writes one log record through LogBLL for a service call, storing the request JSON and an
 * optional error message with a fixed execute result of -1.
 */
using Learun.Application.Base.SystemModule;
using Learun.Util.Operat;
using Learun.Util;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class LogCommon
    {
        public static void GetRequestJson(int categoryId, OperationType operationType, string methodName, string jsonData,string ErrorMsg="")
        {
            // OperateTypeId stores the enum member name, while OperateType stores its description
            // attribute text.
            LogBLL.WriteLog(new LogEntity
            {
                F_CategoryId = categoryId,
                F_Module = methodName,
                F_OperateTypeId = operationType.ToString(),
                F_OperateType = EnumAttribute.GetDescription(operationType),
                F_ExecuteResult = -1,
                F_ExecuteResultJson = jsonData,
                F_Description = ErrorMsg
            });
        }
    }
}
