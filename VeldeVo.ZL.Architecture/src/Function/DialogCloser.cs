using System.Windows;
namespace VeldeVo.ZL.Architecture.Function
{
  /// <summary>
  /// Helper class to resolve the "DialogResult can only be set after Show has been called." exception
  /// if you were to do this in the ViewModel when using Window.ShowDialog.
  /// </summary>
  public static class DialogCloser
  {
    public static readonly DependencyProperty DialogResultProperty =
        DependencyProperty.RegisterAttached(
            "DialogResult",
            typeof(bool?),
            typeof(DialogCloser),
            new PropertyMetadata(DialogResultChanged));

    private static void DialogResultChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
      // Only a Window can take a DialogResult; the property is ignored on any other element.
      var window = d as Window;
      if (window != null)
        window.DialogResult = e.NewValue as bool?;
    }

    public static void SetDialogResult(Window target, bool? value)
    {
      target.SetValue(DialogResultProperty, value);
    }
  }
}
