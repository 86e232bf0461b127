/*
 * Computes the open-now flag from the HH:mm strings, using the server's local clock.
 */
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class BusinessHoursOutput
    {
        /// <summary>
        /// 现在是否在营业时间内（StartTime、EndTime 为 HH:mm；结束早于开始时跨午夜；未设时全天营业）
        /// </summary>
        public bool IsBusinessHours
        {
            get
            {
                TimeSpan start, end;
                if (!TimeSpan.TryParse(StartTime, out start) || !TimeSpan.TryParse(EndTime, out end))
                {
                    return true;
                }
                var now = DateTime.Now.TimeOfDay;
                // Example of the overnight case: with 22:00–02:00, start > end, so 01:30 counts as
                // open and 12:00 as closed.
                return start <= end ? now >= start && now <= end : now >= start || now <= end;
            }
            // Assigned values are thrown away; the getter always recomputes.
            set { }
        }
    }
}
