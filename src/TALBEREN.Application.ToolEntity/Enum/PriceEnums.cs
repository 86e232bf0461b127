namespace TALBEREN.Application.ToolEntity
{




    /// <summary>
    /// 加价方式
    /// </summary>
    public enum Add_Price_Category
    {
        /// <summary>
        /// 按件加价
        /// </summary>
        AddPriceByK = 1,
        /// <summary>
        /// 按克加价
        /// </summary>
        AddPriceByG = 2,
        /// <summary>
        /// 按件加按克
        /// </summary>
        AddPriceByKAndG = 3
    }

    /// <summary>
    /// 加价模式
    /// </summary>
    public enum CommonPriceAddModelEnum
    {
        /// <summary>
        /// 整体加价
        /// </summary>
        整体 = 1,
        /// <summary>
        /// 加价部分
        /// </summary>
        加价部分 = 2
    }

    /// <summary>
    /// 加价类别
    /// </summary>
    public enum CommonPriceAddCateogryEnum
    {
        /// <summary>
        /// 金料
        /// </summary>
        金料 = 1,
        /// <summary>
        /// 原料
        /// </summary>
        原料 = 2,
        /// <summary>
        /// 运费金料加价
        /// </summary>
        运费金料加价 = 3,
        /// <summary>
        /// 运费金料不加价
        /// </summary>
        运费金料不加价 = 4
    }



    /// <summary>
    /// 配置加价类别
    /// </summary>
    public enum EnumConfigAddPriceCategory
    {
        /// <summary>
        /// 按件计价
        /// </summary>
        UnitPrice = 1,
        /// <summary>
        /// 按克计价
        /// </summary>
        KSetPrice = 2
    }

    /// <summary>
    /// 显示价格类型
    /// </summary>
    public enum EnumShowPriceType
    {
        /// <summary>
        /// 商品价格
        /// </summary>
        ProductPrice = 1,
        /// <summary>
        /// 金价
        /// </summary>
        GoldPrice = 2
    }

    /// <summary>
    /// 搜索价格来源
    /// </summary>
    public enum EnumSearchPriceFromType
    {
        /// <summary>
        /// 金价
        /// </summary>
        Gold = 1,
        /// <summary>
        /// 工费
        /// </summary>
        Fee = 2
    }



    /// <summary>
    /// 克重筛选开关
    /// </summary>
    public enum GramFilterMark
    {
        /// <summary>
        /// 功能开启
        /// </summary>
        FuncOpen = 0,
        /// <summary>
        /// 功能屏蔽
        /// </summary>
        FuncBlock = 1
    }

}
