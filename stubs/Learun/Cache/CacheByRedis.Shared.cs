// Stand-in for Learun.Cache.Redis (Learun framework): the part of Redis that other systems write into (an SMS
// platform's verification codes "ws_<mobile><type>", ...). Such values are rows of the table RedisCache (CacheKey,
// CacheValue, ExpireTime) in the site's database, read when the key is not in the process's own store.
using System;
using System.Data;
using Learun.DataBase.Repository;

namespace Learun.Cache.Redis
{
    public partial class CacheByRedis
    {
        private static bool TryReadShared(string cacheKey, long dbId, out CacheItem item)
        {
            item = null;
            if (dbId != 0)
                return false;
            IRepository repository = new RepositoryFactory().BaseRepository();
            if (Convert.ToInt32(repository.FindObject("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'RedisCache'")) == 0)
                return false;
            DataTable table = repository.FindTable("SELECT CacheValue, ExpireTime FROM RedisCache WHERE CacheKey = @CacheKey", new { CacheKey = cacheKey });
            if (table.Rows.Count == 0)
                return false;
            DataRow row = table.Rows[0];
            DateTime expire;
            item = new CacheItem
            {
                Value = row["CacheValue"] as string,
                ExpireTime = DateTime.TryParse(row["ExpireTime"] as string, out expire) ? expire : (DateTime?)null
            };
            return item.Value != null;
        }
    }
}
