/*
 * Reads and writes the lock server address and lock mode in the ini file named by
 * SettingPath.ConfigIniFile; GetDogSetting parses back the URL that SetDogSetting writes.
 */
using System;
using System.IO;

namespace VeldeVo.MainModel.StartUI
{
    class DogSetting
    {
        //
        // 获取加密锁的信息
        //
        static public bool GetDogSetting(ref string strIp, ref string strPort, ref int nDogType)
        {
            strIp = "127.0.0.1";
            strPort = "7800";
            nDogType = 0; //defalut


            // 配置文件不存在，直接返回失败
            string strFile = string.Empty;
            if (!GetIniFile(ref strFile)) { return false; }

            IniFile file = new IniFile(strFile);
            string strConfig = file.ReadString("ComponentUrl", "LoadNetUrl");
            if (string.IsNullOrEmpty(strConfig)) { return false; }

            // 去掉首尾多余字符和后缀
            strConfig = strConfig.Replace(" ", "");
            strConfig = strConfig.Replace("http://", "");
            int nPos = strConfig.IndexOf(':');
            if (nPos < 7) { return false; }

            strIp = strConfig.Substring(0, nPos);
            strPort = strConfig.Substring(nPos + 1);

            int nValue = file.ReadInt("RunCAD", "LockMode");
            switch (nValue)
            {
                case 0:
                case 1:
                    // 有效数据
                    break;
                default:
                    // ReadInt returns -1 when LockMode is missing or not a number, so that case
                    // also ends up as 0.
                    nValue = 0;
                    break;
            }
            nDogType = nValue;
            return true;
        }

        //
        // 保存相关数据
        //
        static public void SetDogSetting(string strIp, string strPort, int nDogType)
        {
            // 配置文件不存在，重新返回新的
            string strConfigIni = string.Empty;
            // Only the path is needed here: the IniFile constructor creates the file when absent.
            GetIniFile(ref strConfigIni);

            IniFile iniFile = new IniFile(strConfigIni);

            // 配置主机信息
            string strConfig = string.Format("http://{0}:{1}", strIp, strPort);
            iniFile.Write("ComponentUrl", "LoadNetUrl", strConfig);
            iniFile.Write("RunCAD", "LockMode", nDogType);
        }

        //
        // 检查配置文件是否存在
        //
        static private bool GetIniFile(ref string strFile)
        {
            strFile = SettingPath.ConfigIniFile;

            return File.Exists(strFile);
        }
    }
}
