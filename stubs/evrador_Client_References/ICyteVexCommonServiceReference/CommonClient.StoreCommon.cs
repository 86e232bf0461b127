// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference):
// CommonClient's classification, gold price, price mechanism and registration members, on the ERP's own tables.
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    public partial class CommonClient
    {
        /// <summary>
        /// 行业分类：ERP 分类表
        /// </summary>
        public ResultEntity<ClassificationData> ClassificationData(WcfBaseEntity request)
        {
            // In this stub, classifications are read from the ERP_Classification table in the
            // local WisdomStore repository through Db(). Every other member here reads or writes
            // that repository in the same way. A generated WCF service reference client would send
            // each call to the remote service instead of reading a database.
            var list = Db().FindList<WinClassificationEntity>().OrderBy(t => t.SortCode)
                .Select(t => new ResClassificationList { ClassificationId = t.ClassificationId, ClassificationName = t.ClassificationName, SortCode = t.SortCode })
                .ToArray();
            return new ResultEntity<ClassificationData> { Code = EnumCode.Success, Msg = "OK", Data = new ClassificationData { ClassificationList = list } };
        }

        /// <summary>
        /// 金价：ERP 金价表
        /// </summary>
        public ResultEntity<List<ResGetWinGoldPrice>> GetGoldPrice(WcfBaseEntity request)
        {
            var list = Db().FindList<GoldPriceEntity>().Select(t => new ResGetWinGoldPrice
            {
                GoldName = t.GoldName,
                Title = t.Title,
                Price = t.Price ?? 0d,
                DateTime = CommonMethodDate(t.UpTime)
            }).ToList();
            return new ResultEntity<List<ResGetWinGoldPrice>> { Code = list.Count > 0 ? EnumCode.Success : EnumCode.Fail, Msg = list.Count > 0 ? "OK" : "暂无金价", Data = list };
        }

        /// <summary>
        /// 定价设置列表：ERP 标价机制（每个机制一行）
        /// </summary>
        public ResultEntity<List<ResGetWinPriceMechanismModel>> GetPriceMechanismSetList(ReqGetPriceMechanism request)
        {
            var list = Mechanisms(request.PriceMechanismId, request.CategoryId)
                .GroupBy(t => t.PriceMechanismId)
                .Select(g => new ResGetWinPriceMechanismModel { PriceMechanismId = g.Key, PriceMechanismName = g.First().PriceMechanismName, SortCode = g.Min(t => t.SortCode) })
                .OrderBy(t => t.SortCode).ToList();
            return new ResultEntity<List<ResGetWinPriceMechanismModel>> { Code = EnumCode.Success, Msg = "OK", Data = list };
        }

        /// <summary>
        /// 定价设置详情：标价机制的金价加价项，带当前基础金价
        /// </summary>
        public ResultEntity<List<ResGetWinPriceMechanism>> GetPriceMechanism(ReqGetPriceMechanism request)
        {
            var prices = Db().FindList<GoldPriceEntity>().ToList();
            var list = Mechanisms(request.PriceMechanismId, request.CategoryId).Select(t => new ResGetWinPriceMechanism
            {
                PriceMechanismId = t.PriceMechanismId,
                GoldTypeFeeId = t.GoldTypeFeeId,
                GoldTypeFeeName = t.GoldTypeFeeName,
                GoldTypeId = t.GoldTypeId,
                GoldTypeName = t.GoldTypeName,
                BaseGoldPrice = (decimal?)prices.FirstOrDefault(p => p.GoldName == t.GoldTypeFeeId)?.Price
            }).ToList();
            return new ResultEntity<List<ResGetWinPriceMechanism>> { Code = EnumCode.Success, Msg = "OK", Data = list };
        }

        /// <summary>
        /// 零售（回收）金加价列表：类别下的金价加价项，金价为当前基础金价
        /// </summary>
        public ResultEntity<List<ResGetWinMailSaleRate>> GetMailSaleRateList(ReqGetWinMailSaleRateList request)
        {
            var prices = Db().FindList<GoldPriceEntity>().ToList();
            var list = Mechanisms(request.PriceMechanismId, request.CategoryId)
                .GroupBy(t => t.GoldTypeFeeId)
                .Select(g =>
                {
                    decimal? price = (decimal?)prices.FirstOrDefault(p => p.GoldName == g.Key)?.Price;
                    return new ResGetWinMailSaleRate { GoldTypeFeeId = g.Key, GoldTypeFeeName = g.First().GoldTypeFeeName, UnitGoldPriceMode = request.ShopBasePriceMark, BaseGoldPrice = price, UnitGoldPrice = price };
                }).ToList();
            return new ResultEntity<List<ResGetWinMailSaleRate>> { Code = EnumCode.Success, Msg = "OK", Data = list };
        }

        /// <summary>
        /// 注册客户账号：在 ERP 账户表新增一行，手机号已注册时拒绝
        /// </summary>
        public ResultEntity<ResAccountRegistrationData> AccountRegForVirtual(ReqAccountRegistrationData request)
        {
            var db = Db();
            string mobile = request.Mobile;
            if (db.FindList<zbs_Client_References.IZhaoJinCommonServiceReference.ResGetWinAccountPLUSInfo>(t => t.Mobile == mobile).Any())
            {
                return new ResultEntity<ResAccountRegistrationData> { Code = EnumCode.Used, Msg = "该手机号已注册" };
            }
            string customerId = Guid.NewGuid().ToString();
            int count = db.FindList<zbs_Client_References.IZhaoJinCommonServiceReference.ResGetWinAccountPLUSInfo>().Count();
            db.Insert(new zbs_Client_References.IZhaoJinCommonServiceReference.ResGetWinAccountPLUSInfo
            {
                CustomerId = customerId,
                Encode = "R" + (count + 1).ToString("D6"),
                Mobile = mobile,
                RealName = request.RealName,
                PlusMark = 0
            });
            return new ResultEntity<ResAccountRegistrationData> { Code = EnumCode.Success, Msg = "注册成功", Data = new ResAccountRegistrationData { UserId = customerId } };
        }

        private List<PriceMechanismEntity> Mechanisms(string priceMechanismId, int? categoryId)
        {
            return Db().FindList<PriceMechanismEntity>().Where(t => (priceMechanismId.IsEmpty() || t.PriceMechanismId == priceMechanismId)
                    && (!categoryId.HasValue || t.CategoryId == categoryId))
                .OrderBy(t => t.SortCode).ToList();
        }
    }
}
