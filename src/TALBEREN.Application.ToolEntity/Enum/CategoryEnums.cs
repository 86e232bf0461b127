namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 搜索条件键
    /// </summary>
    public static partial class EnumSearchKey
    {
        /// <summary>
        /// 品类
        /// </summary>
        public const string CategoryId = "CategoryId";

        /// <summary>
        /// 品类子项
        /// </summary>
        public const string CategoryItemId = "CategoryItemId";

        /// <summary>
        /// 分类
        /// </summary>
        public const string ClassificationId = "ClassificationId";

        /// <summary>
        /// 成色子项
        /// </summary>
        public const string GoldTypeItemId = "GoldTypeItemId";

        /// <summary>
        /// 克重
        /// </summary>
        public const string GoldWeight = "GoldWeight";

        /// <summary>
        /// 价格机制
        /// </summary>
        public const string PriceMechanismIds = "PriceMechanismIds";

        /// <summary>
        /// 标签子项
        /// </summary>
        public const string TagItemId = "TagItemId";

        /// <summary>
        /// 石重
        /// </summary>
        public const string StoneWeights = "StoneWeights";

        /// <summary>
        /// 尺寸
        /// </summary>
        public const string StockSizes = "StockSizes";

        /// <summary>
        /// 颜色
        /// </summary>
        public const string Colors = "Colors";

        /// <summary>
        /// 净度
        /// </summary>
        public const string Claritys = "Claritys";
    }

    /// <summary>
    /// 成色ID
    /// </summary>
    public static partial class EnumGoldType
    {
        /// <summary>
        /// 足金999
        /// </summary>
        public const string GoldTypeId999 = "00000000-0000-0000-0000-000000000301";

        /// <summary>
        /// 足金9999
        /// </summary>
        public const string GoldTypeId9999 = "00000000-0000-0000-0000-000000000302";

        /// <summary>
        /// 足金99999
        /// </summary>
        public const string GoldTypeId99999 = "00000000-0000-0000-0000-000000000303";

        /// <summary>
        /// 18K金
        /// </summary>
        public const string GoldTypeId18K = "00000000-0000-0000-0000-000000000304";
    }

    /// <summary>
    /// 分类ID
    /// </summary>
    public static partial class EnumClassification
    {
        /// <summary>
        /// 足金999
        /// </summary>
        public const string AU999 = "00000000-0000-0000-0000-000000000400";

        /// <summary>
        /// 3D硬金
        /// </summary>
        public const string AU3D = "00000000-0000-0000-0000-000000000401";

        /// <summary>
        /// 5G黄金
        /// </summary>
        public const string AU5G = "00000000-0000-0000-0000-000000000402";

        /// <summary>
        /// 古法黄金
        /// </summary>
        public const string AUGF = "00000000-0000-0000-0000-000000000403";

        /// <summary>
        /// 金镶玉
        /// </summary>
        public const string AUJXY = "00000000-0000-0000-0000-000000000404";

        /// <summary>
        /// 18K黄
        /// </summary>
        public const string AU750Yellow = "00000000-0000-0000-0000-000000000405";

        /// <summary>
        /// 18K白
        /// </summary>
        public const string AU750White = "00000000-0000-0000-0000-000000000406";

        /// <summary>
        /// 18K红
        /// </summary>
        public const string AU750Red = "00000000-0000-0000-0000-000000000407";

        /// <summary>
        /// 18K金黄
        /// </summary>
        public const string AU750GoldenYellow = "00000000-0000-0000-0000-000000000408";

        /// <summary>
        /// 18K分色
        /// </summary>
        public const string AU750Fense = "00000000-0000-0000-0000-000000000409";

        /// <summary>
        /// 铂金PT950
        /// </summary>
        public const string PT950 = "00000000-0000-0000-0000-000000000410";

        /// <summary>
        /// 足金转珠
        /// </summary>
        public const string AUZZ = "00000000-0000-0000-0000-000000000411";
    }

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
    /// 品类子项ID
    /// </summary>
    public static partial class EnumCategoryItemId
    {
        /// <summary>
        /// 投资金条
        /// </summary>
        public const string CategoryItemIdTZJT = "00000000-0000-0000-0000-000000000501";

        /// <summary>
        /// 龙凤手镯
        /// </summary>
        public const string CategoryItemIdLFSZ = "00000000-0000-0000-0000-000000000502";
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
    /// 款式材质
    /// </summary>
    public enum EnumProdType
    {
        /// <summary>
        /// 款式
        /// </summary>
        Style = 1,
        /// <summary>
        /// 材质
        /// </summary>
        Material = 2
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

    /// <summary>
    /// 品类ID
    /// </summary>
    public static partial class EnumCategoryId
    {
        /// <summary>
        /// 手镯
        /// </summary>
        public const string GoldTypeIdSZ = "00000000-0000-0000-0000-000000000601";
    }
}
