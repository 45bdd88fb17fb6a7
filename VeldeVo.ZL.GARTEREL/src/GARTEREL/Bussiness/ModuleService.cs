/*
 * Holds one lazily created shared instance that exposes the cloud and cloud template services and
 * reacts when the cloud service forces a logout. The constructor takes both services from their
 * Instance properties and subscribes to LogoutEvent. The handler runs on the UI thread and
 * broadcasts a LogoutMessage. With no lock set, it then shows a modal warning and shuts the
 * application down; with a lock set, it shows a non-blocking warning and the application keeps
 * running.
 */
using System;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.Authority;
using System.Windows;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.IModule;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    public class ModuleService
    {
        [Import(typeof(ICloudService))]
        private ICloudService _cloudService;

        [Import(typeof(ICloudTemplateService))]
        private ICloudTemplateService _cloudTemplateService;

        private static ModuleService _instance;

        public ICloudService CloudService
        {
            get { return _cloudService; }
        }

        public ICloudTemplateService CloudTemplateService
        {
            get { return _cloudTemplateService; }
        }

        public static ModuleService Current
        {
            get
            {
                // Created on first read; the constructor is public, so any other instance built
                // also adds its own logout handler.
                if (_instance == null)
                {
                    _instance = new ModuleService();
                }
                return _instance;
            }
        }

        public ModuleService()
        {
            _cloudService = CloudOper.Instance;
            _cloudService.LogoutEvent += new LogoutEventDelegate(res =>
            {
                // Invoke blocks the raising thread until the handler finishes, which in the
                // no-lock branch includes the modal dialog.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Messenger.Default.Send(new LogoutMessage());

                    string reason = res;
                    //没有密码保护
                    if (!LockManager.Instance.LockExist())
                    {
                        var okView = WindowsLoadManager.CreateWindow<MessageBoxView>();
                        okView.ViewModel.BoxType = MessageBoxType.Warn;
                        // The logout reason is formatted into the localized reminder text.
                        okView.ViewModel.Message = string.Format(Entity.Constant.Lanuage.LoginView.LoginInfo.ReminderContent, reason);
                        okView.Topmost = true;
                        okView.ShowDialog();
                        // Shutdown runs only after the user closes the warning.
                        App.Current.Shutdown();
                    }
                    else
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warn, reason);
                    }
                }));
            });

            _cloudTemplateService = CloudTemplateOper.Instance;
        }
    }
}
