using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace VeldeVo.ZL.DBSqlite.EntityFrameworkBase.BulkExtensions
{
    /// <summary>
    /// Builds the updater expression of a batch update from an entity.
    /// </summary>
    public static class ExpressionCreator<TEntity>
    {
        /// <summary>
        /// Returns x => new TEntity { P = item.P, ... } for every mapped, writable property except Id.
        /// </summary>
        public static Expression<Func<TEntity, TEntity>> CreateExpression(TEntity item)
        {
            var bindings = typeof(TEntity).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.Name != "Id" && p.GetCustomAttribute<NotMappedAttribute>() == null)
                .Select(p => Expression.Bind(p, Expression.Constant(p.GetValue(item), p.PropertyType)));
            return Expression.Lambda<Func<TEntity, TEntity>>(
                Expression.MemberInit(Expression.New(typeof(TEntity)), bindings),
                Expression.Parameter(typeof(TEntity), "x"));
        }
    }
}
