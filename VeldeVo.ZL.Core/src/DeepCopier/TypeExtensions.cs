using System;
using System.Collections;

namespace DeepCopier
{
    internal static class TypeExtensions
    {
        /// <summary>
        /// Reference types other than string are copied member by member; the rest are taken as they are.
        /// </summary>
        public static bool IsRefTypeExceptString(this Type type)
        {
            return !type.IsValueType && type != typeof(string);
        }

        public static bool IsIEnumerableExceptString(this Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
        }
    }
}
