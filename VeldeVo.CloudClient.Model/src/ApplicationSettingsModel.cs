/*
 * Holds the client's application settings as plain get/set properties with no logic: server
 * address, download path, upload and download activity limits, cache size, version and a theme
 * list.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.CloudClient.Model
{
    public class ApplicationSettingsModel
    {
        public string ServerAddress { get; set; }

        public string DownloadPath { get; set; }

        public int UploadActivityLimit { get; set; }

        public int DownloadActivityLimit { get; set; }

        public double CacheSize { get; set; }

        public string Version { get; set; }

        public List<object> ThemeList { get; set; }
    }
}
