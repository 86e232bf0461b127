/*
 * Supplies StoreOrder with franchise-certificate lookups and each product's price-add category.
 * The certificate queries read the WisdomStore repository directly. FillPriceAddIds resolves every
 * product's PriceAddId from its PriceMechanismId and GoldTypeId through
 * UpdatePriceMechanismInput.GetUpdatePriceMechanismOutput, and it writes the result into the
 * passed list in place, returning nothing.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心：StoreOrder 用到的加盟证书查询、产品的加价品类
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// 加盟证书
        /// </summary>
        public CertificateEntity GetCertificateEntity(string certificateId)
        {
            // Returns null when no certificate has the given ID.
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<CertificateEntity>(t => t.CertificateId == certificateId).FirstOrDefault();
        }

        /// <summary>
        /// 证书组下这些产品的证书相册（证书价）
        /// </summary>
        public IEnumerable<CertificateAlbumsProductEntity> GetCertificateAlbumsOrderList(List<string> productIds, string certificateCategoryId)
        {
            // Matches rows by certificate group and product ID together, so an empty productIds
            // list matches no rows. ToList materialises the rows before returning.
            return new RepositoryFactory().BaseRepository("WisdomStore")
                .FindList<CertificateAlbumsProductEntity>(t => t.CertificateCategoryId == certificateCategoryId && productIds.Contains(t.ProductId)).ToList();
        }

        /// <summary>
        /// 产品的加价品类：价格机制与成色对应的加价品类（价格关系，无对应时为空），供优惠券按成色比对
        /// </summary>
        private static void FillPriceAddIds(List<ResProductList> products)
        {
            foreach (var product in products)
            {
                // When the lookup yields no output, the null-conditional sets PriceAddId to null,
                // replacing any value the product already carried.
                product.PriceAddId = new UpdatePriceMechanismInput { PriceMechanismId = product.PriceMechanismId, GoldTypeId = product.GoldTypeId }.GetUpdatePriceMechanismOutput()?.PriceAddId;
            }
        }
    }
}
