/*
 * Wraps the DevExpress ribbon page group with the authority dependency properties shared by the
 * other authorised controls, and lets Allow show or hide the whole group through IsVisible. The
 * setter applies the value at once, and OnAllowChanged applies it whenever the dependency property
 * changes by any route. NNodeName, Id, ParentId, OrderId, AuthorityGroup and AuthorityKey only
 * store values; nothing in this class reads them.
 */
using VeldeVo.ZL.Authority;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthorityRibbonPageGroup : DevExpress.Xpf.Ribbon.RibbonPageGroup, IAuthority
    {
        /// <summary>
        /// Each registered name must match its CLR property name, because XAML and bindings find
        /// these properties by that string.
        /// </summary>
        public static readonly DependencyProperty NNodeNameProperty = DependencyProperty.Register("NNodeName", typeof(string), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(null));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(0));
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register("ParentId", typeof(int), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(0));
        /// <summary>
        /// OrderId defaults to 0, like Id and ParentId.
        /// </summary>
        public static readonly DependencyProperty OrderIdProperty = DependencyProperty.Register("OrderId", typeof(int), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(0));
        public static readonly DependencyProperty AuthorityGroupProperty = DependencyProperty.Register("AuthorityGroup", typeof(string), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(null));
        /// <summary>
        /// Allow defaults to false, yet the group remains visible until Allow is set or changes.
        /// </summary>
        public static readonly DependencyProperty AllowProperty = DependencyProperty.Register("Allow", typeof(bool), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(false, OnAllowChanged));
        public static readonly DependencyProperty AuthorityKeyProperty = DependencyProperty.Register("AuthorityKey", typeof(string), typeof(AuthorityRibbonPageGroup), new PropertyMetadata(null));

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
            // XAML, bindings and styles set AllowProperty directly and skip this setter;
            // OnAllowChanged updates IsVisible for them.
            set
            {
                SetValue(AllowProperty, value);
                // This is kept even though the callback also sets IsVisible: assigning a value
                // equal to the stored one, such as false on a new group, triggers no callback.
                base.IsVisible = value;
            }
        }
        public string AuthorityKey
        {
            get { return (string)GetValue(AuthorityKeyProperty); }
            set { SetValue(AuthorityKeyProperty, value); }
        }
        /// <summary>
        /// This runs after the new value is stored, whether it came from this class's setter, a
        /// binding, a style or XAML.
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuthorityRibbonPageGroup)d).IsVisible = (bool)e.NewValue;
        }
    }
}
