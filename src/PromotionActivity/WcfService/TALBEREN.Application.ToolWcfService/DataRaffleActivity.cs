/*
 * Picks a prize for a raffle activity by a weighted random draw. The constructor numbers the given
 * prize list from 1 in list order and writes it to a static stack cache, keyed by customer and
 * activity IDs. GetAward reads that dictionary back by the same key, scales each prize's
 * probability by MaxProbability, builds running totals and finds which interval a random number
 * falls into. GetAward uses the MaxProbability set by the constructor, so both calls go through
 * the same instance, and the cached list must still be there when GetAward runs.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 抽奖活动
    /// </summary>
    public class DataRaffleActivity : IDisposable
    {
        /// <summary>
        /// 概率放大倍数
        /// </summary>
        public int MaxProbability { get; set; }
        /// <summary>
        /// 门户头部信息
        /// </summary>
        public TALBEREN.Application.ToolEntity.RequestHead<TALBEREN.Application.ToolEntity.ClientEntity> client;

        /// <summary>   
        /// 对象缓存
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// 初始化发奖规则 
        /// </summary>
        /// <param name="activityAwardsModels">奖品列表</param>
        /// <param name="raffleActivityModel">活动信息</param>
        public DataRaffleActivity(List<ResActivityAwardsModel> activityAwardsModels, ResRaffleActivityModel raffleActivityModel)
        {
            //获取组中最小的概率值
            MaxProbability =CommonMethod.GetSignificantFigure( activityAwardsModels.Min(t => t.Probability));
            // The same key is rebuilt in GetAward; if the two formats ever differ, the draw reads
            // a different entry.
            string AwardsKey = "ToolWcfService_DataRaffleActivity_" + raffleActivityModel.CustomerId + "_" + raffleActivityModel.ActivityId;//缓存KEY
            var activityDicAwardsDic = new Dictionary<int, ResActivityAwardsModel>();
            int _index = 1;
            foreach (var item in activityAwardsModels)
            {
                // Keys start at 1, so GetAward adds 1 to its zero-based interval index to find the
                // prize.
                activityDicAwardsDic.Add(_index, item);
                _index++;
            }
            // Overwrites any list already cached for this customer and activity; the entry lives
            // for ActivityInfo.LongDataExpireTime minutes.
            redisCache.WriteCache<Dictionary<int, ResActivityAwardsModel>>(activityDicAwardsDic, AwardsKey, DateTime.Now.AddMinutes(ActivityInfo.LongDataExpireTime));
        }
        /// <summary>
        /// 获取中奖奖品
        /// </summary>
        /// <param name="raffleActivityModel">活动信息</param>
        /// <returns></returns>
        public ResActivityAwardsModel GetAward(ResRaffleActivityModel raffleActivityModel)
        {      
            //相关数据
            string AwardsKey = "ToolWcfService_DataRaffleActivity_" + raffleActivityModel.CustomerId + "_" + raffleActivityModel.ActivityId;//缓存KEY
            // The cache is static, so this is the list from the last constructor call for this
            // customer and activity, made through any instance.
            var activityDicAwardsDic = redisCache.GetCache<Dictionary<int, ResActivityAwardsModel>>(AwardsKey);

            // 转换成数组处理,每项乘以奖品系数以_MaxProbability（方便计算）
            int[] baFen = new int[activityDicAwardsDic.Count];
            // Weights are filled in the dictionary's enumeration order, and the lookup below maps
            // position i to key i + 1, so this order must match key order 1, 2, 3 and so on.
            int ba_index = 0;
            foreach (var item in activityDicAwardsDic)
            {
                //获取乘机概率百分比数据，用于计算
                baFen[ba_index]= (item.Value.Probability * MaxProbability).ToInt();
                ba_index++;
            }

            // 随机项 及 前后项区间
            int tempSumA = 0;
            int[] preSum = new int[activityDicAwardsDic.Count];
            for (int ia = 0; ia < baFen.Length; ia++)
            {
                // Running totals: weights 10, 30, 60 give preSum 10, 40, 100, so prize 1 covers
                // draws 1–10, prize 2 covers 11–40 and prize 3 covers 41–100.
                tempSumA += baFen[ia];
                preSum[ia] = tempSumA;
            }

            // 最后 获取一个随机数，查询它落在哪个区间内
            Random ran = new Random();
            // Next excludes its upper bound, so with MaxProbability 1 the draw is 1 to 99; any
            // part of the weights above MaxProbability * 100 can never be drawn.
            var mtResult = ran.Next(1, MaxProbability * (100));

            int WinningIndex = 0;
            for (int j = 0; j < preSum.Length; j++)
            {
                if (j == 0 && mtResult < preSum[j])
                {
                    // There is no break here, but no later branch matches a draw below preSum[0],
                    // so the index stays 0. A draw exactly equal to preSum[0] matches no branch
                    // and keeps the default 0 as well.
                    WinningIndex = j; //中奖                
                }
                else if (j + 1 == preSum.Length && mtResult > preSum[j])
                {
                    // Only a draw above the grand total reaches this branch, and it picks the last
                    // prize.
                    WinningIndex = j;  //中奖
                }
                else if ((mtResult > preSum[j]) && (mtResult <= preSum[j + 1]))
                {
                    // Draw 25 with totals 10, 40, 100: at j=0, 10 < 25 <= 40 gives index 1, which
                    // becomes key 2 below. At the last j, mtResult > preSum[j] is false whenever
                    // this test is reached, so preSum[j + 1] is never read.
                    WinningIndex = j + 1; //中奖
                    break;
                }
            }

            // Turns the zero-based interval index into the 1-based dictionary key.
            WinningIndex = WinningIndex + 1;
            if (WinningIndex > 0)
            {
                var _thisitem = activityDicAwardsDic.FirstOrDefault(t => t.Key == WinningIndex);
                // If no entry has that key, control falls to the fallback below: the first prize
                // with PrizeCategory 3, or default when there is none.
                if (_thisitem.IsNotEmpty())
                {
                    var _thisCustomersMembership = _thisitem.Value;
                    // The drawn number is stored as text on the returned prize object.
                    _thisCustomersMembership.ReturnValueB = mtResult.ToString();
                    return _thisCustomersMembership;
                }
            }

            //如果无中奖记录，给没中奖记录，无中奖，每次添加一个无中奖,目前固定是3
            return activityDicAwardsDic.Values.FirstOrDefault(t => t.PrizeCategory == 3);
        }



        #region IDisposable Support

        /// <summary>
        /// 检测冗余调用
        /// </summary>
        private bool disposedValue = false; 

        /// <summary>
        /// 回收资源
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the flag is recorded; nothing else is released, and the static cache is left as
            // it is.
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        /// <summary>
        /// 回收资源
        /// </summary>
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入上面的 Dispose(bool disposing) 中。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
