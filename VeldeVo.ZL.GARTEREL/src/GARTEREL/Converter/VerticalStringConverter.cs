/*
 * Lays text out vertically by putting a line break between characters, so each character sits on
 * its own line; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class VerticalStringConverter : IValueConverter
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            string str = string.Empty;
            // The value is used when it is a string; otherwise a string parameter serves as
            // fallback text, and with neither the result is empty.
            if (value is string)
            {
                str = (string)value;
            }
            else if (parameter is string)
            {
                str = (string)parameter;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                // No break follows the last character: "ABC" becomes "A\nB\nC", and a
                // one-character string is returned unchanged.
                if (i == str.Length - 1)
                {
                    sb.Append(str[i]);
                }
                else
                {
                    sb.Append(str[i]);
                    sb.Append('\n');
                }
            }
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
