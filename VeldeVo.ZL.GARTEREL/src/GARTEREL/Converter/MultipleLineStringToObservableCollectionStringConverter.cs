using DevExpress.Xpf.CodeView;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    /// <summary>
    /// 字符到字符集合
    /// </summary>
    public class MultipleLineStringToObservableCollectionStringConverter : IValueConverter
    {
        /// <summary>
        /// 字符集合按换行连接成字符
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not an ObservableCollection of strings shows as an empty string.
            if (value is ObservableCollection<string> source) {
                return String.Join(Environment.NewLine, source);
            }
            return string.Empty;
        }

        /// <summary>
        /// 按换行分隔符将字符切割成集合
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Lines replace the items of the collection passed as parameter;
            // without one a new collection is made.
            ObservableCollection<string> source = parameter as ObservableCollection<string> ?? new ObservableCollection<string>();
            if (value is string str) {
                // Splitting on each newline character with empty entries removed drops blank
                // lines, so "a\r\n\r\nb" gives two items.
                string[] lines = str.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                source.Clear();
                source.AddRange(lines);
            }

            return source;
        }
    }
}
