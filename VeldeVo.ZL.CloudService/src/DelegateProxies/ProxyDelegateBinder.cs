using System;
using System.Runtime.CompilerServices;

namespace DelegateProxies
{
    internal class ProxyDelegateBinder
    {
        internal static global::System.Reflection.Module module;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ProxyDelegateBinder()
        {
            module = typeof(ProxyDelegateBinder).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typemdt)
        {
            // 0x2000000 is the TypeDef token prefix, so typemdt 5 resolves token 0x02000005.
            Type type = ProxyDelegateBinder.module.ResolveType(0x2000000 + typemdt);

            // Only public fields are returned. Each one is set as static, since the target passed
            // is null.
            System.Reflection.FieldInfo[] fields = type.GetFields();
            foreach (var field in fields)
            {
                // The method token is the field's token plus 0x6000000. For example, field
                // 0x04000003 gives 0x0A000003.
                System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)ProxyDelegateBinder.module.ResolveMethod(field.MetadataToken + 0x6000000);

                field.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        internal delegate void ObjectHandler(global::System.Object o);
    }
}
