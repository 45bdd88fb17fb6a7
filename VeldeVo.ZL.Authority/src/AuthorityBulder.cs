/*
 * Uses reflection to collect the authority objects held by any object's instance properties and
 * fields, public or not. Both methods scan properties first and then fields. They keep only
 * members whose declared type implements an interface named IAuthority, read each value and skip
 * nulls. FindAuthorities returns detached AuthorityItem copies of the seven IAuthority values.
 * FindAuthorizableObject returns the held instances themselves, which AuthorityController relies
 * on to keep references it can later toggle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VeldeVo.ZL.Authority
{
    public static class AuthorityBulder
    {
        /// <summary>
        /// Returns snapshots: changing an entry's Allow afterward does not touch the source object,
        /// and later changes on the source are not reflected in the copies.
        /// </summary>
        public static IAuthority[] FindAuthorities(object obj)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            // The match is by the interface's simple name, and GetInterface on an interface type
            // does not report that type itself. A member declared exactly as IAuthority is
            // therefore not picked up; only concrete types or interfaces that extend IAuthority
            // qualify.
            var props = obj.GetType()
                .GetProperties(flags)
                .Where(m => m.PropertyType.GetInterface(typeof(IAuthority).Name, false) != null).ToArray();
            var items = new List<IAuthority>();
            foreach (var propertyInfo in props)
            {
                if (propertyInfo.GetValue(obj) is IAuthority authihandler)
                {
                    items.Add(new AuthorityItem
                    {
                        Id = authihandler.Id,
                        AuthorityKey = authihandler.AuthorityKey,
                        NNodeName = authihandler.NNodeName,
                        ParentId = authihandler.ParentId,
                        OrderId = authihandler.OrderId,
                        Allow = authihandler.Allow,
                        AuthorityGroup = authihandler.AuthorityGroup
                    });
                }
            }

            var fields = obj.GetType()
                .GetFields(flags)
                .Where(m => m.FieldType.GetInterface(typeof(IAuthority).Name, false) != null).ToArray();

            foreach (var propertyInfo in fields)
            {
                if (propertyInfo.GetValue(obj) is IAuthority authihandler)
                {
                    items.Add(new AuthorityItem
                    {
                        Id = authihandler.Id,
                        AuthorityKey = authihandler.AuthorityKey,
                        NNodeName = authihandler.NNodeName,
                        ParentId = authihandler.ParentId,
                        OrderId = authihandler.OrderId,
                        Allow = authihandler.Allow,
                        AuthorityGroup = authihandler.AuthorityGroup
                    });
                }
            }

            return items.ToArray();
        }

        /// <summary>
        /// Returns the live instances so callers can cast them to narrower interfaces or UI types
        /// and subscribe to them. An object exposing none yields an empty array.
        /// </summary>
        public static IAuthority[] FindAuthorizableObject(object obj)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            var props = obj.GetType()
                .GetProperties(flags)
                .Where(m => m.PropertyType.GetInterface(typeof(IAuthority).Name, false) != null).ToArray();
            var items = new List<IAuthority>();
            foreach (var propertyInfo in props)
            {
                if (propertyInfo.GetValue(obj) is IAuthority authihandler)
                {
                    items.Add(authihandler);
                }
            }

            var fields = obj.GetType()
                .GetFields(flags)
                .Where(m => m.FieldType.GetInterface(typeof(IAuthority).Name, false) != null).ToArray();

            foreach (var propertyInfo in fields)
            {
                if (propertyInfo.GetValue(obj) is IAuthority authihandler)
                {
                    items.Add(authihandler);
                }
            }

            return items.ToArray();
        }
    }
}
