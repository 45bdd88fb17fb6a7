using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.MainModel.StartUI
{
    //
    // 启动窗口绑定的数据：加密锁方式、纯净模式、可选的Revit版本
    //
    public class MainData
    {
        public bool IsSingleDog { get; set; } = true;

        public bool IsClearMode { get; set; }

        public string IpAddress { get; set; }

        public string IpPort { get; set; }

        public List<string> UserSupportRevitVersions
        {
            get { return SettingPath.GetSupportRevitVersion.ToList(); }
        }

        public void Read()
        {
            string strIp = string.Empty, strPort = string.Empty;
            int nDogType = 0;
            DogSetting.GetDogSetting(ref strIp, ref strPort, ref nDogType);
            IpAddress = strIp;
            IpPort = strPort;
            IsSingleDog = nDogType != 1;
            IsClearMode = !SettingPath.IsRevitLoadMenu;
        }

        public void Save()
        {
            DogSetting.SetDogSetting(IpAddress, IpPort, IsSingleDog ? 0 : 1);
            SettingPath.IsRevitLoadMenu = !IsClearMode;
        }

        //
        // 选中的版本在注册表中有安装路径时，作为Revit的启动路径
        //
        public void SetCurrentStartRevitNum(string strRevitNum)
        {
            string strExe;
            if (SettingPath.GetRevitAllVersion().TryGetValue("Revit " + strRevitNum, out strExe))
            {
                SettingPath.RevitStartPath = strExe;
            }
        }
    }
}
