// Stand-in for the documents app's cloud server: the interfaces the cloud service (028) calls, by name – account, project list and versions, the project lock, table rows, stored files and the template catalogue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace VeldeVo.ZL.CloudStandInServer
{
    public partial class ZLCloudServer
    {
        private JObject Dispatch(string iType, JObject req, Session session)
        {
            if (iType == "Account/Login") return Login(req);
            if (session == null) return Ret(-19, "未登录");
            Project project = req["pjId"] != null || req["PjId"] != null
                ? Data.Projects.FirstOrDefault(p => p.Owner == session.Account && p.PjId == (int)(req["pjId"] ?? req["PjId"]))
                : null;
            switch (iType)
            {
                case "Account/HeartBeat":
                    return Ret(1, string.Empty);
                case "Account/GetMemberSpace":
                    long used = Data.Projects.Where(p => p.Owner == session.Account).SelectMany(p => p.StoredFiles).Sum(f => f.Size);
                    return Content(new JObject { ["UsedSpace"] = used, ["TotalSpace"] = session.Account.TotalSpace, ["FreeSpace"] = session.Account.TotalSpace - used });
                case "PackInfo/GetProjectList":
                    return Page(Data.Projects.Where(p => p.Owner == session.Account).Select(ProjectJson), req);
                case "PackInfo/CheckVersion":
                    return CheckVersion(req, session);
                case "PackInfo/AddProject":
                    var added = Data.AddProject(session.Account, (string)req["projectName"], (string)req["localPjId"]);
                    return Content(new JObject { ["pjId"] = added.PjId, ["version"] = added.Version, ["space"] = session.Account.TotalSpace });
                case "PackInfo/DeletePackUrl":
                    if (project == null) return Ret(-4, "工程不存在");
                    if (project.Lock != null) return Ret(-5, "工程正在同步");
                    foreach (var file in project.StoredFiles) File.Delete(Path.Combine(OssFolder, _settings.Bucket, file.Key));
                    Data.Projects.Remove(project);
                    return Ret(1, string.Empty);
                case "pj.attach.download":
                    var uuids = req["dataList"].Values<string>().ToList();
                    return Page(Data.Projects.Where(p => p.Owner == session.Account).SelectMany(p => p.StoredFiles).Where(f => uuids.Contains(f.Uuid))
                        .Select(f => new JObject { ["FileUuid"] = f.Uuid, ["LocalFileId"] = f.LocalFileId, ["FileUrl"] = BaseUrl + "oss/" + _settings.Bucket + "/" + Uri.EscapeDataString(f.Key) }), req);
                case "module/api/startup/areaInfo":
                    return List(Data.Areas.Select(a => new JObject { ["areaCode"] = a[0], ["areaName"] = a[1], ["areaId"] = a[0] }));
                case "module/api/startup/specInfo":
                    return List(Data.Specialities.Select(s => new JObject { ["spceCode"] = s[0], ["specName"] = s[1], ["spceId"] = s[0] }));
                case "module/api/template/list2":
                    return List(Data.Templates.Where(t => Matches(req["areaCode"], t.AreaCode) && Matches(req["specCode"], t.SpecCode)).Select(TemplateJson));
                case "module/api/download/releaseList":
                    return List(Data.Templates.Where(t => t.PackId == (string)req["packId"]).SelectMany(t => t.Releases)
                        .Select(r => new JObject { ["packVersion"] = r[0], ["publishDate"] = r.Length > 1 ? r[1] : string.Empty, ["publishContent"] = r.Length > 2 ? r[2] : string.Empty }));
                case "module/api/download/queryLink":
                    var template = Data.Templates.FirstOrDefault(t => t.PackId == (string)req["packId"]);
                    if (template == null || !File.Exists(template.FilePath)) return Ret(-4, "模板不存在");
                    return Content(new JObject { ["url"] = BaseUrl + "templates/" + Uri.EscapeDataString(template.PackId), ["maxSize"] = new FileInfo(template.FilePath).Length.ToString() });
            }
            if (project == null) return Ret(-4, "工程不存在");
            return ProjectData(iType, req, session, project);
        }

        private JObject Login(JObject req)
        {
            var account = Data.Accounts.FirstOrDefault(a => a.LoginNo == (string)req["loginNo"]);
            if (account == null || account.PwdMd5 != (string)req["pwd"]) return Ret(-11, "账号或密码错误");
            // 一个账号只保留最后登录的会话，先前的会话此后得到-19（异地登录）
            var session = new Session { Account = account, Key = NewKey(), EncryptKey = NewKey(), AppKey = NewKey() };
            Data.Sessions[account.Id] = session;
            return Content(new JObject { ["Mid"] = account.Id, ["MName"] = account.Name, ["Key"] = session.Key, ["EncryptKey"] = session.EncryptKey, ["AppKey"] = session.AppKey });
        }

        /// <summary>
        /// 云端无此工程（按本地工程标识）为新工程；否则列出版本晚于本地版本的表（文件表为0）
        /// </summary>
        private JObject CheckVersion(JObject req, Session session)
        {
            var project = Data.Projects.FirstOrDefault(p => p.Owner == session.Account && p.LocalPjId == (string)req["localPjId"]);
            if (project == null) return Content(new JObject { ["IsNew"] = 1, ["Status"] = 0, ["PjId"] = 0, ["Version"] = 0, ["DataList"] = new JArray() });
            double version = (double)req["version"];
            var tables = project.Tables.Where(t => t.Value.Values.Any(r => r.Version > version)).Select(t => t.Key).ToList();
            if (project.Files.Values.Any(f => f.FileType == 1 && f.Version > version)) tables.Add(0);
            return Content(new JObject
            {
                ["IsNew"] = 0, ["Status"] = 1, ["PjId"] = project.PjId, ["Version"] = project.Version,
                ["DataList"] = new JArray(tables.Distinct().Select(t => new JObject { ["tableId"] = t }))
            });
        }

        /// <summary>
        /// 工程锁（ProLockCheckKeep取锁并返回本次写入的版本、ProLockKeep续锁、ProKeep提交版本并放锁），以及锁内的表记录和文件接口
        /// </summary>
        private JObject ProjectData(string iType, JObject req, Session session, Project project)
        {
            if (iType == "ProLockCheckKeep")
            {
                if (project.Lock != null && project.Lock != session && Data.Sessions.ContainsValue(project.Lock)) return Ret(-5, "工程正被其他用户同步");
                project.Lock = session;
                return Content(new JObject { ["version"] = project.Version + 1 });
            }
            switch (iType)
            {
                case "pj.tb.list":
                    return Page(Rows(project, req).Where(r => r.OptType != 4).Select(r => r.Data), req);
                case "pj.tb.updlist":
                    return Page(Rows(project, req).Where(r => r.Version > (double)req["version"]).Select(r => RowJson(r)), req);
                case "pj.attach.list":
                    return Page(project.StoredFiles.Select(f => FileJson(f, 1)), req);
                case "pj.attach.updlist":
                    return Page(project.Files.Values.Where(f => f.Version > (double)req["version"] && (f.Deleted || f.Key != null)).Select(f => FileJson(f, f.Deleted ? 4 : 1)), req);
            }
            if (project.Lock != session) return Ret(-6, "未取得工程锁");
            switch (iType)
            {
                case "ProLockKeep":
                    return Ret(1, string.Empty);
                case "ProKeep":
                    project.Version = (double)req["version"];
                    project.GmtSync = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                    project.Lock = null;
                    return Content(new JObject { ["version"] = project.Version });
                case "pj.tb.upload":
                    if (!project.Tables.TryGetValue((int)req["tableId"], out var table)) project.Tables[(int)req["tableId"]] = table = new Dictionary<string, TableRow>();
                    foreach (JObject item in req["dataList"])
                    {
                        int optType = (int)item["optType"];
                        string id = (string)item["syschroId"];
                        table[id] = new TableRow { OptType = optType, Version = (double)req["version"], Data = optType == 4 ? new JObject { ["id"] = id } : (JObject)item["data"] };
                    }
                    return Ret(1, string.Empty);
                case "pj.attach.preupload":
                    return PreUpload(req, session, project);
            }
            return Ret(-1, "未知接口：" + iType);
        }

        /// <summary>
        /// 预上传：删除的文件记下删除；其余每个文件给一个新UUID，等对象存储回调后才算存好
        /// </summary>
        private JObject PreUpload(JObject req, Session session, Project project)
        {
            var list = new JArray();
            foreach (JObject item in req["dataList"])
            {
                string id = (string)item["localFileId"];
                int fileType = (int)item["fileType"];
                int optType = (int)item["optType"];
                var file = new StoredFile { LocalFileId = id, FileType = fileType, Uuid = Guid.NewGuid().ToString("N"), Size = (long)item["fileSize"], Md5 = (string)item["md5"], Version = (double)req["version"], Deleted = optType == 4 };
                project.Files[fileType + "|" + id] = file;
                list.Add(new JObject { ["localFileId"] = id, ["fileUuid"] = file.Uuid, ["fileSize"] = file.Size, ["md5"] = file.Md5, ["fileBuket"] = _settings.Bucket, ["fileKey"] = string.Empty, ["optType"] = optType, ["fileType"] = fileType });
            }
            return Content(new JObject
            {
                ["accessId"] = session.AppKey, ["assessKey"] = NewKey(), ["securityToken"] = NewKey(), ["expire"] = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"),
                ["bucket"] = _settings.Bucket, ["endPoint"] = new Uri(OssFolder).AbsoluteUri, ["callBackUrl"] = BaseUrl + "oss/callback", ["dataList"] = list
            });
        }

        private static IEnumerable<TableRow> Rows(Project project, JObject req)
        {
            return project.Tables.TryGetValue((int)req["tableId"], out var table) ? table.Values : Enumerable.Empty<TableRow>();
        }

        private static JObject RowJson(TableRow row)
        {
            var json = (JObject)row.Data.DeepClone();
            json["optType"] = row.OptType;
            return json;
        }

        private JObject FileJson(StoredFile file, int optType)
        {
            return new JObject
            {
                ["id"] = file.LocalFileId, ["optType"] = optType, ["localFileId"] = file.LocalFileId, ["fileUuid"] = file.Uuid,
                ["fileSize"] = file.Size, ["md5"] = file.Md5, ["fileBuket"] = _settings.Bucket, ["fileKey"] = file.Key, ["fileType"] = file.FileType
            };
        }

        private static JObject ProjectJson(Project p)
        {
            var files = p.StoredFiles.ToList();
            return new JObject
            {
                ["pjId"] = p.PjId, ["localPjId"] = p.LocalPjId, ["projectName"] = p.Name, ["version"] = p.Version, ["gmtCreate"] = p.GmtCreate, ["gmtSync"] = p.GmtSync,
                ["projectSize"] = files.Sum(f => f.Size), ["fileCount"] = files.Count(f => f.FileType == 1), ["attachmentCount"] = files.Count(f => f.FileType != 1)
            };
        }

        private static JObject TemplateJson(Template t)
        {
            return new JObject
            {
                ["packId"] = t.PackId, ["packName"] = t.PackName, ["packGuid"] = t.PackGuid, ["packVersion"] = t.PackVersion, ["areaId"] = t.AreaCode, ["specId"] = t.SpecCode,
                ["areaName"] = t.AreaCode, ["specName"] = t.SpecCode, ["numberCount"] = "0"
            };
        }

        private static bool Matches(JToken wanted, string value)
        {
            return string.IsNullOrEmpty((string)wanted) || (string)wanted == value;
        }

        private static string NewKey()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        private static JObject Content(JObject content)
        {
            var ret = Ret(1, string.Empty);
            ret["Content"] = content;
            return ret;
        }

        private static JObject List(IEnumerable<JObject> items)
        {
            var ret = Ret(1, string.Empty);
            ret["content"] = new JArray(items);
            return ret;
        }

        /// <summary>
        /// 分页应答{content:{Total,Pages,DataList}}，页号从1起
        /// </summary>
        private static JObject Page(IEnumerable<JObject> items, JObject req)
        {
            var all = items.ToList();
            long size = Math.Max(1, (long?)req["pageSize"] ?? all.Count);
            long num = Math.Max(1, (long?)req["pageNum"] ?? 1);
            var ret = Ret(1, string.Empty);
            ret["content"] = new JObject
            {
                ["Total"] = all.Count, ["Pages"] = (int)((all.Count + size - 1) / size),
                ["DataList"] = new JArray(all.Skip((int)Math.Min(int.MaxValue, (num - 1) * size)).Take((int)Math.Min(int.MaxValue, size)))
            };
            return ret;
        }
    }
}
