// Stand-in for the picture search service (the HTTP API that ZJDataInfoV2.SearchProductByPic calls at PicServiceUrl):
// answers the products indexed under the searched picture, best score first, from its own table of the WisdomStore
// database. The program opens it beside its own services (SiteHost) at /PicSearchApi.svc.
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace PicSearch
{
    /// <summary>
    /// 图搜接口
    /// </summary>
    [ServiceContract]
    public interface IPicSearchApi
    {
        /// <summary>
        /// 以图搜款：{ImageUrl, Num, Region}，请求头 Nonce、Timestamp、SignKey
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "api/Search/SearchImageByPic", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PicSearchResult SearchImageByPic(PicSearchRequest body);
    }

    /// <summary>
    /// 图搜
    /// </summary>
    public class PicSearchApi : IPicSearchApi
    {
        public PicSearchResult SearchImageByPic(PicSearchRequest body)
        {
            var headers = WebOperationContext.Current.IncomingRequest.Headers;
            if (string.IsNullOrEmpty(headers["Nonce"]) || string.IsNullOrEmpty(headers["Timestamp"]) || string.IsNullOrEmpty(headers["SignKey"]))
            {
                return new PicSearchResult { Code = 401, Msg = "签名错误" };
            }
            string imageUrl = body?.ImageUrl;
            int num = body?.Num > 0 ? body.Num.Value : 100;
            var matches = new RepositoryFactory().BaseRepository("WisdomStore").FindList<PicSearchImageEntity>(t => t.ImageUrl == imageUrl)
                .OrderByDescending(t => t.Score ?? 0).Take(num).ToList();
            if (matches.Count == 0)
            {
                return new PicSearchResult { Code = 1, Msg = "查无数据" };
            }
            return new PicSearchResult
            {
                Data = new PicSearchData
                {
                    PicInfo = body.Region,
                    Auctions = matches.Select(t => new PicSearchAuction { ProductId = t.ProductId, Score = (t.Score ?? 0).ToString(CultureInfo.InvariantCulture) }).ToList()
                }
            };
        }
    }

    /// <summary>
    /// 图搜请求
    /// </summary>
    public class PicSearchRequest
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 最多返回数
        /// </summary>
        public int? Num { get; set; }

        /// <summary>
        /// 图片中的搜索区域
        /// </summary>
        public string Region { get; set; }
    }

    /// <summary>
    /// 图搜返回（Code 0 为成功）
    /// </summary>
    public class PicSearchResult
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Msg { get; set; } = "OK";

        /// <summary>
        /// 结果
        /// </summary>
        public PicSearchData Data { get; set; }
    }

    /// <summary>
    /// 图搜结果
    /// </summary>
    public class PicSearchData
    {
        /// <summary>
        /// 搜索的区域
        /// </summary>
        public string PicInfo { get; set; }

        /// <summary>
        /// 相似的商品
        /// </summary>
        public List<PicSearchAuction> Auctions { get; set; }
    }

    /// <summary>
    /// 相似商品
    /// </summary>
    public class PicSearchAuction
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 相似度
        /// </summary>
        public string Score { get; set; }
    }

    /// <summary>
    /// 图库：入库的商品图片
    /// </summary>
    [Table("PicSearch_Image")]
    public class PicSearchImageEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ImageId { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 相似度
        /// </summary>
        public double? Score { get; set; }
    }
}
