// Stand-in for the ERP's wallet API (CyteVex, reached over HTTP at CyteVexWalletApiUrl): the WebRequest module that
// Web.config's system.net/webRequestModules registers for the "cytevex-wallet:" address, so that a POST to the
// configured wallet URL is answered in process by WalletApi.
using System;
using System.Net;

namespace CyteVex.WalletApi
{
    /// <summary>
    /// 钱包接口请求的创建
    /// </summary>
    public class WalletWebRequestCreator : IWebRequestCreate
    {
        public WebRequest Create(Uri uri)
        {
            return new WalletWebRequest(uri);
        }
    }
}
