/*
 * Copies property values from a source object into a new or an existing target by building a LINQ
 * expression tree on each call, compiling it to a delegate and running it once. The public Copier
 * class forwards every call to the generic Copier<TSource, TTarget>, which pairs each target
 * property with a source property of the same name and the same declared type. Reference-typed
 * properties for which IsRefTypeExceptString holds are copied by emitting calls to Copy on Copier
 * closed over that property's type, so nested objects get new instances. Same-type enumerable
 * values go to EnumerableCopier, and the latest compiled delegate is kept in a static field for
 * each type pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DeepCopier
{
    public static class Copier
    {
        /// <summary>
        /// 拷贝值至新创建的对象
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TTarget Copy<TSource, TTarget>(TSource source)
        {
            return Copier<TSource, TTarget>.Copy(source);
        }

        /// <summary>
        /// Same-type copy with no filter, so every target property is considered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Copy<T>(T source)
        {
            return Copier<T, T>.Copy(source);
        }

        /// <summary>
        /// The filter is run against the target type's properties, and it is passed on to every
        /// nested copy, so it also applies to the properties of nested objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Copy<T>(T source, Expression<Func<PropertyInfo,bool>> propertieFilter)
        {
            return Copier<T, T>.Copy(source, propertieFilter);
        }

        /// <summary>
        /// 拷贝值到已经存在的实体
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="source"></param>
        /// <param name="target"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Copy<TSource, TTarget>(TSource source, TTarget target)
        {
            Copier<TSource, TTarget>.Copy(source, target);
        }
    }

    /// <summary>
    /// Static fields here exist once for each closed pair of TSource and TTarget, not once overall.
    /// </summary>
    internal static class Copier<TSource, TTarget>
    {
        private static Func<TSource, TTarget> _copyFunc;
        private static Action<TSource, TTarget> _copyAction;

        /// <summary>
        /// 拷贝值至新创建的对象
        /// </summary>
        /// <param name="source"></param>
        /// <param name="propertieFilter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TTarget Copy(TSource source, Expression<Func<PropertyInfo, bool>> propertieFilter)
        {
            // A null source returns null or the default value and builds no expression.
            if (source == null)
            {
                return default(TTarget);
            }
            Type sourceType = typeof (TSource);
            Type targetType = typeof (TTarget);
            ParameterExpression parameterExpr = Expression.Parameter(sourceType, "s");
            Expression body;
            // Only when both types are equal and enumerable is the whole value passed to
            // EnumerableCopier; enumerables of different types fall through to property mapping.
            if (sourceType == targetType && sourceType.IsIEnumerableExceptString())
            {
                body = Expression.Call(null, EnumerableCopier.GetMethondInfo(sourceType), parameterExpr);
            }
            else
            {
                var bindings = new List<MemberBinding>();
                // The filter is compiled again on each call.
                foreach (PropertyInfo propertieInfo in targetType.GetProperties().Where(propertieFilter.Compile()))
                {
                    Expression value = null;
                    // If the source has no property of that name, type stays null and neither
                    // branch below matches, so the target property keeps its default.
                    PropertyInfo sourcePropertieInfo = sourceType.GetProperty(propertieInfo.Name);
                    Type type = sourcePropertieInfo != null ? sourcePropertieInfo.PropertyType : null;
                    Type targetPropertieType = propertieInfo.PropertyType;
                    // For properties declared as object on both sides, the expression is chosen by
                    // reading this particular source's value during the build: null gives a null
                    // constant, a value whose runtime type passes IsRefTypeExceptString gets a
                    // nested copy as that runtime type, and anything else is read through as is.
                    if (type != null && type.Name == @"Object" && targetPropertieType.Name == @"Object")
                    {
                        if(sourcePropertieInfo.CanRead && propertieInfo.CanWrite)
                        {
                            value = Expression.Property(parameterExpr, sourcePropertieInfo);
                            if (sourcePropertieInfo.GetValue(source) == null)
                                value = Expression.Default(typeof (object));
                            else
                            {
                                type = sourcePropertieInfo.GetValue(source).GetType();
                                if (type.IsRefTypeExceptString())
                                {
                                    value = Expression.Call(null, GetCopyMethodInfo(type, type, propertieFilter),
                                        Expression.TypeAs(value, type), propertieFilter);
                                }
                            }
                            bindings.Add(Expression.Bind(propertieInfo, value));
                        } 
                    }
                    else if (type == targetPropertieType && sourcePropertieInfo.CanRead && propertieInfo.CanWrite)
                    {
                        value = Expression.Property(parameterExpr, sourcePropertieInfo);
                        if (targetPropertieType.IsRefTypeExceptString() && targetPropertieType.IsRefTypeExceptString())
                        {
                            // A null value is bound as the type's default, so no nested copy is
                            // built for it.
                            if (sourcePropertieInfo.GetValue(source) == null)
                                value = Expression.Default(targetPropertieType);
                            else
                            {
                                // The nested copy uses the value's runtime type for both source
                                // and target, so a derived instance is copied as its own type and
                                // then assigned to the base-typed property.
                                type = sourcePropertieInfo.GetValue(source).GetType();
                                targetPropertieType = type;
                                value = Expression.Call(null, GetCopyMethodInfo(type, targetPropertieType, propertieFilter),
                                    Expression.TypeAs(value, type),propertieFilter);
                            }
                        }
                        bindings.Add(Expression.Bind(propertieInfo, value));
                    }
                }

                // With no bindings, a source whose runtime type fails IsRefTypeExceptString is
                // returned as a constant, so Copy<int>(5) yields 5; otherwise an empty target is
                // created.
                if (bindings.Count == 0)
                {
                    if (!source.GetType().IsRefTypeExceptString())
                    {
                        body = Expression.Constant(source);
                    }
                    else
                    {
                        // Expression.New needs a public parameterless constructor on TTarget.
                        body = Expression.MemberInit(Expression.New(targetType), bindings);
                    }
                }
                else
                {
                    body = Expression.MemberInit(Expression.New(targetType), bindings);
                }
            }

           
            // The delegate is compiled and then used once, for this source only.
            Func<TSource, TTarget> copyFunc = Expression.Lambda<Func<TSource, TTarget>>(body, parameterExpr).Compile();
            _copyFunc = copyFunc;
            return copyFunc(source);
        }

        /// <summary>
        /// 拷贝值至新创建的对象
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TTarget Copy(TSource source)
        {
            // Builds the filter p => true so that no target property is excluded.
            ParameterExpression sourceParameterExpr = Expression.Parameter(typeof (PropertyInfo), "p");
            return Copy(source, Expression.Lambda<Func<PropertyInfo,bool>>(Expression.Constant(true, typeof(bool)), sourceParameterExpr));
        }

        /// <summary>
        /// 拷贝值到已经存在的实体
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Copy(TSource source, TTarget target)
        {
            // A null source leaves the target untouched.
            if(source == null)
                return;
            Type sourceType = typeof(TSource);
            Type targetType = typeof(TTarget);
            // When both types are enumerable, nothing is copied into the target.
            if (!sourceType.IsIEnumerableExceptString() || !targetType.IsIEnumerableExceptString())
            {
                ParameterExpression sourceParameterExpr = Expression.Parameter(typeof(TSource), "s");
                ParameterExpression targetParameterExpr = Expression.Parameter(typeof(TTarget), "t");
                var bindings = new List<Expression>();
                // No filter applies here; every target property is considered.
                foreach (PropertyInfo propertieInfo in targetType.GetProperties())
                {
                    PropertyInfo sourcePropertieInfo = sourceType.GetProperty(propertieInfo.Name);
                    Type type = sourcePropertieInfo != null ? sourcePropertieInfo.PropertyType : null;
                    Type targetPropertieType = propertieInfo.PropertyType;
                    if (type == targetPropertieType && sourcePropertieInfo.CanRead && propertieInfo.CanWrite)
                    {
                        Expression value = Expression.Property(sourceParameterExpr, sourcePropertieInfo);
                        Expression targetProperty = Expression.Property(targetParameterExpr, propertieInfo);
                        // A reference-typed value is replaced by a new copy made through the
                        // one-argument Copy on its declared type, so the target never shares that
                        // object with the source.
                        if (targetPropertieType.IsRefTypeExceptString())
                        {
                            value = Expression.Call(null, GetCopyMethodInfo(type, targetPropertieType), value);
                        }
                        // Each matched property becomes one assignment t.X = s.X in a block that
                        // runs in property order.
                        bindings.Add(Expression.Assign(targetProperty, value));
                    }
                }
                _copyAction = Expression.Lambda<Action<TSource, TTarget>>(Expression.Block(bindings), sourceParameterExpr, targetParameterExpr)
                    .Compile();
                _copyAction(source, target);
            }
        }

        /// <summary>
        /// Closes Copier&lt;,&gt; over the given types and selects its one-parameter Copy overload,
        /// which returns a new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MethodInfo GetCopyMethodInfo(Type source, Type target)
        {
            return
                typeof(Copier<,>)
                .MakeGenericType(source, target)
                .GetMethod("Copy", new[] { source });
        }

        /// <summary>
        /// Selects the two-parameter Copy overload, matching the second parameter against the
        /// runtime type of the filter object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MethodInfo GetCopyMethodInfo(Type source, Type target,Expression<Func<PropertyInfo,bool>> propertieFilter)
        {
            return
                typeof(Copier<,>)
                .MakeGenericType(source, target)
                .GetMethod("Copy", new[] { source, propertieFilter.GetType() });
        }
    }
}
