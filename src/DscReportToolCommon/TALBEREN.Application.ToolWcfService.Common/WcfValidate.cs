/*
 * Contract for token checkers: Check validates the current request, ChekClient loads a cached
 * client, and TokenExpireTime reports seconds left.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Loger;
using Learun.Util;


namespace TALBEREN.Application.ToolWcfService.Common
{
    public abstract class WcfValidate
    {
        public abstract TokenCheck<ClientEntity> Check();

        public abstract ClientEntity ChekClient(string Token, string customStr = "");

        public abstract int TokenExpireTime(string Token);
    }
}
