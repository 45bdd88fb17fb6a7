// Stand-in for the cloud platform server: console start, reading the port, keys and the users and projects to hold from an INI file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace VeldeVo.CloudStandInServer
{
    public static class Program
    {
        /// <summary>
        /// VeldeVo.CloudStandInServer.exe settings.ini
        /// [Server] Port, DataFolder, LoginPrivateKey, LoginPublicKey, AuthorizePrivateKey2
        /// [App] 软件号=名称
        /// [User:账号] Password, TrueName, SoftIds=软件号,软件号
        /// [Project:项目名] Members=账号,账号
        /// </summary>
        public static void Main(string[] args)
        {
            Dictionary<string, Dictionary<string, string>> ini = ReadIni(args.Length > 0 ? args[0] : "CloudStandInServer.ini");
            Dictionary<string, string> server = ini["Server"];
            CloudServer cloud = new CloudServer(new ServerSettings
            {
                Port = int.Parse(server["Port"]),
                DataFolder = server.ContainsKey("DataFolder") ? server["DataFolder"] : Path.Combine(Path.GetTempPath(), "CloudStandInServer"),
                LoginPrivateKey = server["LoginPrivateKey"],
                LoginPublicKey = server["LoginPublicKey"],
                AuthorizePrivateKey2 = server["AuthorizePrivateKey2"]
            });
            foreach (KeyValuePair<string, string> app in ini.ContainsKey("App") ? ini["App"] : new Dictionary<string, string>())
                cloud.Data.AddApp(int.Parse(app.Key), app.Value);
            Dictionary<string, Guid> users = new Dictionary<string, Guid>();
            foreach (var section in ini.Where(s => s.Key.StartsWith("User:")))
            {
                string softIds = section.Value.ContainsKey("SoftIds") ? section.Value["SoftIds"] : string.Empty;
                users[section.Key.Substring(5)] = cloud.Data.AddUser(section.Key.Substring(5), section.Value["Password"], section.Value.ContainsKey("TrueName") ? section.Value["TrueName"] : section.Key.Substring(5),
                    softIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
            }
            foreach (var section in ini.Where(s => s.Key.StartsWith("Project:")))
                cloud.Data.AddProject(section.Key.Substring(8), (section.Value.ContainsKey("Members") ? section.Value["Members"] : string.Empty)
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(m => users[m.Trim()]).ToArray());
            cloud.Start();
            Console.WriteLine("Cloud stand-in server listening on " + cloud.BaseUrl + " (Enter to stop)");
            Console.ReadLine();
            cloud.Dispose();
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni(string fileName)
        {
            Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            foreach (string raw in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) sections[line.Substring(1, line.Length - 2)] = current = new Dictionary<string, string>();
                else if (current != null && line.IndexOf('=') > 0) current[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return sections;
        }
    }
}
