/*
 * Splash window shown by ProgressView. It implements ISplashScreen so the DevExpress splash
 * manager can push progress values to it and close it, and it exposes setters for the title,
 * message, caption, bar maximum and bar style. The cancel button starts hidden and becomes visible
 * once a cancel action is registered; clicking it runs that action.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace VeldeVo.ZL.GARTEREL.Controls.CommonControls
{
    /// <summary>
    /// WaitViewWithCancel.xaml 的交互逻辑
    /// </summary>
    public partial class WaitViewWithCancel : BaseWindow,ISplashScreen
    {
        #region Private Fields

        private Action _cancelAction;

        #endregion

       public WaitViewWithCancel()
        {
            InitializeComponent();
            BtnCancel.Visibility=Visibility.Hidden;
        }

        #region ISplashScreen 成员

        public void Progress(double value)
        {
            // The value is interpreted against the Maximum set by SetMaxProgress.
            progressBar.Value = value;
        }

        public void CloseSplashScreen()
        {
            Close();
        }

        #endregion

        public void SetProgressStateSettings(bool isIndeterminate)
        {
            if (isIndeterminate)
            {
                progressBar.StyleSettings = new ProgressBarStyleSettings();
                progressBar.ShowBorder = false;
            }
            else
            {
                progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();
                progressBar.Height = 15;
                progressBar.ShowBorder = true;
            }
        }


        public void SetProgressState(bool isIndeterminate)
        { }

        public void SetTitle(string value)
        {
            Title.Text = value;
        }

        public void SetMessage(string value)
        {
            Message.Text = value;
        }

        public void SetCaption(string value)
        {
            Info.Text = value;
        }

        public void SetCancelDelegete(Action action)
        {
            BtnCancel.Visibility = Visibility.Visible;
            // Registering a new action replaces any earlier one, so only the latest runs on click.
            _cancelAction = action;
        }

        public void SetMaxProgress(double maxProgress)
        {
            progressBar.Maximum = maxProgress;
        }

        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            // The click does not close the window; with no action registered it does nothing.
            _cancelAction?.Invoke();
        }
    }
}
