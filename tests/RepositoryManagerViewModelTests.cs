/*
 * Tests the generic repository manager view model that the factory builds over a random temp
 * directory, with TestConfiguration as the stored item. Each CreateViewModel call makes a fresh
 * instance on the same directory and shared event aggregator and runs Init, so a later instance
 * reloads what an earlier one wrote. The tests cover creating a default when no file can be read,
 * direct saving, saving through an event round trip, and deletion.
 */
using System.IO;
using System.Linq;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Prism.Events;
using Tallenex.Bimaxon.UI.Events;
using Tallenex.Bimaxon.UI.Factories;
using Tallenex.Bimaxon.UI.ViewModels;
using Xunit;

namespace Tallenex.Bimaxon.UI.Tests
{
	public class RepositoryManagerViewModelTests
	{
		/// <summary>
		/// A minimal IConfiguration; Value lets a test see whether a save persisted.
		/// </summary>
		public class TestConfiguration : IConfiguration
		{
			public string Name { get; set; }
			public bool IsDefaultConfiguration { get; set; }
			public int Value { get; set; }
		}

		private readonly string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Shared so the tests' subscriptions see the events that the view model publishes or
		/// listens for.
		/// </summary>
		private readonly EventAggregator _eventAggregator = new EventAggregator();

		private RepositoryManagerViewModel<TestConfiguration> CreateViewModel(bool useEventForSaving)
		{
			var viewModel = RepositoryManagerViewModelFactory.Create<TestConfiguration>(_eventAggregator, _directory, useEventForSaving);
			viewModel.Init();
			return viewModel;
		}

		[Fact]
		public void InitOnFolderWithoutReadableFileCreatesAndSelectsDefault()
		{
			Directory.CreateDirectory(_directory);
			// "{" is not valid JSON, so the folder holds a file but no readable configuration.
			File.WriteAllText(Path.Combine(_directory, "Broken.json"), "{");
			TestConfiguration published = null;
			_eventAggregator.GetEvent<RepositoryChangedEvent<TestConfiguration>>().Subscribe(x => published = x);

			var viewModel = CreateViewModel(false);

			// The broken file is not listed; the one entry is the new default, which is also
			// current and is published.
			Assert.Same(viewModel.CurrentConfig, viewModel.AvailableConfigurations.Single());
			Assert.True(viewModel.CurrentConfig.Item.IsDefaultConfiguration);
			Assert.Same(viewModel.CurrentConfig.Item, published);
			Assert.True(File.Exists(Path.Combine(_directory, "Default.json")));
		}

		[Fact]
		public void DirectSaveWritesEditedItem()
		{
			var viewModel = CreateViewModel(false);
			viewModel.CurrentConfig.Item.Value = 7;

			viewModel.SaveCommand.Execute(null);

			Assert.Equal(7, CreateViewModel(false).CurrentConfig.Item.Value);
		}

		[Fact]
		public void EventModeSaveWritesItemSentBack()
		{
			var viewModel = CreateViewModel(true);
			var invoked = false;
			_eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Subscribe(() => invoked = true);

			// In event mode, Save only raises RepositorySaveInvokedEvent; the item sent back on
			// RepositorySaveEvent (Value 3) is what gets written.
			viewModel.SaveCommand.Execute(null);
			_eventAggregator.GetEvent<RepositorySaveEvent<TestConfiguration>>()
				.Publish(new TestConfiguration { Name = "Default", IsDefaultConfiguration = true, Value = 3 });

			Assert.True(invoked);
			Assert.Equal(3, CreateViewModel(false).CurrentConfig.Item.Value);
		}

		[Fact]
		public void DeleteIsRefusedForDefaultAndRemovesOtherFile()
		{
			// The first instance writes Default.json, and Other.json is added afterwards so the
			// second instance loads both.
			CreateViewModel(false);
			File.WriteAllText(Path.Combine(_directory, "Other.json"), "{\"Name\":\"Other\"}");
			var viewModel = CreateViewModel(false);
			viewModel.CurrentConfig = viewModel.AvailableConfigurations.Single(x => x.Item.Name == "Default");

			// The default configuration cannot be deleted.
			Assert.False(viewModel.DeleteCommand.CanExecute(null));

			viewModel.CurrentConfig = viewModel.AvailableConfigurations.Single(x => x.Item.Name == "Other");
			viewModel.DeleteCommand.Execute(null);

			// Deleting Other removes its file and list entry and makes Default current again.
			Assert.False(File.Exists(Path.Combine(_directory, "Other.json")));
			Assert.Equal("Default", viewModel.AvailableConfigurations.Single().Item.Name);
			Assert.Equal("Default", viewModel.CurrentConfig.Item.Name);
		}
	}
}
