/*
 * Drives one shared DevExpress splash screen of type WaitViewWithCancel through static calls, so
 * code can report long-running work without holding a reference to the window. Show, ShowTitle and
 * SetProgressStateSettings open the splash screen when none is active and then forward their value
 * to it. SetProgress and SetCaption act only while it is active, and Close shuts it and
 * reactivates the main window. Every update travels through CallSplashScreenMethod, which runs the
 * given lambda against the splash window instance. A typical sequence is Show, then optional
 * SetCancelDelegete and SetProgress calls, then Close.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls.CommonControls
{
    /// <summary>
    /// 进度条界面帮助类
    /// </summary>

    public class ProgressView
    {
        /// <summary>
        /// 关闭
        /// </summary>
        public static void Close()
        {
            // Guarding on IsActive makes Close harmless when no splash screen is open, and the
            // main window is activated only when one was actually closed.
            if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
            {
                DevExpress.Xpf.Core.DXSplashScreen.Close();
                Application.Current.MainWindow.Activate();
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="message"></param>
        public static void Show(string message)
        {
            // Opening only when inactive means repeated Show calls reuse the open splash screen
            // and just replace its message.
            if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                DevExpress.Xpf.Core.DXSplashScreen.Show<WaitViewWithCancel>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x =>
            {
                x.SetMessage(message);
            });
        }

        /// <summary>
        /// 判断进度条样式
        /// </summary>
        /// <param name="isIndeterminate"></param>
        public static void SetProgressStateSettings(bool isIndeterminate)
        {
            if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                DevExpress.Xpf.Core.DXSplashScreen.Show<WaitViewWithCancel>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x =>
            {
                x.SetProgressStateSettings(isIndeterminate);
            });
        }

        /// <summary>
        /// 显示标题
        /// </summary>
        /// <param name="title"></param>
        public static void ShowTitle(string title)
        {
            if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                DevExpress.Xpf.Core.DXSplashScreen.Show<WaitViewWithCancel>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
            DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x =>
            {
                x.SetTitle(title);
            });
        }

        /// <summary>
        /// 设置取消按钮click方法
        /// </summary>
        /// <param name="action"></param>
        public static void SetCancelDelegete(Action action)
        {
            // This neither checks IsActive nor opens the splash screen; it relies on an earlier
            // Show, ShowTitle or SetProgressStateSettings call having opened it.
            DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x =>
            {
                x.SetCancelDelegete(action);
            });
        }

        /// <summary>
        /// 设置进度条值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        public static void SetProgress(double value, double maxValue)
        {
            if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
            {
                DevExpress.Xpf.Core.DXSplashScreen.UseDefaultAltTabBehavior = true;
                // The value reaches the bar through ISplashScreen.Progress, which sets
                // progressBar.Value, while the bar's Maximum comes from maxValue in the call
                // below; value is read on that scale, e.g. 30 with maxValue 120 fills a quarter of
                // the bar.
                DevExpress.Xpf.Core.DXSplashScreen.Progress(value, 100);

                DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x =>
                {
                    x.SetMaxProgress(maxValue);
                });
            }
        }

        /// <summary>
        /// 设置界面信息
        /// </summary>
        /// <param name="value"></param>
        public static void SetCaption(string value)
        {
            if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x => x.SetCaption(value));
        }

        /// <summary>
        /// 设置取消按钮是否显示
        /// </summary>
        /// <param name="visibility"></param>
        public static void SetBtnCancelVisibility(Visibility visibility)
        {
            DevExpress.Xpf.Core.DXSplashScreen.CallSplashScreenMethod<WaitViewWithCancel>(x => x.BtnCancel.Visibility = visibility);
        }
    }
}
