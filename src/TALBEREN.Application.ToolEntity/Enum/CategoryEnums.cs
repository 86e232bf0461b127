namespace TALBEREN.Application.ToolEntity
{






    /// <summary>
    /// 商品数据类型
    /// </summary>
    public static partial class EnumProductDataType
    {
        /// <summary>
        /// 首页
        /// </summary>
        public const int HomePage = 1;

        /// <summary>
        /// 成色
        /// </summary>
        public const int GoldQualityType = 2;

        /// <summary>
        /// 成色列表
        /// </summary>
        public const int GoldTypeList = 3;

        /// <summary>
        /// 金价列表
        /// </summary>
        public const int GoldByList = 4;

        /// <summary>
        /// 专题
        /// </summary>
        public const int SpecialJB = 5;

        /// <summary>
        /// 专题入口
        /// </summary>
        public const int SpecialJbEntry = 6;

        /// <summary>
        /// 品牌
        /// </summary>
        public const int TALBEREN = 7;

        /// <summary>
        /// V2首页品类
        /// </summary>
        public const int V2IndexCategoryList = 8;

        /// <summary>
        /// V2首页分类
        /// </summary>
        public const int V2IndexClassificationList = 9;

        /// <summary>
        /// 钻石品类入口
        /// </summary>
        public const int ZsCategoryEntry = 10;
    }

    /// <summary>
    /// 首页品类键
    /// </summary>
    public static partial class EnumHomeCategoryKey
    {
        /// <summary>
        /// 分类
        /// </summary>
        public const string ClassificationKey = "Classification";

        /// <summary>
        /// 金价
        /// </summary>
        public const int GoldByKey = 4;

        /// <summary>
        /// 钻石镶嵌首页
        /// </summary>
        public const string ZsXqIndexKey = "ZsXqIndex";
    }

    /// <summary>
    /// 主石类型
    /// </summary>
    public enum EnumMainStoneMarkType
    {
        /// <summary>
        /// 分类
        /// </summary>
        classification = 1,
        /// <summary>
        /// 品类
        /// </summary>
        category = 2
    }

    /// <summary>
    /// 主石标识
    /// </summary>
    public static partial class EnumMainStoneMark
    {
        /// <summary>
        /// 素金
        /// </summary>
        public const int MainMark = 1;

        /// <summary>
        /// 镶嵌
        /// </summary>
        public const int CombinedMark = 2;
    }



    /// <summary>
    /// 品类图片类型
    /// </summary>
    public static partial class EnumCategoryImageType
    {
        /// <summary>
        /// 方形
        /// </summary>
        public const int Square = 1;

        /// <summary>
        /// 长方形
        /// </summary>
        public const int Rectangle = 2;
    }

    /// <summary>
    /// 品类开放标识
    /// </summary>
    public static partial class EnumZJCategoryOpenMark
    {
        /// <summary>
        /// 关闭
        /// </summary>
        public const int Close = 0;

        /// <summary>
        /// 开放
        /// </summary>
        public const int Open = 1;
    }

    /// <summary>
    /// 款式材质（取值为首页常规品类的数据类型 DataType）
    /// </summary>
    public enum EnumProdType
    {
        /// <summary>
        /// 款式：款式品类
        /// </summary>
        Style = 12,
        /// <summary>
        /// 材质：金特色品类
        /// </summary>
        Material = 42
    }

    /// <summary>
    /// 商品目录
    /// </summary>
    public enum EnumProdCatalog
    {
        /// <summary>
        /// 素金
        /// </summary>
        GoldCategory = 0,
        /// <summary>
        /// 配套
        /// </summary>
        AccessoryCategory = 4
    }

    /// <summary>
    /// 品类跳转类型
    /// </summary>
    public static partial class EnumCategoryDataJumpType
    {
        /// <summary>
        /// 跳转列表
        /// </summary>
        public const int JumpList = 1;

        /// <summary>
        /// 跳转详情
        /// </summary>
        public const int JumpDetail = 2;
    }

    /// <summary>
    /// 条件数据模式
    /// </summary>
    public enum EnumConditionDataMold
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 0,
        /// <summary>
        /// 部分
        /// </summary>
        Partial = 1
    }

    /// <summary>
    /// 主标签
    /// </summary>
    public static partial class EnumMainTagMark
    {
        /// <summary>
        /// 特价
        /// </summary>
        public const string SpecialOffer = "SpecialOffer";
    }


}
