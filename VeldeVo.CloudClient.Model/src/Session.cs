using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    /// <summary>
    /// 客户端登录会话：当前用户、登录信息与服务端令牌；本地保存的方法由CloudClientSession实现，这里只保存在内存中
    /// </summary>
    public class Session
    {
        private readonly Dictionary<string, mClientProjectExt> _lastProjects = new Dictionary<string, mClientProjectExt>();
        private BusinessWindowState _windowState = new BusinessWindowState();

        public mCloudUserExt CurrentLoginUser { get; set; } = new mCloudUserExt();

        public LoginInfo LoginInfo { get; set; } = new LoginInfo();

        /// <summary>
        /// 本机保存过的登录
        /// </summary>
        public List<LoginView> Users { get; } = new List<LoginView>();

        /// <summary>
        /// 当前用户可用的应用
        /// </summary>
        public List<TextValueAndMajor> AppDic { get; } = new List<TextValueAndMajor>();

        public string Token { get; set; }

        public string SSOToken { get; set; }

        public string SSOUserToken { get; set; }

        public virtual void SaveLoginInfo()
        {
        }

        public virtual void LoadLoginInfo()
        {
        }

        public virtual void SaveProjectList()
        {
        }

        public virtual void SaveWindowState(BusinessWindowState state)
        {
            _windowState = state;
        }

        public virtual BusinessWindowState LoadWindowState(eBusinessWindowType businessType)
        {
            return _windowState;
        }

        public virtual void SaveLastProject(mClientProjectExt curProject, string userName)
        {
            _lastProjects[userName] = curProject;
        }

        public virtual mClientProjectExt LoadLastProject(string userName)
        {
            mClientProjectExt project;
            return _lastProjects.TryGetValue(userName, out project) ? project : null;
        }
    }

    /// <summary>
    /// 登录界面的选项
    /// </summary>
    public class LoginInfo
    {
        public string UserName { get; set; }
        public string Pwd { get; set; }
        public bool IsAutoLogin { get; set; }
        public bool IsRemenberPwd { get; set; }
        public bool IsEnableForLoginButton { get; set; }
        public LoginResult IsPassLogin { get; set; }
    }

    /// <summary>
    /// 一次登录的参数与结果
    /// </summary>
    public class LoginModel : LoginInfo, INotifyPropertyChanged
    {
        public int SoftId { get; set; }
        public int AreaId { get; set; }
        public int ModuleId { get; set; }
        public int AuthType { get; set; }
        public bool HasPower { get; set; } = true;
        public string LoginResultMessage { get; set; }
        public int OperateResult { get; set; }

        /// <summary>
        /// 用户所在的企业（登录界面的企业下拉框）
        /// </summary>
        public ObservableCollection<mUserCompany> UserCompanys { get; } = new ObservableCollection<mUserCompany>();

        private mUserCompany _selectedCompany;

        /// <summary>
        /// 选中的企业；改变时通知界面，并把企业Id交给ChangedCompany
        /// </summary>
        public mUserCompany SelectedCompany
        {
            get { return _selectedCompany; }
            set
            {
                _selectedCompany = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCompany)));
                ChangedCompany?.Invoke(value?.coid);
            }
        }

        public event Action<string> ChangedCompany;

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// 身份认证信息（RSA加密后传给服务端）
    /// </summary>
    public class mAuthModel
    {
        public string UserName { get; set; }
        public string HashPass { get; set; }
        public int SoftId { get; set; }
        public int? ModuleId { get; set; }
        public int? AreaId { get; set; }
        public int AuthType { get; set; }
        public int ApiVersion { get; set; }
        public long Timestamp { get; set; }
        public string RandNum { get; set; }
        public string HostIP { get; set; }
        public string ComputerName { get; set; }
        public string HardWareId { get; set; }
        public int SelectedCoId { get; set; }
    }

    public class mAuthModelEncrypt
    {
        public string EncryptAuthInfo { get; set; }
    }

    /// <summary>
    /// 应用下拉项
    /// </summary>
    public class TextValueAndMajor
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public int SoftId { get; set; }
        public int? AppType { get; set; }
        public int? Power { get; set; }
    }
}
