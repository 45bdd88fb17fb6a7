/*
 * Provides a WPF menu item that carries authority metadata as dependency properties, whose Allow
 * value shows the item or collapses it out of the menu layout. The setter and the OnAllowChanged
 * callback both map true to Visible and false to Collapsed; the callback covers writes made
 * through bindings, styles or XAML. Two subclasses each add a second flag, EditorAvailable and
 * LockAvailable, kept in a plain field and copied to IsEnabled. These flags govern whether a
 * visible item can be clicked, not whether it shows.
 */
using VeldeVo.ZL.Authority;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthorityMenuItem : System.Windows.Controls.MenuItem, IAuthority
    {
        public static readonly DependencyProperty NNodeNameProperty = DependencyProperty.Register("NNodeName", typeof(string), typeof(AuthorityMenuItem), new PropertyMetadata(null));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(AuthorityMenuItem), new PropertyMetadata(0));
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register("ParentId", typeof(int), typeof(AuthorityMenuItem), new PropertyMetadata(0));
        public static readonly DependencyProperty OrderIdProperty = DependencyProperty.Register("OrderId", typeof(int), typeof(AuthorityMenuItem), new PropertyMetadata(0));
        public static readonly DependencyProperty AuthorityGroupProperty = DependencyProperty.Register("AuthorityGroup", typeof(string), typeof(AuthorityMenuItem), new PropertyMetadata(null));
        /// <summary>
        /// Allow defaults to false, but a new item starts Visible, because the callback runs only
        /// when the value changes.
        /// </summary>
        public static readonly DependencyProperty AllowProperty = DependencyProperty.Register("Allow", typeof(bool), typeof(AuthorityMenuItem), new PropertyMetadata(false, OnAllowChanged));
        public static readonly DependencyProperty AuthorityKeyProperty = DependencyProperty.Register("AuthorityKey", typeof(string), typeof(AuthorityMenuItem), new PropertyMetadata(null));

        public string NNodeName
        {
            get { return (string)GetValue(NNodeNameProperty); }
            set { SetValue(NNodeNameProperty, value); }
        }
        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
        public int ParentId
        {
            get { return (int)GetValue(ParentIdProperty); }
            set { SetValue(ParentIdProperty, value); }
        }
        public int OrderId
        {
            get { return (int)GetValue(OrderIdProperty); }
            set { SetValue(OrderIdProperty, value); }
        }
        public string AuthorityGroup
        {
            get { return (string)GetValue(AuthorityGroupProperty); }
            set { SetValue(AuthorityGroupProperty, value); }
        }
        public bool Allow
        {
            get { return (bool)GetValue(AllowProperty); }
            set
            {
                SetValue(AllowProperty, value);
                // Collapsed is used instead of Hidden, so a refused item takes no space and its
                // neighbours close the gap. Bindings and XAML skip this setter; OnAllowChanged
                // does the same for them.
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public string AuthorityKey
        {
            get { return (string)GetValue(AuthorityKeyProperty); }
            set { SetValue(AuthorityKeyProperty, value); }
        }
        /// <summary>
        /// This shares its mapping with the setter; if one is changed the other must match, or
        /// items set in code and items set by binding would hide differently.
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuthorityMenuItem)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public class EditorAuthorityMenuItem : AuthorityMenuItem, IEditorAuthority
    {
        /// <summary>
        /// This is a plain field, not a dependency property, so EditorAvailable cannot be the
        /// target of a binding or style and raises no change notice. It starts false while
        /// IsEnabled starts true, so the item stays enabled until the property is assigned.
        /// </summary>
        private bool _editorAvailable;
        public bool EditorAvailable
        {
            get { return _editorAvailable; }
            set 
            { 
                _editorAvailable = value;
                IsEnabled = value;
            }
        }
    }

    public class LockAuthorityMenuItem : AuthorityMenuItem, ILockAuthority
    {
        /// <summary>
        /// This follows the same pattern as EditorAvailable: each subclass writes IsEnabled from
        /// its one flag, so the last assignment decides whether the item is enabled.
        /// </summary>
        private bool _lockAvailable;
        public bool LockAvailable
        {
            get { return _lockAvailable; }
            set
            {
                _lockAvailable = value;
                IsEnabled = value;
            }
        }
    }
}
