using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// 活动数据转换
    /// </summary>
    public static class ConvertMethod
    {
        private static readonly string[] LevelNames = { "谢谢参与", "一等奖", "二等奖", "三等奖", "四等奖", "五等奖", "六等奖", "七等奖", "八等奖" };

        /// <summary>
        /// 奖品池明细：每个有奖品的奖项一条（中奖层级：奖项名称 x 数量）
        /// </summary>
        public static List<StrategyItemModel> GetPrizeItems(List<ResActivityAwardsModel> awards)
        {
            return (awards ?? new List<ResActivityAwardsModel>())
                .Where(t => (t.PrizeLevel ?? 0) > 0)
                .OrderBy(t => t.PrizeLevel)
                .Select(t => new StrategyItemModel
                {
                    ItemTitle = t.PrizeLevel < LevelNames.Length ? LevelNames[t.PrizeLevel.Value] : t.PrizeLevel + "等奖",
                    ItemContent = $"{(t.PrizeLevel < LevelNames.Length ? LevelNames[t.PrizeLevel.Value] : t.PrizeLevel + "等奖")}：{t.AwardTitle} x {t.PrizesNumber ?? 0}"
                }).ToList();
        }
    }
}
