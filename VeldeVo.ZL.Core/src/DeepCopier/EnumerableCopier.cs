using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace DeepCopier
{
    /// <summary>
    /// Copies a collection into a new one of the same runtime type, each element that is a
    /// reference type (other than string) copied by Copier in turn.
    /// </summary>
    internal static class EnumerableCopier
    {
        public static MethodInfo GetMethondInfo(Type type)
        {
            return typeof(EnumerableCopier).GetMethod(nameof(Copy), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type);
        }

        private static T Copy<T>(T source)
        {
            if (source == null)
                return default(T);
            Type type = source.GetType();
            if (type.IsArray)
            {
                var items = ((IEnumerable)source).Cast<object>().Select(CopyItem).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return (T)(object)array;
            }
            object target = Activator.CreateInstance(type);
            if (source is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                    ((IDictionary)target).Add(entry.Key, CopyItem(entry.Value));
                return (T)target;
            }
            foreach (object item in (IEnumerable)source)
            {
                object copy = CopyItem(item);
                type.GetMethods().First(m => m.Name == "Add" && m.GetParameters().Length == 1
                    && (copy == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(copy))).Invoke(target, new[] { copy });
            }
            return (T)target;
        }

        private static object CopyItem(object item)
        {
            if (item == null || !item.GetType().IsRefTypeExceptString())
                return item;
            Type type = item.GetType();
            return typeof(Copier<,>).MakeGenericType(type, type).GetMethod("Copy", new[] { type }).Invoke(null, new[] { item });
        }
    }
}
