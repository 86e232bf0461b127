/*
 * Provides three client operations: listing the extra fees of a sale rate, creating or updating
 * one such fee, and reading one shop ad detail. Each operation first verifies the caller and
 * stores the result in the shared this.client field, returning that error at once if the code is
 * not 成功. The fee update later reads client.Data for its ownership check and audit stamps.
 * Exceptions are caught and returned as errors carrying the message, the request as JSON and the
 * method name.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        #region 客户销售比接口
        public ResListEntity<List<ResClientSaleRateAddFee>> GetResClientSaleRateAddFee(ReqSaleRateAddFeeInfo data)
        {
            ResListEntity<List<ResClientSaleRateAddFee>> res = new ResListEntity<List<ResClientSaleRateAddFee>>();
            // Verification runs before the try block, so a failure here returns the verification
            // error rather than a caught exception.
            this.client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }
            try
            {
                // The filter goes to the BLL as a JSON string built from an anonymous object with
                // three fields.
                var re = new StoreClientSaleRateAddFeeBLL().GetResClientSaleRateAddFee(new
                {
                    SaleRateId = data.SaleRateId,
                    SaleRateAddFeeId = data.SaleRateAddFeeId,
                    ProcessFeeName = data.ProcessFeeName
                }.ToJson()).ToList();
                res.Data = re;
                // RecordCount is the number of rows in this result, not a separate total.
                res.RecordCount = re.Count;
                return res;

            }
            catch (Exception ex)
            {

                // The request is serialised into the message so the failing input can be seen with
                // the error.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodInfo.GetCurrentMethod().Name);

            }
            return res;

        }
        /// <summary>
        /// 工费修改
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity UpdateClientSaleRateAddFee(ReqClientSaleRateAddFee data)
        {
            ResEntity res = new ResEntity();
            // Logging happens before verification, so rejected calls are logged too; it only runs
            // when IsLog is exactly the string "true".
            if (IsLog == "true")
                LogCommon.GetRequestJson((int)ApplicationType.WebApplication, Learun.Util.Operat.OperationType.Modify, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
            this.client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }

            try
            {
                if (data == null)
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "工费数据不能为空";
                    return res;
                }
                // A non-empty SaleRateAddFeeId selects the update path; an empty one creates a new
                // fee.
                if (!data?.SaleRateAddFeeId.IsEmpty() ?? false)//修改
                {
                    var userEntity = new StoreClientSaleRateAddFeeBLL().GetEntity(data?.SaleRateAddFeeId);
                    // The parent sale rate is found through the stored fee's SaleRateId, not the
                    // one in the request.
                    var saleRate = userEntity == null ? null : new StoreClientSaleRateBLL().GetEntitysByField(t => t.SaleRateId == userEntity.SaleRateId).FirstOrDefault();
                    // The update goes ahead only if the fee exists, the request has a SaleRateId,
                    // and the parent rate is either missing or belongs to the caller's CustomerId;
                    // otherwise it fails with 工费修改请求数据异常.
                    if (userEntity != null && data != null && !data.SaleRateId.IsEmpty() && (saleRate == null || saleRate.StoreCustomerId == client.Data.CustomerId))
                    {
                        CommonMethod.Mapper(data, ref userEntity);
                        // Modify runs after the mapping, so its audit values are stamped on the
                        // entity that is then saved.
                        CommonMethod.Modify(client.Data, ref userEntity);
                        new CommonNaturalBLL<ClientSaleRateAddFeeEntity>().SaveEntity(userEntity, userEntity.SaleRateAddFeeId);
                    }
                    else
                    {
                        res.Code = EnumCode.失败;
                        res.Msg = "工费修改请求数据异常";
                        return res;
                    }


                }
                else
                {
                    ClientSaleRateAddFeeEntity entity = new ClientSaleRateAddFeeEntity();
                    CommonMethod.Mapper(data, ref entity);
                    CommonMethod.Create(client.Data, ref entity, true);
                    // A fresh GUID is set after mapping and Create, replacing any id the request
                    // supplied.
                    entity.SaleRateAddFeeId = System.Guid.NewGuid().ToString();
                    new CommonNaturalBLL<ClientSaleRateAddFeeEntity>().SaveEntity(entity);
                }




                res.Code = EnumCode.成功;
                res.Msg = "修改成功";
                return res;

            }
            catch (Exception ex)
            {

                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodInfo.GetCurrentMethod().Name);
                return res;

            }

        }
        #endregion
        #region 门店广告详情
        /// <summary>
        ///门店广告详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResShopAdDetailModel> ShopAdDetail(ReqShopAdDetail data)
        {
            ResEntity<ResShopAdDetailModel> res = new ResEntity<ResShopAdDetailModel>().Create();
            this.client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }
            var timer = CommonHelper.TimerStart();
            try
            {
                if (data.ShopAdDetailId.IsEmpty())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "编号不能为空";
                    return res;
                }
                var entity = new StoreShopAdDetailBLL().GetEntity(data.ShopAdDetailId);
                ResShopAdDetailModel model = new ResShopAdDetailModel();
                // When no entity is found, an empty model is still returned with code 成功.
                if (entity != null) {
                    CommonMethod.Mapper(entity, ref model);
                };
                res.Data = model;
                res.Code = EnumCode.成功;
                res.Msg = "获取成功！";
                
               
            }
            catch (Exception ex)
            {

                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodInfo.GetCurrentMethod().Name);

            }
            // Costtime is set after success or a caught exception, but not on the early return for
            // an empty id.
            res.Costtime = timer.TimerEnd();
            return res;
        }
        #endregion
    }
}
