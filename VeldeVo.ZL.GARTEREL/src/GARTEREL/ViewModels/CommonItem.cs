/*
 * A selectable text/value item that notifies binding targets only when IsSelected changes. Text
 * and Value are plain auto-properties and raise no notification, so a view picks up only the
 * values they hold when it binds.
 */
using System.ComponentModel;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class CommonItem : INotifyPropertyChanged
    {
        public string Text { get; set; }
        public string Value { get; set; }
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
        public CommonItem(string text, string value, bool isSelected)
        {
            Text = text;
            Value = value;
            IsSelected = isSelected;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
