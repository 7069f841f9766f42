/*
 * Keeps a list of file-backed configurations and tracks which one is selected. Init loads the list
 * from a provider, passes it through a checker, adds a default entry when empty and selects the
 * entry matching the current repository. Save, save-as and rename either act on the selected entry
 * at once or, in event mode, publish an "invoked" event; the handlers subscribed in Initialize
 * then receive an item, write it into CurrentConfig and perform the operation. Selecting a
 * configuration broadcasts RepositoryChangedEvent with its item.
 */
using Tallenex.Bimaxon.Mui;
using Tallenex.Bimaxon.UI.Events;
using Ac.CommonInterfaces;
using Ac.CommonInterfaces.BaseClasses;
using Ac.CommonInterfaces.Repositories;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Ac.CommonInterfaces.UI;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Localization = Tallenex.Bimaxon.Mui.Localization;

namespace Tallenex.Bimaxon.UI.ViewModels
{
	public partial class RepositoryManagerViewModel<T> : BindableBase where T : class, IConfiguration
	{
		/// <summary>
		/// Chooses between acting directly in the command handlers (false) and publishing invoked
		/// events, with the work done in the subscribed handlers (true).
		/// </summary>
		private bool _useEventForSaving;
		private IEventAggregator _eventAggregator;
		private string _repositoryPath;
		private IFactory<T> _defaultRepProvider;
		private IDirectoryRepository<T> _currentDirectoryRepository;
		private IFactory<IRepository<T>, string> _fileRepFactory;
		private CurrentRepositoryProvider<T> _currentConfigProvider;
		private IProvider<List<DeserializedObjectFromFile<T>>> _availableConfigsProvider;
		private IValueProvider<List<DeserializedObjectFromFile<T>>, List<DeserializedObjectFromFile<T>>>
			_availableConfigsChecker;
		private DeserializedObjectFromFile<T> _currentConfig;
		private ObservableCollection<DeserializedObjectFromFile<T>> _availableConfigurations;
		public Window ParentWindow { get; set; }
		public IEventAggregator EventAggregator
		{
			get { return _eventAggregator; }
			set { _eventAggregator = value; }
		}
		public ICommand SaveCommand { get; set; }
		public ICommand SaveAsCommand { get; set; }
		public ICommand RenameCommand { get; set; }
		public ICommand DeleteCommand { get; set; }
		public DeserializedObjectFromFile<T> CurrentConfig
		{
			get { return _currentConfig; }
			set
			{
				// SetProperty's result is ignored, so assigning the same non-null entry again
				// still publishes the event; EventAggregator must be non-null by then.
				SetProperty(ref _currentConfig, value);
				if (_currentConfig != null)
				{
					EventAggregator.GetEvent<RepositoryChangedEvent<T>>().Publish(_currentConfig.Item);
				}
			}
		}
		public ObservableCollection<DeserializedObjectFromFile<T>> AvailableConfigurations
		{
			get { return _availableConfigurations; }
			set { SetProperty(ref _availableConfigurations, value); }
		}
		public RepositoryManagerViewModel(IEventAggregator eventAggregator, bool useEventForSaving,
			string repositoryPath, CurrentRepositoryProvider<T> currentConfigProvider,
			IProvider<List<DeserializedObjectFromFile<T>>> availableConfigsProvider,
			IValueProvider<List<DeserializedObjectFromFile<T>>, List<DeserializedObjectFromFile<T>>>
				availableConfigsChecker, IFactory<T> defaultRepProvider,
			IDirectoryRepository<T> currentDirectoryRepository, IFactory<IRepository<T>, string> fileRepFactory)
		{
			_eventAggregator = eventAggregator;
			_useEventForSaving = useEventForSaving;
			_repositoryPath = repositoryPath;
			_currentConfigProvider = currentConfigProvider;
			_availableConfigsProvider = availableConfigsProvider;
			_availableConfigsChecker = availableConfigsChecker;
			_defaultRepProvider = defaultRepProvider;
			_currentDirectoryRepository = currentDirectoryRepository;
			_fileRepFactory = fileRepFactory;
			// Creates the commands and subscriptions only; the configuration list stays unset
			// until Init is called.
			Initialize();
		}
		private void Initialize()
		{
			SaveCommand = new RelayCommandWithRS(ExecuteSaveCommand, CanExecuteSaveCommand);
			SaveAsCommand = new RelayCommandWithRS(ExecuteSaveAsCommand, CanExecuteSaveAsCommand);
			RenameCommand = new RelayCommandWithRS(ExecuteRenameCommand, CanExecuteRenameCommand);
			DeleteCommand = new RelayCommandWithRS(ExecuteDeleteCommand, CanExecuteDeleteCommand);
			// Subscriptions exist only in event mode, so SaveItem, SaveAsItem(T) and RenameItem(T)
			// are reached only through events.
			if (_useEventForSaving)
			{
				_eventAggregator.GetEvent<RepositorySaveEvent<T>>().Subscribe(SaveItem);
				_eventAggregator.GetEvent<RepositorySaveAsEvent<T>>().Subscribe(SaveAsItem);
				_eventAggregator.GetEvent<RepositoryRenameEvent<T>>().Subscribe(RenameItem);
			}
		}
		public void Init()
		{
			var availableConfigs = _availableConfigsProvider.Provide();
			// The checker's returned list replaces the provider's list, so it decides which
			// entries are shown.
			availableConfigs = _availableConfigsChecker.Provide(availableConfigs);
			AvailableConfigurations = new ObservableCollection<DeserializedObjectFromFile<T>>(availableConfigs);
			AddDefaultIfEmpty();
			// Entries are matched by Equals on their items; with no match the first entry is
			// chosen, and with an empty collection CurrentConfig becomes null.
			var current = _currentConfigProvider.GetCurrentRepository(null);
			CurrentConfig = AvailableConfigurations.FirstOrDefault(x => Equals(x.Item, current)) ??
				AvailableConfigurations.FirstOrDefault();
		}
		private bool CanExecuteSaveCommand(object obj)
		{
			return true;
		}
		private void ExecuteSaveCommand(object obj)
		{
			// Direct mode writes through the selected entry's own FileRep, so a configuration must
			// be selected or this throws.
			if (!_useEventForSaving)
			{
				_currentConfig.FileRep.Save(_currentConfig.Item);
			}
			else
			{
				// The request carries no data; the RepositorySaveEvent subscribed to SaveItem is
				// the one that supplies an item.
				_eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Publish();
			}
		}
		private void SaveItem(T item)
		{
			// The entry's item is replaced before saving, so the listed entry holds what was
			// written to its file.
			_currentConfig.Item = item;
			_currentConfig.FileRep.Save(item);
			SetCurrentRep();
		}
		private bool CanExecuteSaveAsCommand(object obj)
		{
			return true;
		}
		private void ExecuteSaveAsCommand(object obj)
		{
			if (!_useEventForSaving)
			{
				SaveAsItem();
			}
			else
			{
				_eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Publish();
			}
		}
		private void SaveAsItem(T item)
		{
			_currentConfig.Item = item;
			SaveAsItem();
			SetCurrentRep();
		}
		private bool CanExecuteRenameCommand(object obj)
		{
			// Comparing the nullable result with false disables the command when no configuration
			// or item is selected (null) and when the item is the default configuration (true).
			return
				CurrentConfig?.Item?.IsDefaultConfiguration ==
				false;
		}
		private void ExecuteRenameCommand(object obj)
		{
			if (!_useEventForSaving)
			{
				RenameItem();
			}
			else
			{
				_eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Publish();
			}
		}
		private void RenameItem(T item)
		{
			_currentConfig.Item = item;
			RenameItem();
		}
		/// <summary>
		/// Returns the text confirmed in a GetValue dialog, or null when the dialog is cancelled or
		/// anything inside throws, because the catch swallows all exceptions.
		/// </summary>
		private string GetName(string caption, string currentValue)
		{
			try
			{
				GetValue getValue = new GetValue(false);
				getValue.CheckIsValidFileName = true;
				getValue.Title = caption;
				getValue.labelValue.Content = Localization.GetString("messageEnterConfigurationName");
				getValue.tbValue.Text = currentValue;
				// Names of every listed configuration are passed as reserved, e.g. with "A" and
				// "B" listed, neither may be entered.
				getValue.ReservedNames = AvailableConfigurations.Select(x => x.Item.Name).ToList();
				// Without a parent window the dialog has no owner but still opens centred on the
				// screen.
				if (ParentWindow != null)
				{
					getValue.Owner = ParentWindow;
				}
				getValue.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				bool? result = getValue.ShowDialog();
				if (result == true)
				{
					return getValue.tbValue.Text;
				}
			}
			catch
			{
			}
			return null;
		}
		private bool CanExecuteDeleteCommand(object obj)
		{
			// Same rule as rename: only a selected, non-default configuration can be deleted.
			return CurrentConfig?.Item?.IsDefaultConfiguration == false;
		}
	}
}
