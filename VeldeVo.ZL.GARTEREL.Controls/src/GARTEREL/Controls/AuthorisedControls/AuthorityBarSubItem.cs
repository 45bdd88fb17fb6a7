/*
 * Extends the DevExpress bar sub-menu with dependency properties that place it in an authority
 * tree and decide whether it is allowed, and ties Allow to the item's IsVisible. Allow reaches
 * IsVisible by two paths. The CLR setter writes it directly. The OnAllowChanged callback writes it
 * whenever the dependency property's value actually changes, which covers bindings, styles and
 * XAML. The other properties only store values through GetValue and SetValue and have no side
 * effects.
 */
using VeldeVo.ZL.Authority;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthorityBarSubItem : DevExpress.Xpf.Bars.BarSubItem, IAuthority
    {
        public static readonly DependencyProperty NNodeNameProperty = DependencyProperty.Register("NNodeName", typeof(string), typeof(AuthorityBarSubItem), new PropertyMetadata(null));
        /// <summary>
        /// Id, ParentId and OrderId default to 0, so an item that sets none of them reports 0 for
        /// each.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(AuthorityBarSubItem), new PropertyMetadata(0));
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register("ParentId", typeof(int), typeof(AuthorityBarSubItem), new PropertyMetadata(0));
        public static readonly DependencyProperty OrderIdProperty = DependencyProperty.Register("OrderId", typeof(int), typeof(AuthorityBarSubItem), new PropertyMetadata(0));
        public static readonly DependencyProperty AuthorityGroupProperty = DependencyProperty.Register("AuthorityGroup", typeof(string), typeof(AuthorityBarSubItem), new PropertyMetadata(null));
        /// <summary>
        /// Allow defaults to false, but the item stays visible until Allow is set or changes, so a
        /// fresh item is not hidden by default.
        /// </summary>
        public static readonly DependencyProperty AllowProperty = DependencyProperty.Register("Allow", typeof(bool), typeof(AuthorityBarSubItem), new PropertyMetadata(false, OnAllowChanged));
        public static readonly DependencyProperty AuthorityKeyProperty = DependencyProperty.Register("AuthorityKey", typeof(string), typeof(AuthorityBarSubItem), new PropertyMetadata(null));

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
            // XAML, bindings and styles write the dependency property directly and skip this body;
            // OnAllowChanged updates IsVisible for them.
            set
            {
                SetValue(AllowProperty, value);
                // SetValue raises OnAllowChanged only when the value differs, so setting false on
                // a fresh item (false to false) fires no callback; this line hides the item in
                // that case.
                IsVisible = value;
            }
        }
        public string AuthorityKey
        {
            get { return (string)GetValue(AuthorityKeyProperty); }
            set { SetValue(AuthorityKeyProperty, value); }
        }
        /// <summary>
        /// A static callback shared by every instance: d is the item whose Allow changed and
        /// NewValue is the boxed bool just stored, so both casts hold.
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuthorityBarSubItem)d).IsVisible = (bool)e.NewValue;
        }
    }
}
