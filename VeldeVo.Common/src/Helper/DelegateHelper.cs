/*
 * Removes every handler from a named event of an object through reflection. GetObjectEventList
 * reads the event's backing delegate field by name and returns its invocation list. RemoveEvent
 * then removes each of those handlers through the event of T. Failures are logged through PmLog
 * instead of being thrown.
 */
using VeldeVo.Log;
using System;
using System.Reflection;

namespace VeldeVo.Common.Helper
{
    public class DelegateHelper
    {
        /// <summary>
        /// Works only when the backing field has the event's own name, as with field-like events.
        /// Otherwise no field is found, nothing is removed and an error is logged.
        /// </summary>
        public static void RemoveEvent<T>(T c, string name)
        {
            try
            {
                Delegate[] invokeList = DelegateHelper.GetObjectEventList(c, name);
                if (invokeList == null)
                {
                    PmLog.Instance.Error(typeof(DelegateHelper), "invokeList is null in RemoveEvent,Name:{0}", new object[] { name });
                }
                else
                {
                    foreach (Delegate func in invokeList)
                    {
                        // typeof(T) is the static type, so if c is passed as a type that lacks the
                        // event, GetEvent returns null and no handler is removed.
                        EventInfo eventInfo = typeof(T).GetEvent(name);
                        if (eventInfo != null)
                            eventInfo.RemoveEventHandler(c, func);
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(DelegateHelper), "Exception in RemoveEvent,Name:{0},Message:{1}", new object[] { name, ex });
            }
        }

        /// <summary>
        /// 通过反射将对象指定的事件转换为可以操作的Delegate[]
        /// </summary>
        /// <param name="pObject"></param>
        /// <param name="pEventName"></param>
        /// <returns></returns>
        public static Delegate[] GetObjectEventList(Object pObject, String pEventName)
        {
            try
            {
                // Looks up the field on the runtime type. Private fields of base classes are not
                // returned this way, so an event declared in a base class is not found.
                FieldInfo field = pObject.GetType()
                  .GetField(pEventName,
                   BindingFlags.Instance | BindingFlags.Static
                   | BindingFlags.NonPublic | BindingFlags.Public);
                Object owner = field != null ? field.GetValue(pObject) : null;
                // A field-like event with no subscribers holds null, so the method returns null
                // both for a missing field and for an event with no handlers.
                if (owner != null && owner is Delegate)
                    return ((Delegate)owner).GetInvocationList();
                else return null;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(DelegateHelper), "Exception in GetObjectEventList,pEventName:{0},Message:{1}", new object[] { pEventName, ex });
                return null;
            }
        }
    }
}
