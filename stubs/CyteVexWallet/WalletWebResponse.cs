// Stand-in for the ERP's wallet API (CyteVex): the JSON answer of a wallet request.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CyteVex.WalletApi
{
    /// <summary>
    /// 钱包接口应答
    /// </summary>
    public class WalletWebResponse : WebResponse
    {
        private readonly Uri uri;
        private readonly byte[] content;

        public WalletWebResponse(Uri uri, string answer)
        {
            this.uri = uri;
            content = Encoding.UTF8.GetBytes(answer);
        }

        public override Uri ResponseUri { get { return uri; } }

        public override long ContentLength { get { return content.Length; } set { } }

        public override string ContentType { get { return "application/json; charset=utf-8"; } set { } }

        public override Stream GetResponseStream()
        {
            return new MemoryStream(content, false);
        }
    }
}
