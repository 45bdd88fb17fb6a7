/*
 * Maps a PrintPageNum to a radio-button checked state by comparing its integer value with the
 * integer in the binding parameter, and maps a checked button back to that enum value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
	/// <summary>
	/// 单选按钮的转换器
	/// </summary>
	public class PrintPageNumToBoolConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (int)(PrintPageNum)value == (int.Parse(parameter.ToString()));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if(!(bool)value)
			{
				// An unchecked button returns null and does not supply a page-range value.
				return null;
			}

			return (PrintPageNum)(int.Parse(parameter.ToString()));
		}

		#endregion
	}
}
