/*
 * Code-behind of a one-value input dialog: OK closes it with DialogResult true only when the value
 * passes every check; otherwise tbError shows why and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ac.CommonInterfaces.UI
{
	/// <summary>
	/// Asks for one value; OK refuses an empty value, invalid file-name characters when asked, and a reserved name.
	/// </summary>
	public partial class GetValue : Window
	{
		private readonly bool _allowEmpty;

		public bool CheckIsValidFileName { get; set; }
		public List<string> ReservedNames { get; set; } = new List<string>();

		public GetValue(bool allowEmpty)
		{
			InitializeComponent();
			_allowEmpty = allowEmpty;
		}

		private void OkClick(object sender, RoutedEventArgs e)
		{
			var value = tbValue.Text;
			// Checks stop at the first failure; allowEmpty skips only the emptiness check, and a
			// reserved "Default" also refuses "default", as case is ignored.
			if (!_allowEmpty && string.IsNullOrWhiteSpace(value))
				tbError.Text = "Enter a value.";
			else if (CheckIsValidFileName && value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				tbError.Text = "The value holds characters that a file name cannot have.";
			else if (ReservedNames.Any(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase)))
				tbError.Text = "This name is already taken.";
			else
				DialogResult = true;
		}
	}
}
