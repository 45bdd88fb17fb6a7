/*
 * Wraps one native string object in a fixed 8-byte value struct. Copying and destruction are
 * forwarded to native routines, so instances are handled through pointers rather than copied as
 * managed values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public unsafe partial struct CPmStr
    {
#pragma warning disable 169
        /// <summary>
        /// Gives the struct its declared 8-byte size. No managed code reads it, which is why the
        /// unused-field warning is turned off around it.
        /// </summary>
        private Int64 ptr;
#pragma warning restore 169
        #region !构造函数
        /// <summary>
        /// 赋值函数，将source的内容复制到target。
        /// </summary>
        [SpecialName]
        public static void op_Assign(CPmStr* target, CPmStr* source)
		{
			NativeAssign(target, source);
		}


        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        [SpecialName]
        public static void op_Destruct(CPmStr* target)
		{
			NativeDestruct(target);
		}
        #endregion
    }
}
