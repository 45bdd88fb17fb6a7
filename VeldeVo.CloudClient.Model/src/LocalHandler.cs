/*
 * Persists client login and UI state in a local LiteDB file. CloudClientSession overrides Session
 * hooks to store recent logins, the business window position and each user's last project, all
 * through LiteDbContext. Passwords are protected with Windows DPAPI for the current user.
 * LiteDbContext opens the file anew for every call and stores each type in a collection named
 * after it. KeyValue rows hold both the window state, under one fixed key, and the last projects,
 * keyed by user name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;
using Microsoft.Win32;
using Newtonsoft.Json;
using VeldeVo.Common;
using VeldeVo.Common.Helper;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    public class CloudClientSession : Session
    {
        /// <summary>
        /// Saves nothing unless the current user has a UserGuid. CurrentLoginUser must be an
        /// mCloudUser, or the as cast gives null and the property access throws. Otherwise it
        /// upserts the LoginView whose UID is LoginInfo.UserName, with the protected password and
        /// the current time.
        /// </summary>
        public override void SaveLoginInfo()
        {
            if (string.IsNullOrWhiteSpace((CurrentLoginUser as mCloudUser).UserGuid))
                return;

            var loginView =
                LiteDbContext.FindOne<LoginView>(x => x.UID == LoginInfo.UserName);

            if (loginView == null)
            {
                LiteDbContext.Add(new LoginView()
                {
                    IsAutoLogin = LoginInfo.IsAutoLogin,
                    IsRemenberPWD = LoginInfo.IsRemenberPwd,
                    LoginDate = DateTime.Now,
                    PWD = ProtectPassword(LoginInfo.Pwd),
                    UID = LoginInfo.UserName
                });
            }
            else
            {
                loginView.PWD = ProtectPassword(LoginInfo.Pwd);
                loginView.LoginDate = DateTime.Now;
                loginView.IsAutoLogin = LoginInfo.IsAutoLogin;
                loginView.IsRemenberPWD = LoginInfo.IsRemenberPwd;

                LiteDbContext.Update<LoginView>(loginView);
            }
        }

        /// <summary>
        /// The newest LoginView by LoginDate fills LoginInfo, and every stored login is appended to
        /// Users newest first. The two flags are copied only when true, so a stored false keeps
        /// LoginInfo's current value. Any failure, such as a non-Base64 password, is caught and
        /// written to the console.
        /// </summary>
        public override void LoadLoginInfo()
        {
            try
            {
                var logInfo =
                    LiteDbContext.FindAll<LoginView>().OrderByDescending(x => x.LoginDate).FirstOrDefault();

                foreach (var llInfo in LiteDbContext.FindAll<LoginView>().OrderByDescending(x => x.LoginDate))
                {
                    this.Users.Add(llInfo);
                }

                if (logInfo != null)
                {
                    if (logInfo.IsAutoLogin)
                        LoginInfo.IsAutoLogin = logInfo.IsAutoLogin;

                    if (logInfo.IsRemenberPWD)
                        LoginInfo.IsRemenberPwd = logInfo.IsRemenberPWD;

                    LoginInfo.UserName = logInfo.UID;

                    LoginInfo.Pwd = UnprotectPassword(logInfo.PWD);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 password with DPAPI in CurrentUser scope, which ties the ciphertext
        /// to the current Windows user, and returns Base64. A null password throws
        /// ArgumentNullException.
        /// </summary>
        private static string ProtectPassword(string pwd)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses ProtectPassword. If DPAPI rejects the bytes, the Base64-decoded bytes
        /// themselves are read as UTF-8 and returned.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            byte[] data = Convert.FromBase64String(stored);
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                return Encoding.UTF8.GetString(data);
            }
        }

        public override void SaveProjectList()
        {
            base.SaveProjectList();
        }

        /// <summary>
        /// Every window type shares the one key BusinessWindowState, so each save replaces the
        /// single stored state.
        /// </summary>
        public override void SaveWindowState(BusinessWindowState state)
        {
            string json = JsonConvert.SerializeObject(state);

            var kv = LiteDbContext.FindOne<KeyValue>(x => x.Key == "BusinessWindowState");

            if (kv == null)
            {
                LiteDbContext.Add(new KeyValue()
                {
                    Key = "BusinessWindowState",
                    Value = json
                });
            }
            else
            {
                kv.Value = json;

                LiteDbContext.Update(kv);
            }
        }

        /// <summary>
        /// Returns a default state, with zero position and the default window type, when nothing is
        /// stored or the JSON cannot be read.
        /// </summary>
        public override BusinessWindowState LoadWindowState(eBusinessWindowType businessType)
        {
            try
            {
                var kv = LiteDbContext.FindOne<KeyValue>(x => x.Key == "BusinessWindowState");

                if (kv == null)
                    return new BusinessWindowState();

                return JsonConvert.DeserializeObject<BusinessWindowState>(kv.Value);
            }
            catch (Exception ex)
            {
                return new BusinessWindowState();
            }
        }


        /// <summary>
        /// Like SaveLoginInfo, this skips users without a UserGuid. The project is stored as JSON
        /// under the user name's key, replacing any earlier value.
        /// </summary>
        public override void SaveLastProject(mClientProjectExt CurProject,string userName)
        {
            if (string.IsNullOrWhiteSpace((CurrentLoginUser as mCloudUser).UserGuid))
                return;

            string json = JsonConvert.SerializeObject(CurProject);

            var kv = LiteDbContext.FindOne<KeyValue>(x => x.Key == userName);

            if (kv == null)
            {
                LiteDbContext.Add(new KeyValue()
                {
                    Key = userName,
                    Value = json
                });
            }
            else
            {
                kv.Value = json;

                LiteDbContext.Update(kv);
            }
        }

        /// <summary>
        /// Returns null when the user has no saved project or the stored JSON fails to deserialize.
        /// </summary>
        public override mClientProjectExt LoadLastProject(string userName)
        {
            try
            {
                var kv = LiteDbContext.FindOne<KeyValue>(x => x.Key == userName);

                if (kv == null)
                    return null;

                return JsonConvert.DeserializeObject<mClientProjectExt>(kv.Value);
            }
            catch (Exception ex)
            {

                return null;
            }
        }
    }

    /// <summary>
    /// Static-only access to the local database; the private constructor prevents instances.
    /// </summary>
    public sealed class LiteDbContext
    {
        private LiteDbContext()
        {

        }

        /// <summary>
        /// Each call opens a new connection on the relative file PMCCDB.db, which callers dispose
        /// with using, so no connection stays open between operations.
        /// </summary>
        static LiteDB.LiteDatabase GetDb()
        {
            return new LiteDB.LiteDatabase("PMCCDB.db");
        }

        /// <summary>
        /// Returns at most limit matches after skipping skip; a LiteException yields null, not an
        /// empty list.
        /// </summary>
        public static IEnumerable<T> Find<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate, int skip = 0, int limit = Int32.MaxValue) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                try
                {
                    // The result is read in full before the database in the using block is
                    // disposed.
                    return collection.Find(predicate, skip, limit).ToList();
                }
                catch (LiteDB.LiteException)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Reads every document the same way as Find, so callers must also allow for null after a
        /// LiteException.
        /// </summary>
        public static IEnumerable<T> FindAll<T>() where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                try
                {
                    return collection.FindAll().ToList();
                }
                catch (LiteDB.LiteException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the first match or null, and also null on a LiteException, so a miss and a
        /// failure look alike.
        /// </summary>
        public static T FindOne<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                try
                {
                    return collection.FindOne(predicate);
                }
                catch (LiteDB.LiteException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Insert errors are not caught here and reach the caller, unlike in the find methods.
        /// </summary>
        public static void Add<T>(T model) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                collection.Insert(model);
            }
        }

        public static void AddRange<T>(IEnumerable<T> model) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                collection.Insert(model);
            }
        }

        /// <summary>
        /// Replaces the stored document with the model's id; exceptions are not caught.
        /// </summary>
        public static void Update<T>(T model) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                collection.Update(model);
            }
        }

        /// <summary>
        /// Returns the number of deleted documents, or -1 if LiteDB throws a LiteException.
        /// </summary>
        public static int Delete<T>(System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class, new()
        {
            using (var db = GetDb())
            {
                var collection = db.GetCollection<T>(typeof(T).Name);
                try
                {
                    return collection.DeleteMany(predicate);
                }
                catch (LiteDB.LiteException)
                {
                    return -1;
                }
            }
        }

    }

    /// <summary>
    /// Stored login record; PWD holds the DPAPI-protected password as Base64.
    /// </summary>
    public class LoginView
    {
        public int ID { get; set; }
        public string UID { get; set; }
        public string PWD { get; set; }

        public bool IsRemenberPWD { get; set; }
        public bool IsAutoLogin { get; set; }

        public DateTime LoginDate { get; set; }
    }

    /// <summary>
    /// Per-user record of a project id and the date it was queried.
    /// </summary>
    public class ProjectInqueryRecored
    {
        public int ID { get; set; }
        public string UID { get; set; }
        public Guid ProjectID { get; set; }
        public DateTime QueryDate { get; set; }
    }

    /// <summary>
    /// Per-user record of a project id and the date it was uploaded.
    /// </summary>
    public class ProjectUploadRecored
    {
        public int ID { get; set; }
        public string UID { get; set; }
        public Guid ProjectID { get; set; }
        public DateTime UploadDate { get; set; }
    }

    /// <summary>
    /// Generic key/value row; CloudClientSession stores JSON text in Value.
    /// </summary>
    public class KeyValue
    {
        public int ID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Tree node for a property view. The constructor starts Children as an empty list, so nodes
    /// can be added without a null check.
    /// </summary>
    public class PropertyNodeItem
    {
        public PropertyNodeItem()
        {
            Children = new List<PropertyNodeItem>();
        }

        public string DisplayName { get; set; }

        public string Name { get; set; }
        public string id { get; set; }

        public string parentGuid { get; set; }

        public bool IsExpanded { get; set; }
        public List<PropertyNodeItem> Children { get; set; }
    }
}
