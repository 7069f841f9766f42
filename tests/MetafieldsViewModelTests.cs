/*
 * Checks the metafield mapping view model against a JSON file repository in a random temp folder.
 * CreateViewModel gives it three properties and then a class with one simple and one table
 * metafield, in that order. Two view models in one test share the same file, so the second reads
 * what the first saved. The tests cover saving and restoring for the same class, keeping a
 * selection by Guid when the property list changes, lookups by name and Guid, and validation
 * errors on unmapped entries.
 */
using System.Collections.Generic;
using System.IO;
using Prism.Events;
using Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation;
using Tallenex.Bimaxon.Models.DTO.MetafieldsPersistanceClasses;
using Tallenex.Bimaxon.UI.ViewModels.MetafieldsViewModels;
using Tallenex.CommonInterfaces.DTO;
using Tallenex.InfiniBim.ClassifierAPI.Dto;
using Tallenex.InfiniBim.ClassifierAPI.DTO;
using Tallenex.Utilities.DataConversion;
using Xunit;

namespace Tallenex.Bimaxon.UI.Tests
{
	public class MetafieldsViewModelTests
	{
		/// <summary>
		/// xUnit builds a new class instance per test, so each test gets its own file path under a
		/// new random folder.
		/// </summary>
		private readonly string _filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "metafields.json");

		/// <summary>
		/// Assertions compare against the Guids p1 to p3, and the name-based lookups use the names.
		/// </summary>
		private readonly List<PropertyViewModel> _properties = new List<PropertyViewModel>
		{
			new PropertyViewModel { Name = "Width", Guid = "p1" },
			new PropertyViewModel { Name = "Height", Guid = "p2" },
			new PropertyViewModel { Name = "Depth", Guid = "p3" }
		};

		/// <summary>
		/// MetafieldItems follows this order: item 0 is the simple Size entry and item 1 is the
		/// table Layers entry, which alone takes an additional property.
		/// </summary>
		private readonly ClassDto _class = new ClassDto
		{
			ConfigGUID = "class-1",
			Metafields = new List<MetafieldDto>
			{
				new MetafieldDto { Guid = "m1", Name = "Size", MetafieldType = TableMetafieldType.Simple },
				new MetafieldDto { Guid = "m2", Name = "Layers", MetafieldType = TableMetafieldType.Table }
			}
		};

		/// <summary>
		/// Builds a view model that reads and writes _filePath, so a later call sees what an
		/// earlier one saved.
		/// </summary>
		private MetafieldsViewModel CreateViewModel()
		{
			var serializer = new JsonSerializer();
			var viewModel = new MetafieldsViewModel(new EventAggregator(), serializer,
				new ConfigurationsRepository<MetafieldsValueConfiguration>(_filePath, serializer));
			viewModel.UpdateProperties(_properties);
			viewModel.ClassChanged(_class);
			return viewModel;
		}

		[Fact]
		public void SavedMappingComesBackForTheSameClass()
		{
			var viewModel = CreateViewModel();
			viewModel.MetafieldItems[0].SelectedProperty = _properties[0];
			viewModel.MetafieldItems[1].SelectedProperty = _properties[1];
			viewModel.MetafieldItems[1].SelectedPropertyAdditional = _properties[2];
			viewModel.WriteMetafields = true;
			// Saving works here because ClassChanged has set a class.
			Assert.True(viewModel.SaveCurrentConfig());

			// A second instance on the same file restores the flag and all three selections for
			// class-1.
			var restored = CreateViewModel();

			Assert.True(restored.WriteMetafields);
			Assert.Equal("p1", restored.MetafieldItems[0].SelectedProperty.Guid);
			Assert.Equal("p2", restored.MetafieldItems[1].SelectedProperty.Guid);
			Assert.Equal("p3", restored.MetafieldItems[1].SelectedPropertyAdditional.Guid);

			// No ClassChanged call is made, so there is no current class and saving is expected to
			// return false.
			var serializer = new JsonSerializer();
			var noClass = new MetafieldsViewModel(new EventAggregator(), serializer,
				new ConfigurationsRepository<MetafieldsValueConfiguration>(_filePath, serializer));
			Assert.False(noClass.SaveCurrentConfig());
		}

		[Fact]
		public void UpdatePropertiesKeepsSelectionByGuid()
		{
			var viewModel = CreateViewModel();
			viewModel.MetafieldItems[0].SelectedProperty = _properties[1];

			// The new list holds only p2, under a new name, so a match must come from the Guid and
			// not the name.
			viewModel.UpdateProperties(new List<PropertyViewModel> { new PropertyViewModel { Name = "Height (mm)", Guid = "p2" } });

			Assert.Equal("Height (mm)", viewModel.MetafieldItems[0].SelectedProperty.Name);
			Assert.Equal("p2", viewModel.MetafieldItems[0].EntryConfig.PropertyGuid);
		}

		[Fact]
		public void AnySelectedPropertySameSkipsEmptyEntriesAndCountsTableAdditional()
		{
			var viewModel = CreateViewModel();
			// Item 0 stays empty and is skipped, so only item 1's main and additional selections
			// count; Depth and p3 are selected nowhere and give false.
			viewModel.MetafieldItems[1].SelectedProperty = _properties[0];
			viewModel.MetafieldItems[1].SelectedPropertyAdditional = _properties[1];

			Assert.True(viewModel.AnySelectedPropertySame(new List<string> { "Width" }));
			Assert.True(viewModel.AnySelectedPropertySameByGuid(new List<string> { "p1" }));
			Assert.True(viewModel.AnySelectedPropertySame(new List<string> { "Height" }));
			Assert.True(viewModel.AnySelectedPropertySameByGuid(new List<string> { "p2" }));
			Assert.False(viewModel.AnySelectedPropertySame(new List<string> { "Depth" }));
			Assert.False(viewModel.AnySelectedPropertySameByGuid(new List<string> { "p3" }));
		}

		[Fact]
		public void EntryWithoutSelectionHasErrorUntilRemoved()
		{
			var viewModel = CreateViewModel();
			var entry = viewModel.MetafieldItems[0];

			// An entry with no selection reports an error on SelectedProperty; only the table
			// entry also reports one on SelectedPropertyAdditional.
			Assert.NotNull(entry.GetErrors(nameof(entry.SelectedProperty)));
			Assert.Null(entry.GetErrors(nameof(entry.SelectedPropertyAdditional)));
			Assert.NotNull(viewModel.MetafieldItems[1].GetErrors(nameof(entry.SelectedPropertyAdditional)));

			// Clears the SelectedProperty error, even though the entry is still unmapped.
			viewModel.RemoveErrorValidationForSelectedProperty();

			Assert.Null(entry.GetErrors(nameof(entry.SelectedProperty)));
		}
	}
}
