/*
 * Binds a Web Forms DropDownList to a data source in one call, with an option to keep a blank
 * first item ahead of the bound items.
 */
using System.Web.UI.WebControls;

namespace VeldeVo.Common.Extension.WebControlsExt {
	public static class ExtDropDownList {
		/// <summary>
		/// 数据绑定
		/// </summary>
		public static void DataBind(this DropDownList source, object dataSource, string textField, string valueField, bool appedNullOption) {
			if (appedNullOption) {
				// Without AppendDataBoundItems, DataBind would clear the list and drop the blank
				// item added next.
				source.AppendDataBoundItems = true;
				source.Items.Add(string.Empty);
			}
			DataBind(source,dataSource, textField, valueField);
		}
		/// <summary>
		/// 数据绑定
		/// </summary>
		public static void DataBind(this DropDownList source, object dataSource, string textField, string valueField) {
			source.DataSource = dataSource;
			// Empty field names leave the control's current DataTextField and DataValueField
			// unchanged.
			if (!string.IsNullOrEmpty(textField)) {
				source.DataTextField = textField;
			}
			if (!string.IsNullOrEmpty(valueField)) {
				source.DataValueField = valueField;
			}
			source.DataBind();
		}
	}
}
