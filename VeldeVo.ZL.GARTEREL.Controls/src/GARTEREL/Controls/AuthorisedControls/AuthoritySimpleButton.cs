/*
 * A DevExpress SimpleButton that carries authority values (NNodeName, Id, ParentId, OrderId,
 * AuthorityGroup, Allow, AuthorityKey) as WPF dependency properties, so XAML can set or bind them.
 * Only Allow has behaviour: assigning it through the CLR property shows or collapses the button.
 * The other values are only stored and read back by whatever code reads them.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthoritySimpleButton : SimpleButton, IAuthority
    {
        #region 依赖属性
        /// <summary>
        /// Each registration gives a default: null for the string properties, 0 for the int
        /// properties and false for Allow. None has a change callback, so storing a value does
        /// nothing beyond the property system.
        /// </summary>
        public static readonly DependencyProperty NNodeNameProperty =
            DependencyProperty.Register(nameof(NNodeName), typeof(string), typeof(AuthoritySimpleButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register(nameof(Id), typeof(int), typeof(AuthoritySimpleButton), new PropertyMetadata(0));

        public static readonly DependencyProperty ParentIdProperty =
            DependencyProperty.Register(nameof(ParentId), typeof(int), typeof(AuthoritySimpleButton), new PropertyMetadata(0));

        public static readonly DependencyProperty OrderIdProperty =
            DependencyProperty.Register(nameof(OrderId), typeof(int), typeof(AuthoritySimpleButton), new PropertyMetadata(0));

        public static readonly DependencyProperty AuthorityGroupProperty =
            DependencyProperty.Register(nameof(AuthorityGroup), typeof(string), typeof(AuthoritySimpleButton), new PropertyMetadata(null));

        public static readonly DependencyProperty AllowProperty =
            DependencyProperty.Register(nameof(Allow), typeof(bool), typeof(AuthoritySimpleButton), new PropertyMetadata(false));

        public static readonly DependencyProperty AuthorityKeyProperty =
            DependencyProperty.Register(nameof(AuthorityKey), typeof(string), typeof(AuthoritySimpleButton), new PropertyMetadata(null));
        #endregion

        #region 依赖属性绑定

        public string NNodeName
        {
            get => (string)GetValue(NNodeNameProperty);
            set => SetValue(NNodeNameProperty, value);
        }

        public int Id
        {
            get => (int)GetValue(IdProperty);
            set => SetValue(IdProperty, value);
        }

        public int ParentId
        {
            get => (int)GetValue(ParentIdProperty);
            set => SetValue(ParentIdProperty, value);
        }

        public int OrderId
        {
            get => (int)GetValue(OrderIdProperty);
            set => SetValue(OrderIdProperty, value);
        }

        public string AuthorityGroup
        {
            get => (string)GetValue(AuthorityGroupProperty);
            set => SetValue(AuthorityGroupProperty, value);
        }

        public bool Allow
        {
            get => (bool)GetValue(AllowProperty);
            set
            {
                SetValue(AllowProperty, value);
                // Visibility follows Allow only when this setter runs. A binding or a direct
                // SetValue on AllowProperty writes the value without passing here, and the default
                // false leaves the button visible until Allow is assigned. Collapsed also removes
                // the button from layout, unlike Hidden.
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string AuthorityKey
        {
            get => (string)GetValue(AuthorityKeyProperty);
            set => SetValue(AuthorityKeyProperty, value);
        } 
        #endregion
    }
}
