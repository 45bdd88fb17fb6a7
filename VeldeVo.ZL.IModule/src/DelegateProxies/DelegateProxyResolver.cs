using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DelegateProxies
{
    internal class DelegateProxyResolver
    {
        internal delegate void ObjectHandler(object o);

        internal static Module module;

        static DelegateProxyResolver()
        {
            module = typeof(DelegateProxyResolver).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeProxies(int typemdt)
        {
            // 33554432 is 0x02000000, the TypeDef table prefix, so typemdt must be a bare TypeDef
            // row number.
            Type type = module.ResolveType(33554432 + typemdt);
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                // Adding 0x06000000 to a field token (0x04…) gives a 0x0A… MemberRef token, so
                // each field pairs with a matching row.
                MethodInfo method = (MethodInfo)module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                fieldInfo.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }
    }
}
