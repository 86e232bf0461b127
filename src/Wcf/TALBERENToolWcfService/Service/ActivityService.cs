/*
 * Checks the parameters for opening a custom activity and reports the first problem it finds. It
 * verifies the caller first, then checks the required text fields, parses the two dates and
 * compares them, and finally enforces the product count. Each failure returns at once with an
 * error code and message, so later checks never run.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common.Help;
using System;
using System.ServiceModel;
using Learun.Util;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 描 述：活动服务
    /// </summary>
    public partial class ActivityService : IActivityService
    {

        #region private
        #region  开启活动频道
        /// <summary>
        /// The dynamic data argument means a missing member fails only at run time. On any failure
        /// the result's Data keeps its default of false.
        /// </summary>
        private ResValueEntity<bool> VerifyCustomActivityParam(dynamic data)
        {
            ResValueEntity<bool> res = new ResValueEntity<bool>();
            // The verification result is also stored in the client field. A non-zero Code is
            // copied into the response through Error.
            var result = client = new VerificationHelp().Verification();
            if (result.Code != 0)
            {
                res.Error(result);
                return res;
            }
            //活动频道
            if (string.IsNullOrEmpty(data.ActiveChannelId))
            {
                res.Code = EnumCode.error;
                res.Msg = "活动频道不存在！";
                return res;
            }
            //活动标题
            if (string.IsNullOrEmpty(data.Title))
            {
                res.Code = EnumCode.error;
                res.Msg = "活动标题不能为空！";
                return res;
            }
            if (string.IsNullOrEmpty(data.StartDate))
            {
                res.Code = EnumCode.error;
                res.Msg = "开始时间不能为空！";
                return res;
            }
            if (string.IsNullOrEmpty(data.EndDate))
            {
                res.Code = EnumCode.error;
                res.Msg = "结束时间不能为空！";
                return res;
            }

            DateTime startData;
            DateTime endData;
            // Both dates are parsed before either is checked, so the same message covers a bad
            // start, a bad end, or both.
            var bool1 = DateTime.TryParse(data.StartDate, out startData);
            var bool2 = DateTime.TryParse(data.EndDate, out endData);
            if (!bool1 || !bool2)
            {
                res.Code = EnumCode.error;
                res.Msg = "请输入有效时间！";
                return res;
            }
            // Equal start and end times pass, so a zero-length activity is allowed; a start one
            // day after the end fails.
            if (startData > endData)
            {
                res.Code = EnumCode.error;
                res.Msg = "结束时间不能小于开始时间！";
                return res;
            }
            //活动商品为空
            if (data.StyleMainId.ToUpper() != "EFD93E66-2BA5-441E-A16A-4EF960CFA867" && !(data.Products?.Count > 0))
            {
                res.Code = EnumCode.error;
                res.Msg = "请选择活动商品！";
                return res;
            }

            //活动商品最多选择100个
            if (data.StyleMainId.ToUpper() != "EFD93E66-2BA5-441E-A16A-4EF960CFA867" && data.Products?.Count > 100)
            {
                res.Code = EnumCode.error;
                res.Msg = "活动商品最多选100个！";
                return res;
            }

            // Data becomes true only after every check has passed.
            res.Data = true;
            return res;
        }
        #endregion
        #endregion
    }
}
