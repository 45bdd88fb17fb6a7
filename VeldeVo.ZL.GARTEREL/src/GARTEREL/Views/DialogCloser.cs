/*
 * Defines an attached nullable-bool DialogResult property. When its value changes on a Window, the
 * new value is copied to that window's DialogResult, so a binding or SetDialogResult can close a
 * dialog. Targets that are not Windows are ignored.
 */
using System;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// 对话框关闭辅助类
    /// </summary>
    public static class DialogCloser
    {
            //附加属性通过该字段进行存储
            public static readonly DependencyProperty DialogResultProperty =
                DependencyProperty.RegisterAttached(
                    "DialogResult",//名字可以自定义,看名字知意义
                    typeof(bool?),//这个是设置DialogResult属性为bool型
                    typeof(DialogCloser),//这个就是DialogCloser的类型
                    new PropertyMetadata(DialogResultChanged));//这相当于声明了附加属性的changed处理方法

            private static void DialogResultChanged(
                DependencyObject d,
                DependencyPropertyChangedEventArgs e)
            {
                var window = d as Window;
                // In WPF, assigning Window.DialogResult closes a window that was opened with
                // ShowDialog.
                if (window != null)
                    window.DialogResult = e.NewValue as Nullable<bool>;
            }

            public static void SetDialogResult(Window target, Nullable<bool> value)
            {
                // Goes through SetValue so the change callback runs, exactly as a binding update
                // would.
                target.SetValue(DialogResultProperty, value);
            }
        }
}
