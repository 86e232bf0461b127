/*
 * Saves device running-log entries in bulk: it inserts them with new ids when no key is given, and
 * otherwise updates each entry by its own key.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 设备运行日志
    /// </summary>
    public class StoreMachineRunningLogBLL
    {
        /// <summary>
        /// 保存运行日志：主键为空时新增列表，否则按各自主键修改
        /// </summary>
        public void SaveModel(string keyValue, List<MachineRunningLogEntity> list)
        {
            // A null or empty list returns before a repository is created.
            if (list == null || list.Count == 0)
            {
                return;
            }
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            // keyValue only picks insert or update mode; its value is never written to the
            // entries.
            if (keyValue.IsEmpty())
            {
                foreach (var item in list)
                {
                    item.MachineRunningLogId = Guid.NewGuid().ToString();
                    item.CreateDate = item.CreateDate ?? DateTime.Now;
                }
                db.Insert(list);
            }
            else
            {
                // In update mode each entry must already carry its own MachineRunningLogId.
                db.Update(list);
            }
        }
    }
}
