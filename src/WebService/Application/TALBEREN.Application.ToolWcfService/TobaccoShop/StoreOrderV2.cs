/*
 * Queries WeChat Pay for an order's state, brings the newest matching consumer pay log in line
 * with it, and returns the order entry fetched through ZJOrderInfoV2. The merchant credentials
 * from getWxPay are copied into the query input before _WXPayment.QueryOrder is awaited. The
 * returned trade_state decides the pay log's new PayMark. The log is saved only when that mark
 * changes, and a change to paid also marks the order as paid by WeChat.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using Newtonsoft.Json;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.WXPayment;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Description: 智慧门店订单 服务
    /// Date: 2019-4-22 14:28:10
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// Returns a Fail result without touching any pay log when no payment settings exist, or
        /// when WeChat returns nothing or no out_trade_no. Costtime is set on each early return.
        /// </summary>
        public async Task<ResEntity<ResPlusOrderEntry>> ExecQueryRefund(QueryWxPayOrderInput data)
        {
            var res = new ResEntity<ResPlusOrderEntry>();
            var watch = CommonHelper.TimerStart();

            var wx = getWxPay();

            if (wx == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "支付信息不存在";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            };

            if (data == null)
            {
                // A null input is replaced with an empty one so the credentials can still be
                // filled in. The query then runs with whatever OrderNo the new object holds.
                data = new QueryWxPayOrderInput();
            }
            // A missing OrderType defaults to 0; the other three fields always overwrite any
            // caller-supplied values.
            data.OrderType = data.OrderType ?? 0;
            data.MerchantId = wx.MerchantId;
            data.PrivateKey = wx.PrivateKey;
            data.SerialNo = wx.SerialNo;

            var queryWxPayOrderOutput = await _WXPayment.QueryOrder(data);
            Utils.WriteLog("INFO QueryRefund ==>>> " + JsonConvert.SerializeObject(queryWxPayOrderOutput));

            if (queryWxPayOrderOutput.IsEmpty() || queryWxPayOrderOutput.out_trade_no.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = $"查询不到微信订单，订单号 {data.OrderNo}";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }

            var paylogbll = new StoreConsumerPayLogBLL();
            Utils.WriteLog("INFO queryWxPayOrderOutput.out_trade_no  == >>" + JsonConvert.SerializeObject(queryWxPayOrderOutput));
            //若有数据则最后一笔正确单，否则为第一笔单，更新日志或新增日志
            var paylog = paylogbll.GetList(new { OutTradeNo = queryWxPayOrderOutput.out_trade_no }.ToJson()).ToList().OrderByDescending(n => n.CreateDate).FirstOrDefault();
            //交易方式：1微信小程序2微信app3微信扫码
            int oldPayMark = 1;
            // With no pay log for this out_trade_no nothing is recorded, and the order entry is
            // still returned below.
            if (paylog != null)
            {
                // The stored mark is kept so the steps below can tell whether the WeChat state
                // changed it.
                oldPayMark = paylog.PayMark.ToInt();
                paylog.TradeMode = 1; //微信
                paylog.TradeDate = DateTime.Now;
                paylog.TradeType = queryWxPayOrderOutput.trade_type;
                paylog.TradeState = queryWxPayOrderOutput.trade_state;
                paylog.TransactionId = queryWxPayOrderOutput.transaction_id;
                paylog.TradeStateDesc = queryWxPayOrderOutput.trade_state_desc;
                paylog.BankType = queryWxPayOrderOutput.bank_type;
                paylog.DeviceId = queryWxPayOrderOutput.scene_info?.device_id; //终端设备ID

                switch (queryWxPayOrderOutput.trade_state)
                {
                    case "SUCCESS": //支付成功
                        paylog.PayMark = 2; //已支付
                        // payer_total is in cents, so 1999 becomes 19.99.
                        paylog.PayAmount = Convert.ToDecimal(Convert.ToDouble(queryWxPayOrderOutput.amount.payer_total) / 100);//交易金额
                        // The success_time string is parsed and rewritten in a fixed format with
                        // milliseconds.
                        paylog.SuccessTime = Convert.ToDateTime(queryWxPayOrderOutput.success_time).ToString("yyyy-MM-dd HH:mm:ss.fff");  //转换为DateTime格式
                        break;

                    case "REFUND": //转入退款
                        paylog.PayMark = 3; //已退款
                        break;

                    case "NOTPAY":

                        // For NOTPAY the mark is set to 5 (paying), per the original comment.
                        paylog.PayMark = 5; //支付中 . 请注意看下面的方法获取最后一笔状态，选择最后一笔状态作为交易记录状态
                        break;

                    case "CLOSED":
                        paylog.PayMark = 4; //用户未完成支付，支付关单                            
                        // CLOSED saves and returns inside the switch, so it never reaches the
                        // change check below and never edits the order. Any trade_state not listed
                        // leaves PayMark unchanged, so nothing is saved.
                        if (paylog.PayMark != oldPayMark)
                        {
                            paylogbll.SaveEntity(paylog.PayLogId, paylog);
                        }
                        var _zJOrderInfo = new ZJOrderInfoV2(client);
                        var res1 = _zJOrderInfo.GetOrderEntry(new ReqPlusOrderEntry()
                        {
                            UniqueId = queryWxPayOrderOutput.payer?.openid,
                            OrderNo = queryWxPayOrderOutput.out_trade_no
                        });
                        return res1;
                }
                //支付状态发生变化时更新
                if (paylog.PayMark != oldPayMark)
                {
                    // Only a change to 2 (paid) edits the order; REFUND and NOTPAY changes just
                    // save the log.
                    if (paylog.PayMark == 2)
                    {
                        var _zJOrderInfo = new ZJOrderInfoV2(client);
                        // The EditOrder result is not checked, and the log is saved after this
                        // call.
                        _zJOrderInfo.EditOrder(new ReqEditOrder()
                        {
                            OrderId = paylog.OrderId,
                            CustomerId = paylog.CustomerId,
                            PaymentNo = paylog.PayLogNo,
                            PaymentMode = "微信支付",
                            PayMark = 1
                        });
                    }
                    paylogbll.SaveEntity(paylog.PayLogId, paylog);
                }
            }
            // Every path that gets past the empty-result check ends here or in the CLOSED branch,
            // with the same order lookup.
            var zJOrderInfo = new ZJOrderInfoV2(client);
            return zJOrderInfo.GetOrderEntry(new ReqPlusOrderEntry()
            {
                UniqueId = queryWxPayOrderOutput.payer?.openid,
                OrderNo = queryWxPayOrderOutput.out_trade_no
            });
        }
    }
}
