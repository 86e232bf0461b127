/*
 * Provides async wrappers over HttpClient for JSON web calls: GET and POST return the response
 * body as a string, and the generic variants deserialize that string with ToObject. Each call
 * creates its own client from HttpClientFactory.Create and disposes it afterwards, so the headers
 * passed in are added only to that client's default headers.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    ///  HTTP请求帮助
    /// </summary>
    public class HttpServiceInfo
    {
        public static async Task<string> GetAsStringAsync(string url, Dictionary<string, string> headers = null)
        {
            using (var client = HttpClientFactory.Create())
            {
                if (headers != null)
                {
                    foreach (var _item in headers)
                    {
                        client.DefaultRequestHeaders.Add(_item.Key, _item.Value);
                    }
                }
                using (var response = await client.GetAsync(url))
                {
                    // The body is returned whatever the status code; unlike the POST path, there
                    // is no status check here.
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        public static async Task<TResponse> GetAsAsync<TResponse>(string url, Dictionary<string, string> headers = null)
        {
            var data = await GetAsStringAsync(url, headers);
            return data.ToObject<TResponse>();
        }

        public static async Task<string> PostAsStringAsync(string url, object body, Dictionary<string, string> headers = null)
        {
            using (var client = HttpClientFactory.Create())
            {
                if (headers != null)
                {
                    foreach (var _item in headers)
                    {
                        client.DefaultRequestHeaders.Add(_item.Key, _item.Value);
                    }
                }
                using (var contents = new StringContent(body.ToJson(), System.Text.Encoding.UTF8, "application/json"))
                {
                    // Replaces the content type set by StringContent, which included a charset
                    // parameter, with plain application/json.
                    contents.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    using (var response = await client.PostAsync(url, contents))
                    {
                        // Only exactly 200 counts as success; a 201 or 204, for example, yields
                        // {code:201, msg:...} built here instead of the server's body.
                        if ((int)response.StatusCode != 200)
                        {
                            return new { code = (int)response.StatusCode, msg = "接口错误！" }.ToJson();
                        }
                        return await response.Content.ReadAsStringAsync();
                    }
                }
            }
        }
        public static async Task<TResponse> PostAsAsync<TResponse>(string url, object request, Dictionary<string, string> headers = null)
        {
            // On a non-200 reply this deserializes the generated code/msg JSON, so TResponse
            // receives those values only if it declares matching members.
            var data = await PostAsStringAsync(url, request, headers);
            return data.ToObject<TResponse>();
        }
    }
}
