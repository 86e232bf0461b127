// Stand-in for Learun.Util (Learun framework): Extensions, filling an object from another one's like-named properties.
namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 用源对象的同名属性值填写本对象
        /// </summary>
        /// <param name="target">本对象</param>
        /// <param name="source">源对象</param>
        public static void Mapper<TTarget, TSource>(this TTarget target, TSource source) where TTarget : class
        {
            TTarget filled = target;
            Mapper(source, ref filled);
        }
    }
}
