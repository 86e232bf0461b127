// Stand-in for the ERP's wallet API (CyteVex): a request to the wallet URL, answered by WalletApi when it is read.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CyteVex.WalletApi
{
    /// <summary>
    /// 钱包接口请求
    /// </summary>
    public class WalletWebRequest : WebRequest
    {
        private readonly Uri uri;
        private readonly MemoryStream body = new MemoryStream();
        private WebHeaderCollection headers = new WebHeaderCollection();

        public WalletWebRequest(Uri uri)
        {
            this.uri = uri;
            Method = "GET";
        }

        public override Uri RequestUri { get { return uri; } }

        public override string Method { get; set; }

        public override string ContentType { get; set; }

        public override long ContentLength { get; set; }

        public override int Timeout { get; set; }

        public override WebHeaderCollection Headers { get { return headers; } set { headers = value; } }

        public override Stream GetRequestStream()
        {
            return new NonClosingStream(body);
        }

        /// <summary>
        /// Nothing is sent over the network: the body written so far is read as UTF-8 and passed
        /// with the URL's path to WalletApi in process, and Timeout is not applied.
        /// </summary>
        public override WebResponse GetResponse()
        {
            string request = Encoding.UTF8.GetString(body.ToArray());
            string answer = new WalletApi().Answer(uri.AbsolutePath, request);
            return new WalletWebResponse(uri, answer);
        }

        /// <summary>
        /// 写入请求体后关闭时不释放内容
        /// </summary>
        private class NonClosingStream : MemoryStream
        {
            private readonly MemoryStream target;

            public NonClosingStream(MemoryStream target)
            {
                this.target = target;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                target.Write(buffer, offset, count);
            }
        }
    }
}
