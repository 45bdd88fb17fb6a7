/*
 * Stores and reads data in ASP.NET cookies. One SetCookies overload puts a JSON string into the
 * user data of an encrypted forms-authentication ticket. The GetCookies methods later read that
 * user data back from the user's FormsIdentity and turn it into T through JsonHelper. The other
 * SetCookies overload writes a plain named cookie with an optional expiry.
 */
using System;
using System.Web.Security;
using System.Web;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// Cookie操作帮助类(文件名可能不是很恰当)
    /// </summary>
    public class CookieHelper
    {
        /// <summary>
        /// put login user info to cookie
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="timeOut"></param>
        /// <param name="cookieJsonStr"></param>
        public static void SetCookies(string userName, int timeOut, string cookieJsonStr)
        {
            // Ticket version 1, not persistent, valid for timeOut minutes from now; the JSON is
            // carried as UserData and is encrypted with the rest of the ticket.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, userName, DateTime.Now, DateTime.Now.AddMinutes(timeOut), false, cookieJsonStr);
            string authcookiestr = FormsAuthentication.Encrypt(ticket);

            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, authcookiestr);
            // Removing any response cookie of the same name first leaves only this one in the
            // response.
            HttpContext.Current.Response.Cookies.Remove(cookie.Name);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static T GetCookies<T>()
        {
            T results = default(T);
            // Any exception is swallowed and default(T) is returned, for example when the identity
            // is not a FormsIdentity or there is no user.
            try
            {
                var cookieValue = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData;
                if (!string.IsNullOrEmpty(cookieValue))
                {
                    results = JsonHelper.FromJson<T>(results, cookieValue);
                }
            }
            catch
            {

            }
            
            return results;
        }

        /// <summary>
        /// Same as GetCookies&lt;T&gt;(), but reads the user from the given context instead of
        /// HttpContext.Current.
        /// </summary>
        public static T GetCookies<T>(HttpContext content)
        {
            T results = default(T);
            try
            {
                var cookieValue = ((FormsIdentity)content.User.Identity).Ticket.UserData;
                if (!string.IsNullOrEmpty(cookieValue))
                {
                    results = JsonHelper.FromJson<T>(results, cookieValue);
                }
            }
            catch
            {

            }
            
            return results;
        }

        /// <summary>
        /// 在指定的时间内记录cookies
        /// </summary>
        /// <param name="cookieName">cookie名称</param>
        /// <param name="cookieValue">cookie值</param>
        /// <param name="timeOut">时间（分钟数）</param>
        public static void SetCookies(string cookieName, string cookieValue, int timeOut)
        {

            HttpCookie cookie = new HttpCookie(cookieName);
            cookie.Value = cookieValue;
            // A timeOut of zero or less leaves Expires unset, so the browser keeps it only as a
            // session cookie.
            if (timeOut > 0)
            {
                cookie.Expires = DateTime.Now.AddMinutes(timeOut);
            }
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
