using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Tallenex.Bimaxon.UI.UserControls.CustomControls
{
	/// <summary>
	/// Editable combo box; typing keeps the items whose text contains what is typed.
	/// </summary>
	public class FilterableComboBox : ComboBox
	{
		public FilterableComboBox()
		{
			IsEditable = true;
			IsTextSearchEnabled = false;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			var text = Text;
			Items.Filter = item => ItemText(item).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
			IsDropDownOpen = true;
		}

		/// <summary>
		/// The filter is dropped on closing, as the list may be shared with other combo boxes.
		/// </summary>
		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			Items.Filter = null;
		}

		private string ItemText(object item)
		{
			var property = string.IsNullOrEmpty(DisplayMemberPath) ? null : item?.GetType().GetProperty(DisplayMemberPath);
			return (property != null ? property.GetValue(item) : item)?.ToString() ?? string.Empty;
		}
	}
}
