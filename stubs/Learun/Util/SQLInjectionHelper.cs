// Stand-in for Learun.Util (Learun framework): SQLInjectionHelper, the check of text put into SQL.
using System.Text.RegularExpressions;

namespace Learun.Util
{
    /// <summary>
    /// SQL 注入检查
    /// </summary>
    public class SQLInjectionHelper
    {
        //关键字（整词）
        private const string StrKeyWord = @"\b(select|insert|delete|update|drop|truncate|alter|create|exec|execute|xp_cmdshell|declare|union|from|where|or|and|sleep|waitfor|shutdown)\b";
        //特殊字符
        private const string StrSymbol = @"(;|'|""|--|/\*|\*/|\(|\)|\[|\]|\{|\}|%|@|=|<|>|\\|\|)";

        /// <summary>
        /// 是否含有 SQL 注入的关键字或字符（true 为不安全）
        /// </summary>
        /// <param name="inputData">输入文本</param>
        public static bool ValidData(string inputData)
        {
            if (string.IsNullOrEmpty(inputData))
                return false;
            if (Regex.IsMatch(inputData, StrKeyWord, RegexOptions.IgnoreCase))
                return true;
            if (Regex.IsMatch(inputData, StrSymbol))
                return true;
            return false;
        }
    }
}
