/*
 * Static helpers that show the application's message, choice and text-input windows, each created
 * through WindowsLoadManager and kept topmost. ShowConfirmBox queues its window on the UI
 * dispatcher and returns at once. ShowChooseMessageBox and GetName block on ShowDialog and turn
 * the dialog result into a bool. The shorter choice overloads fall through to the four-argument
 * one, with Cancel as the default button and null button texts.
 */
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Views;
using System;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    /// <summary>
    /// 汇总窗口类
    /// </summary>
    public static class PmShowBox
    {
        /// <summary>
        /// 消息确认框
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="message">描述消息</param>
        public static void ShowConfirmBox(MessageBoxType type, string message)
        {
            // Without a running WPF application there is no dispatcher, so the message is dropped
            // silently.
            if (Application.Current == null)
            {
                return;
            }
            // BeginInvoke lets worker threads call this, and it returns before the box is shown,
            // so callers neither wait nor get a result.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var okView = WindowsLoadManager.CreateWindow<MessageBoxView>();
                okView.ViewModel.BoxType = type;
                okView.ViewModel.Message = message;
                okView.Topmost = true;
                okView.ShowDialog();
                // The main window is activated again after the topmost box closes.
                App.Current.MainWindow.Activate();
            }));
        }

        /// <summary>
        /// 消息选择框
        /// </summary>
        /// <param name="message">中心消息</param>
        /// <returns>True:确认,False:取消</returns>
        public static bool ShowChooseMessageBox(string message)
        {
            return ShowChooseMessageBox(message, MessageBoxDefaultButtonType.Cancel);
        }

        /// <summary>
        /// 消息选择框
        /// </summary>
        /// <param name="message">中心消息</param>
        /// <param name="defaultButtonType">默认窗口类型</param>
        /// <returns>True:确认,False:取消</returns>
        public static bool ShowChooseMessageBox(string message, MessageBoxDefaultButtonType defaultButtonType)
        {
            return ShowChooseMessageBox(message, defaultButtonType, null, null);
        }

        /// <summary>
        /// 消息选择框
        /// </summary>
        /// <param name="message">中心消息</param>
        /// <param name="defaultButtonType">默认窗口类型</param>
        /// <param name="okContent">确认按钮文字内容</param>
        /// <param name="cancelContent">取消按钮内容</param>
        /// <returns>True:确认,False:取消</returns>
        public static bool ShowChooseMessageBox(string message, MessageBoxDefaultButtonType defaultButtonType, string okContent, string cancelContent)
        {
            // Unlike ShowConfirmBox this does no dispatching, so it has to run on the UI thread,
            // and it blocks until the user answers.
            var chooseView = WindowsLoadManager.CreateWindow<MessageBoxView>();
            chooseView.ViewModel.DefaultButtonType = defaultButtonType;
            chooseView.ViewModel.BoxType = MessageBoxType.Select;
            chooseView.ViewModel.Message = message;
            // Null or empty button texts leave the view model's own captions in place.
            if (!string.IsNullOrEmpty(okContent))
            {
                chooseView.ViewModel.OkButtonDisplayContent = okContent;
            }
            if (!string.IsNullOrEmpty(cancelContent))
            {
                chooseView.ViewModel.CancelButtonDisplayContent = cancelContent;
            }
            chooseView.Topmost = true;
            bool? result = chooseView.ShowDialog();
            // ShowDialog returns bool?, and both null and false count as cancel.
            if (result != null && result == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 显示文字
        /// </summary>
        /// <param name="textContent">文本内容</param>
        /// <param name="title">标题</param>
        /// <param name="name">输入框文字内容</param>
        /// <param name="showSpecialBtn">是否显示特殊四个字符</param>
        /// <param name="maxLength">最大尺寸</param>
        /// <returns>true 确认 false取消</returns>
        public static bool GetName(ref string textContent, string title, string name, bool showSpecialBtn = true, int maxLength = 0)
        {
            // The current text, the title and the name are passed to WindowsLoadManager in this
            // order as the window's arguments.
            var setName = WindowsLoadManager.CreateWindow<SetName>(new object[] { textContent, title, name });
            // WPF treats a MaxLength of 0, the default here, as no limit.
            setName.TextContext.MaxLength = maxLength;
            setName.Topmost = true;

            // Hidden, unlike Collapsed, keeps the button's layout space.
            setName.BtnSpecial.Visibility=showSpecialBtn==true? Visibility.Visible : Visibility.Hidden;
            var dialogResult = setName.ShowDialog();
            if (dialogResult == true)
            {
                // textContent changes only on confirm; on cancel the caller's string stays as it
                // was.
                textContent = setName.TextContext.Text;
                return true;
            }
            return false;
        }
    }
}
