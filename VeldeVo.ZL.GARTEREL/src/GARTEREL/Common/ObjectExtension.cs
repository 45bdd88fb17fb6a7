using System;
using System.Reflection;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.GARTEREL
{
    public static class ObjectExtension
    {
        /// <summary>
        /// 解除对象某个事件上挂接的全部处理方法（按事件名找到编译器生成的委托字段并清空）
        /// </summary>
        public static void RemoveEvent<T>(this T target, string eventName) where T : class
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(target, null);
                    return;
                }
            }
        }

        /// <summary>
        /// 资料已建入工程：取消其选中，下次新建工程时重新选择
        /// </summary>
        public static void IsCreated(this AuthoritativePackModel pack)
        {
            pack.Selected = false;
        }
    }
}
