// Stand-in for the documents app's cloud server: console start, reading the port, AES settings, accounts and template catalogue from an INI file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace VeldeVo.ZL.CloudStandInServer
{
    public static class Program
    {
        /// <summary>
        /// VeldeVo.ZL.CloudStandInServer.exe settings.ini
        /// [Server] Port, AesIv (16个字符), LoginKey, DataFolder, Bucket
        /// [Account:账号] Password, Name, Space (字节)
        /// [Area:编码] Name          [Speciality:编码] Name
        /// [Template:包Id] Area, Speciality, Name, Guid, Version, File, Release=日期|说明
        /// </summary>
        public static void Main(string[] args)
        {
            var ini = ReadIni(args.Length > 0 ? args[0] : "ZLCloudStandInServer.ini");
            var server = ini["Server"];
            var cloud = new ZLCloudServer(new ZLServerSettings
            {
                Port = int.Parse(server["Port"]),
                AesIv = server["AesIv"],
                LoginKey = server["LoginKey"],
                DataFolder = Get(server, "DataFolder", Path.Combine(Path.GetTempPath(), "ZLCloudStandInServer")),
                Bucket = Get(server, "Bucket", "zl")
            });
            foreach (var s in ini.Where(s => s.Key.StartsWith("Account:")))
                cloud.Data.AddAccount(s.Key.Substring(8), s.Value["Password"], Get(s.Value, "Name", s.Key.Substring(8)), long.Parse(Get(s.Value, "Space", "1073741824")));
            foreach (var s in ini.Where(s => s.Key.StartsWith("Area:")))
                cloud.Data.AddArea(s.Key.Substring(5), s.Value["Name"]);
            foreach (var s in ini.Where(s => s.Key.StartsWith("Speciality:")))
                cloud.Data.AddSpeciality(s.Key.Substring(11), s.Value["Name"]);
            foreach (var s in ini.Where(s => s.Key.StartsWith("Template:")))
            {
                var template = new Template
                {
                    PackId = s.Key.Substring(9), AreaCode = s.Value["Area"], SpecCode = s.Value["Speciality"], PackName = s.Value["Name"],
                    PackGuid = Get(s.Value, "Guid", Guid.NewGuid().ToString()), PackVersion = Get(s.Value, "Version", "1"), FilePath = s.Value["File"]
                };
                if (s.Value.ContainsKey("Release")) template.Releases.Add(s.Value["Release"].Split('|'));
                cloud.Data.AddTemplate(template);
            }
            cloud.Start();
            Console.WriteLine("ZL cloud stand-in server: CloudUrl " + cloud.CloudUrl + ", SecretUrl " + cloud.SecretUrl + " (Enter to stop)");
            Console.ReadLine();
            cloud.Dispose();
        }

        private static string Get(Dictionary<string, string> section, string key, string fallback)
        {
            return section.ContainsKey(key) ? section[key] : fallback;
        }

        private static Dictionary<string, Dictionary<string, string>> ReadIni(string fileName)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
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
