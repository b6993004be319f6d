/*
 * Exposes the Visual Basic Like operator as extension methods, so strings and IStringComparable
 * values can be matched against wildcard patterns using case-sensitive binary comparison.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SelviBex.Analyzer
{
    public static class ComparisonExtensions
    {
        /// <summary>
        /// The argument is the pattern: "abc".Like("a*") is true, while "ABC" fails against "a*"
        /// because Binary compares character codes.
        /// </summary>
        public static bool Like(this IStringComparable instance, string compare)
        {
            return Operators.LikeString(instance.StringValue, compare, CompareMethod.Binary);
        }
        public static bool Like(this IStringComparable instance, IStringComparable compare)
        {
            return Operators.LikeString(instance.StringValue, compare.StringValue, CompareMethod.Binary);
        }
        /// <summary>
        /// Slike swaps the roles, so the instance supplies the pattern and the argument is the text
        /// tested against it.
        /// </summary>
        public static bool Slike(this IStringComparable instance, string compare)
        {
            return Operators.LikeString(compare, instance.StringValue, CompareMethod.Binary);
        }
        public static bool Slike(this IStringComparable instance, IStringComparable compare)
        {
            return Operators.LikeString(compare.StringValue, instance.StringValue, CompareMethod.Binary);
        }
        public static bool Like(this string instance, string compare)
        {
            return Operators.LikeString(instance, compare, CompareMethod.Binary);
        }
    }
}
