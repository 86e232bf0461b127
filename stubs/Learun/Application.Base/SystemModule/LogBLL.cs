// Stand-in for Learun.Application.Base.SystemModule (Learun framework): LogBLL, the writer of Learun's system log.
using System;
using Learun.DataBase.Repository;
using Learun.Util;

namespace Learun.Application.Base.SystemModule
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class LogBLL
    {
        /// <summary>
        /// 写日志（填上主键、时间与请求的主机信息后写入 LR_Base_Log）
        /// </summary>
        /// <param name="logEntity">对象</param>
        public static void WriteLog(LogEntity logEntity)
        {
            logEntity.F_LogId = Guid.NewGuid().ToString();
            logEntity.F_OperateTime = DateTime.Now;
            logEntity.F_DeleteMark = 0;
            logEntity.F_EnabledMark = 1;
            logEntity.F_IPAddress = logEntity.F_IPAddress ?? Net.Ip;
            logEntity.F_Host = logEntity.F_Host ?? Net.Host;
            logEntity.F_Browser = logEntity.F_Browser ?? Net.Browser;
            new RepositoryFactory().BaseRepository(RepositoryFactory.DefaultConnectionName).Insert(logEntity);
        }
    }
}
