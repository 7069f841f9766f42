/*
 * Base for view models that report errors per property through INotifyDataErrorInfo and ask their
 * view to close through the Close event; each change to a property's error list raises
 * ErrorsChanged so bindings re-read GetErrors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tallenex.CommonInterfaces.BaseClasses
{
	/// <summary>
	/// View model base with per-property errors for the view and a Close event the view obeys.
	/// </summary>
	public class ViewModelBaseWithUIValidation : BindableBase, INotifyDataErrorInfo
	{
		private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

		public event Action<bool> Close;
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		public bool HasErrors => _errors.Count > 0;

		public IEnumerable GetErrors(string propertyName)
		{
			// A null name or a property without errors gives null.
			return propertyName != null && _errors.TryGetValue(propertyName, out var errors) ? errors : null;
		}

		protected void AddError(string propertyName, string error)
		{
			if (!_errors.TryGetValue(propertyName, out var errors))
			{
				_errors[propertyName] = errors = new List<string>();
			}
			// A repeated message is ignored and raises no event.
			if (errors.Contains(error)) return;
			errors.Add(error);
			ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
		}

		protected void ClearErrors(string propertyName)
		{
			// Removing the whole list keeps HasErrors true only while some property still has an
			// error.
			if (_errors.Remove(propertyName))
			{
				ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
			}
		}

		public virtual bool CanClose(object parameter)
		{
			return true;
		}

		public void CloseView(bool result)
		{
			Close?.Invoke(result);
		}
	}
}
