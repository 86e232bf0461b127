/*
 * Reconciles a WeChat Pay order with the local payment log and the order system, then returns the
 * order entry for that payment. GetWxPayOrderEntry fills the query with merchant credentials, asks
 * WeChat Pay for the trade, and maps the trade state onto the newest matching pay log. When that
 * mapping moves the log to the paid mark, the order is edited as paid before the log is saved.
 * TALBERENPostOrderToERP separately queues a background conversion of a shop order through the
 * given order client.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.Base;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.WXPayment;
using WXPayment = Learun.Util.WXPayment;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using evrador_Client_References;
using evrador_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// api接口
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {

        #region ERP特殊接口

        /// <summary>
        /// Returns error code C0002 when no payment configuration is available, and C0001 when
        /// WeChat returns nothing or no out_trade_no; otherwise the result comes from the order
        /// system's GetOrderEntry.
        /// </summary>
        public async Task<ResEntity<ResPlusOrderEntry>> GetWxPayOrderEntry(WXPayment.QueryWxPayOrderInput data)
        {
            ResEntity<ResPlusOrderEntry> result = new ResEntity<ResPlusOrderEntry>();
            Stopwatch sw = CommonHelper.TimerStart();
            var wxPayModel = getWxPay();
            if (wxPayModel == null)
            {
                result.Code = EnumCode.C0002;
                result.Msg = "支付信息不存在";
                result.Costtime = CommonHelper.TimerEnd(sw);
                return result;
            }
            // A null input becomes an empty query, and a missing OrderType becomes 0. Merchant
            // credentials from the configuration always overwrite any values the caller sent.
            data = data ?? new WXPayment.QueryWxPayOrderInput();
            data.OrderType = data.OrderType ?? 0;
            data.MerchantId = wxPayModel.MerchantId;
            data.PrivateKey = wxPayModel.PrivateKey;
            data.SerialNo = wxPayModel.SerialNo;
            WXPayment.QueryWxPayOrderOutput queryWxPayOrderOutput = await _WXPayment.QueryOrder(data);
            Utils.WriteLog("INFO QueryRefund ==>>> " + JsonConvert.SerializeObject(queryWxPayOrderOutput), false);
            //获取支付信息
            if (queryWxPayOrderOutput.IsEmpty() || queryWxPayOrderOutput.out_trade_no.IsEmpty())
            {
                result.Code = EnumCode.C0001;
                result.Msg = $"查询不到微信订单，订单号 {data.OrderNo}";
                result.Costtime = CommonHelper.TimerEnd(sw);
                return result;
            }

            StoreConsumerPayLogIBLL storeConsumerPayLogBll = new StoreConsumerPayLogBLL();
            Utils.WriteLog($"INFO queryWxPayOrderOutput.out_trade_no  == >>{JsonConvert.SerializeObject(queryWxPayOrderOutput)}", false);
            // Several logs can share one out_trade_no, so they are sorted by CreateDate and only
            // the newest is updated; with none, the result is null and no log or order is changed.
            ConsumerPayLogEntity storeConsumerPayLogEntity = storeConsumerPayLogBll.GetList(new { OutTradeNo = queryWxPayOrderOutput.out_trade_no }.ToJson()).ToList().OrderByDescending(n => n.CreateDate).ToList().FirstOrDefault();
            // Holds the log's mark before this query so a change can be detected. It stays 1 when
            // no log is found.
            var perPayMark = 1; ;
            if (storeConsumerPayLogEntity != null)
            {
                perPayMark = storeConsumerPayLogEntity.PayMark.ToInt();
                storeConsumerPayLogEntity.TradeMode = 1;
                storeConsumerPayLogEntity.TradeDate = DateTime.Now;
                storeConsumerPayLogEntity.TradeType = queryWxPayOrderOutput.trade_type;
                storeConsumerPayLogEntity.TradeState = queryWxPayOrderOutput.trade_state;
                storeConsumerPayLogEntity.TransactionId = queryWxPayOrderOutput.transaction_id;
                storeConsumerPayLogEntity.TradeStateDesc = queryWxPayOrderOutput.trade_state_desc;
                storeConsumerPayLogEntity.BankType = queryWxPayOrderOutput.bank_type;
                storeConsumerPayLogEntity.DeviceId = queryWxPayOrderOutput.scene_info?.device_id;
                // SUCCESS, REFUND, CLOSED and NOTPAY set marks 2, 3, 4 and 5. Any other state only
                // refreshes the trade fields and keeps the old mark, so nothing is saved for it.
                switch (queryWxPayOrderOutput.trade_state)
                {
                    case "SUCCESS":  //支付成功
                        storeConsumerPayLogEntity.PayMark = 2;
                        // payer_total is in cents, so 1999 becomes 19.99.
                        storeConsumerPayLogEntity.PayAmount = Convert.ToDecimal(queryWxPayOrderOutput.amount.payer_total / 100d);
                        storeConsumerPayLogEntity.SuccessTime = Convert.ToDateTime(queryWxPayOrderOutput.success_time).ToString("yyyy-MM-dd HH:mm:ss.fff");
                        break;
                    case "REFUND":
                        storeConsumerPayLogEntity.PayMark = 3;
                        break;
                    case "CLOSED":  //关闭
                        storeConsumerPayLogEntity.PayMark = 4;
                        // A closed trade returns here, so it never reaches the paid-order edit
                        // below; its log is saved only if the mark changed.
                        ZJOrderInfo zjOrderInfo = new ZJOrderInfo(client);
                        result = zjOrderInfo.GetOrderEntry(new ReqPlusOrderEntry
                        {
                            UniqueId = queryWxPayOrderOutput.payer?.openid,
                            OrderNo = queryWxPayOrderOutput.out_trade_no,
                        });
                        if (perPayMark != storeConsumerPayLogEntity.PayMark.ToInt())
                            storeConsumerPayLogBll.SaveEntity(storeConsumerPayLogEntity.PayLogId, storeConsumerPayLogEntity);
                        return result;
                    case "NOTPAY":  //未支付
                        storeConsumerPayLogEntity.PayMark = 5;
                        break;
                }
                // Saving only on a mark change keeps repeated queries for an unchanged trade from
                // rewriting the log or editing the order again. For example, a log already at 2
                // that is queried again as SUCCESS is left alone.
                if (perPayMark != storeConsumerPayLogEntity.PayMark.ToInt())
                {
                    // Only a change to the paid mark edits the order, with the payment mode read
                    // from the WX_PAY_WORD setting. The order is edited before the log is saved.
                    if (storeConsumerPayLogEntity.PayMark == 2) //支付成功修改订单状态
                    {
                        ZJOrderInfo zjOrderInfo = new ZJOrderInfo(client);
                        ReqEditOrder reqEditOrder = new ReqEditOrder()
                        {
                            OrderId = storeConsumerPayLogEntity.OrderId,
                            CustomerId = storeConsumerPayLogEntity.CustomerId,
                            PaymentNo = storeConsumerPayLogEntity.PayLogNo,
                            PaymentMode = Config.GetValue("WX_PAY_WORD"),
                            PayMark = 1,
                        };
                        zjOrderInfo.EditOrder(reqEditOrder);

                    }
                    storeConsumerPayLogBll.SaveEntity(storeConsumerPayLogEntity.PayLogId, storeConsumerPayLogEntity);
                }
            }
            // Reached with or without a matching log, so the returned entry is looked up by the
            // payer's openid and the WeChat out_trade_no.
            ZJOrderInfo _ZJOrderInfo = new ZJOrderInfo(client);
            ResEntity<ResPlusOrderEntry> _orderEntryResInfo = _ZJOrderInfo.GetOrderEntry(new ReqPlusOrderEntry()
            {
                UniqueId = queryWxPayOrderOutput.payer?.openid,
                OrderNo = queryWxPayOrderOutput.out_trade_no
            });
            result = _orderEntryResInfo;
            return result;
        }


        /// <summary>
        /// 商城订单同步到ERP系统
        /// </summary>
        /// <param name="resOrder"></param> 
        public void TALBERENPostOrderToERP(WinSuccess resOrder, ZJOrderInfo zJOrderInfo)
        {
            // The work is queued and not awaited, so this method returns at once and the caller
            // never sees the conversion's outcome.
            _ = Task.Run(() =>
             {
                 // The conversion starts only after a one-second pause on the pool thread.
                 Thread.Sleep(1000);

                 // Only the shop order id from resOrder is passed to the conversion.
                 zJOrderInfo.RunTransfMailOrderToc(new ReqConversionOrder()
                 {
                     ShopOrderId = resOrder.OrderId,

                 });

             });
            return;
        }

        #endregion
    }
}
