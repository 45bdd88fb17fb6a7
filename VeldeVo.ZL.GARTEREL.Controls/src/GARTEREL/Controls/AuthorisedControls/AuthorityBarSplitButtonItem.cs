/*
 * Extends the DevExpress split button item with an Allow flag that controls visibility, and with
 * id, order, name and key values held as dependency properties owned by this class. Every wrapper
 * reads and writes through the property system, so bindings and styles work on the same storage.
 * Together, the Allow setter and OnAllowChanged keep IsVisible matching Allow, whether the value
 * is assigned in code or supplied through the property system.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    using DevExpress.Xpf.Bars;
    using VeldeVo.ZL.Authority;
    using System.Windows;

    public class AuthorityBarSplitButtonItem : BarSplitButtonItem, IAuthority, INode
    {
        /// <summary>
        /// Registered per owner type, so these names do not collide with the identical
        /// registrations on the other authority items. Strings default to null and ints default to
        /// 0.
        /// </summary>
        public static readonly DependencyProperty NNodeNameProperty = DependencyProperty.Register("NNodeName", typeof(string), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(null));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(0));
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register("ParentId", typeof(int), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(0));
        public static readonly DependencyProperty OrderIdProperty = DependencyProperty.Register("OrderId", typeof(int), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(0));
        public static readonly DependencyProperty AuthorityGroupProperty = DependencyProperty.Register("AuthorityGroup", typeof(string), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to false, but visibility is only changed when Allow is set or changes, so an item
        /// never given Allow stays visible.
        /// </summary>
        public static readonly DependencyProperty AllowProperty = DependencyProperty.Register("Allow", typeof(bool), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(false, OnAllowChanged));
        public static readonly DependencyProperty AuthorityKeyProperty = DependencyProperty.Register("AuthorityKey", typeof(string), typeof(AuthorityBarSplitButtonItem), new PropertyMetadata(null));

        /// <summary>
        /// The property system triggers this on a real change of Allow, including one made by a
        /// binding, and it copies the new bool to IsVisible.
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuthorityBarSplitButtonItem) d).IsVisible = (bool) e.NewValue;
        }

        /// <summary>
        /// The getter returns the effective value, which may come from a binding or style rather
        /// than from this setter.
        /// </summary>
        public bool Allow
        {
            get
            {
                return (bool) base.GetValue(AllowProperty);
            }
            set
            {
                // If Allow already holds this value, SetValue raises no change and OnAllowChanged
                // is skipped. Without the assignment below, writing false over the default would
                // leave the item visible.
                base.SetValue(AllowProperty, value);
                // A binding or style writes AllowProperty directly and skips this line;
                // OnAllowChanged updates visibility in that case.
                base.IsVisible = value;
            }
        }

        /// <summary>
        /// AuthorityGroup and AuthorityKey are stored as given and are null until set. Empty
        /// strings are kept as they are.
        /// </summary>
        public string AuthorityGroup
        {
            get
            {
                return (string) base.GetValue(AuthorityGroupProperty);
            }
            set
            {
                base.SetValue(AuthorityGroupProperty, value);
            }
        }

        public string AuthorityKey
        {
            get
            {
                return (string) base.GetValue(AuthorityKeyProperty);
            }
            set
            {
                base.SetValue(AuthorityKeyProperty, value);
            }
        }

        public int Id
        {
            get
            {
                return (int) base.GetValue(IdProperty);
            }
            set
            {
                base.SetValue(IdProperty, value);
            }
        }

        public string NNodeName
        {
            get
            {
                return (string) base.GetValue(NNodeNameProperty);
            }
            set
            {
                base.SetValue(NNodeNameProperty, value);
            }
        }

        public int OrderId
        {
            get
            {
                return (int) base.GetValue(OrderIdProperty);
            }
            set
            {
                base.SetValue(OrderIdProperty, value);
            }
        }

        public int ParentId
        {
            get
            {
                return (int) base.GetValue(ParentIdProperty);
            }
            set
            {
                base.SetValue(ParentIdProperty, value);
            }
        }
    }
}
