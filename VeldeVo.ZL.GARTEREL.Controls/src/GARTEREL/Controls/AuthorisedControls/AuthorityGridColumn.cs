/*
 * Adds to the DevExpress grid column the same authority dependency properties as the other
 * authorised controls, and makes Allow drive the column's Visible flag. Code that assigns Allow in
 * C# goes through the setter, which stores the value and sets Visible at once. Assignments that
 * bypass the setter reach Visible through OnAllowChanged, which runs only when the stored value
 * changes. The remaining properties only hold values and change nothing else.
 */
using VeldeVo.ZL.Authority;
using System.Windows;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthorityGridColumn : DevExpress.Xpf.Grid.GridColumn, IAuthority
    {
        public static readonly DependencyProperty NNodeNameProperty = DependencyProperty.Register("NNodeName", typeof(string), typeof(AuthorityGridColumn), new PropertyMetadata(null));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(int), typeof(AuthorityGridColumn), new PropertyMetadata(0));
        public static readonly DependencyProperty ParentIdProperty = DependencyProperty.Register("ParentId", typeof(int), typeof(AuthorityGridColumn), new PropertyMetadata(0));
        public static readonly DependencyProperty OrderIdProperty = DependencyProperty.Register("OrderId", typeof(int), typeof(AuthorityGridColumn), new PropertyMetadata(0));
        /// <summary>
        /// AuthorityGroup, like NNodeName and AuthorityKey, defaults to null, so code that reads
        /// these strings must allow for an unset value.
        /// </summary>
        public static readonly DependencyProperty AuthorityGroupProperty = DependencyProperty.Register("AuthorityGroup", typeof(string), typeof(AuthorityGridColumn), new PropertyMetadata(null));
        /// <summary>
        /// Allow defaults to false, but the column stays visible until Allow is set or changes.
        /// </summary>
        public static readonly DependencyProperty AllowProperty = DependencyProperty.Register("Allow", typeof(bool), typeof(AuthorityGridColumn), new PropertyMetadata(false, OnAllowChanged));
        public static readonly DependencyProperty AuthorityKeyProperty = DependencyProperty.Register("AuthorityKey", typeof(string), typeof(AuthorityGridColumn), new PropertyMetadata(null));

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
            // XAML, bindings and styles write AllowProperty without running this code;
            // OnAllowChanged updates Visible for them.
            set
            {
                SetValue(AllowProperty, value);
                // This is needed besides the callback: writing the current value again, such as
                // false on a new column, raises no change, so only this line hides the column
                // then.
                base.Visible = value;
            }
        }
        public string AuthorityKey
        {
            get { return (string)GetValue(AuthorityKeyProperty); }
            set { SetValue(AuthorityKeyProperty, value); }
        }
        /// <summary>
        /// Casting d is sound because the property is registered with AuthorityGridColumn as its
        /// owner, and e.NewValue is a bool because the property is registered as typeof(bool).
        /// </summary>
        private static void OnAllowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AuthorityGridColumn)d).Visible = (bool)e.NewValue;
        }
    }
}
