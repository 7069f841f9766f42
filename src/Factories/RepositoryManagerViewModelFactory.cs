/*
 * Builds a configuration manager over one folder: a single DirectoryRepository fills all four
 * repository roles the manager takes, alongside a fresh holder for the current configuration and a
 * factory for the "Default" configuration.
 */
using Ac.CommonInterfaces.Repositories;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Prism.Events;
using Tallenex.Bimaxon.UI.ViewModels;
using Tallenex.Utilities.DataConversion;

namespace Tallenex.Bimaxon.UI.Factories
{
	public static class RepositoryManagerViewModelFactory
	{
		/// <summary>
		/// A configuration manager over one folder of JSON files; call Init on it before use.
		/// </summary>
		public static RepositoryManagerViewModel<T> Create<T>(IEventAggregator eventAggregator, string directory,
			bool useEventForSaving) where T : class, IConfiguration, new()
		{
			// Files in the folder are read and written as JSON with System.Text.Json defaults.
			var directoryRepository = new DirectoryRepository<T>(directory, new JsonSerializer());
			return new RepositoryManagerViewModel<T>(eventAggregator, useEventForSaving, directory,
				new CurrentRepositoryProvider<T>(), directoryRepository, directoryRepository,
				new DefaultConfigurationFactory<T>(), directoryRepository, directoryRepository);
		}
	}
}
