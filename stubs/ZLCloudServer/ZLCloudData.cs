// Stand-in for the documents app's cloud server: the accounts, sessions, projects (table rows and stored files) and template catalogue it holds in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace VeldeVo.ZL.CloudStandInServer
{
    public class Account
    {
        public string Id;
        public string LoginNo;
        /// <summary>
        /// MD5（32位小写十六进制）的密码，客户端登录时发送的就是它
        /// </summary>
        public string PwdMd5;
        public string Name;
        public long TotalSpace;
    }

    public class Session
    {
        public Account Account;
        public string Key;
        public string EncryptKey;
        public string AppKey;
    }

    public class TableRow
    {
        public JObject Data;
        public double Version;
        public int OptType;
    }

    public class StoredFile
    {
        public string LocalFileId;
        public int FileType;
        public string Uuid;
        /// <summary>
        /// 对象存储中的键，上传回调成功后才有
        /// </summary>
        public string Key;
        public long Size;
        public string Md5;
        public double Version;
        public bool Deleted;
    }

    public class Project
    {
        public int PjId;
        public Account Owner;
        public string Name;
        public string LocalPjId;
        public double Version;
        public long GmtCreate;
        public long GmtSync;
        /// <summary>
        /// 正在上传/同步的会话（工程锁）
        /// </summary>
        public Session Lock;
        public Dictionary<int, Dictionary<string, TableRow>> Tables = new Dictionary<int, Dictionary<string, TableRow>>();
        public Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>();

        public IEnumerable<StoredFile> StoredFiles => Files.Values.Where(f => !f.Deleted && !string.IsNullOrEmpty(f.Key));
    }

    public class Template
    {
        public string PackId;
        public string AreaCode;
        public string SpecCode;
        public string PackName;
        public string PackGuid;
        public string PackVersion;
        public string FilePath;
        public List<string[]> Releases = new List<string[]>();
    }

    public class ZLCloudData
    {
        public readonly object Sync = new object();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        public readonly List<Project> Projects = new List<Project>();
        public readonly List<string[]> Areas = new List<string[]>();
        public readonly List<string[]> Specialities = new List<string[]>();
        public readonly List<Template> Templates = new List<Template>();
        private int _lastPjId;

        public Account AddAccount(string loginNo, string password, string name, long totalSpace)
        {
            lock (Sync)
            {
                var account = new Account { Id = (Accounts.Count + 1).ToString(), LoginNo = loginNo, PwdMd5 = ZLCloudServer.Md5(password), Name = name, TotalSpace = totalSpace };
                Accounts.Add(account);
                return account;
            }
        }

        public Project AddProject(Account owner, string name, string localPjId)
        {
            lock (Sync)
            {
                long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                var project = new Project { PjId = ++_lastPjId, Owner = owner, Name = name, LocalPjId = localPjId, GmtCreate = now, GmtSync = now };
                Projects.Add(project);
                return project;
            }
        }

        public void AddArea(string code, string name)
        {
            lock (Sync) Areas.Add(new[] { code, name });
        }

        public void AddSpeciality(string code, string name)
        {
            lock (Sync) Specialities.Add(new[] { code, name });
        }

        public void AddTemplate(Template template)
        {
            lock (Sync) Templates.Add(template);
        }
    }
}
