// Stand-in for zbs_Client_References.IZhaoJinDataApiServiceReference (the ERP's product-data WCF service reference):
// the contract, its client and the data contracts that the service layer names.
namespace zbs_Client_References.IZhaoJinDataApiServiceReference
{
    /// <summary>
    /// 商品数据接口
    /// </summary>
    public partial interface IDataApi
    {
    }

    /// <summary>
    /// 商品数据接口客户端
    /// </summary>
    public partial class DataApiClient : IDataApi
    {
    }

    /// <summary>
    /// 商品图册
    /// </summary>
    public partial class ResProductAlbums
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }
    }

    /// <summary>
    /// 搜索商品
    /// </summary>
    public partial class SearchProductMainModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; set; }
    }
}
