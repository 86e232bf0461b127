/*
 * Resolves a price-add id for a client by filtering the cached price relation list by price
 * mechanism, then narrowing by gold type or category item. It also holds a reflection helper that
 * copies property values between objects.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Dispatcher;
using System.Web.UI.WebControls;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 转换某个数据，例如组合数据
    /// </summary>
    public static partial class OwnDataConvertV2
    {
        #region V2转换



        public static string GetClientAddPriceId(string PriceMechanismId, string GoldTypeId = "", string CategoryItemId = "")
        {
            string priceAddId = "";
            var allpri = GoldNameHeper.GetPriceRelationList();
            // An empty mechanism skips all filtering and returns the empty string.
            if (PriceMechanismId.IsNotEmpty())
            {
                // The input is upper-cased before an exact comparison, so stored mechanism ids
                // only match in upper case.
                var clientpri = allpri.Where(t => t.PriceMechanismId == PriceMechanismId.ToUpper());
                // For this one mechanism, when no category is given, entries whose GoldTypeId
                // equals the TZJT category constant are left out.
                if (EnumPriceMechanism.PriceMechanismJTJJ == PriceMechanismId.ToUpper() && CategoryItemId.IsEmpty())
                {
                    clientpri = allpri.Where(t => t.PriceMechanismId == PriceMechanismId.ToUpper() && t.GoldTypeId != EnumCategoryItemId.CategoryItemIdTZJT);
                }

                if (clientpri == null) return priceAddId;
                // A single match is returned at once, even if a gold type or category is also
                // given.
                if (clientpri.Count() == 1) { priceAddId = clientpri.FirstOrDefault()?.PriceAddId; return  priceAddId; }


                if (GoldTypeId.IsNotEmpty())
                {
                    priceAddId = clientpri.FirstOrDefault(t => t.GoldTypeId == GoldTypeId.ToUpper())?.PriceAddId;
                }
                // This runs after the gold-type lookup, so a non-empty category wins over it. With
                // several matches and neither value given, the result stays empty.
                if (CategoryItemId.IsNotEmpty())
                {
                    priceAddId = clientpri.FirstOrDefault(t => t.GoldTypeId == CategoryItemId.ToUpper())?.PriceAddId;
                }
            }
            return priceAddId;
        }

        #endregion
        static void CopyProperties(object source,object destination)
        {
            if(source==null||destination==null)throw new ArgumentNullException();
            // Properties come from the source's runtime type, so the destination must be that type
            // or one derived from it.
            var properties = source.GetType().GetProperties(BindingFlags.Instance|BindingFlags.Public);
            foreach(var pri in properties)
            {
                if(pri.CanRead&&pri.CanWrite)
                {
                    object value = pri.GetValue(source);
                    pri.SetValue(destination,value);
                }
            }
        }
    }
}
