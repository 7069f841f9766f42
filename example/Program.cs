/*
 * Runs a WPF app that shows the login dialog and, only if it returns true, opens a window with the
 * metafields mapping panel on the left and the autofill-and-copy configuration manager on the
 * right. The mapping panel gets three sample properties and a sample class with one Simple and one
 * Table metafield. Mappings persist in Metafields.json, and the manager's configurations persist
 * as JSON files in the AutofillAndCopy subfolder, both under application data. Both view models
 * share one event aggregator, and closing the window saves the mapping, then shuts the app down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Prism.Events;
using Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation;
using Tallenex.Bimaxon.Models.DTO.MetafieldsPersistanceClasses;
using Tallenex.Bimaxon.UI.Factories;
using Tallenex.Bimaxon.UI.UserControls;
using Tallenex.Bimaxon.UI.UserControls.LoginViews.ViewModels;
using Tallenex.Bimaxon.UI.UserControls.LoginViews.Views;
using Tallenex.Bimaxon.UI.UserControls.MetafieldsInfoViews;
using Tallenex.Bimaxon.UI.ViewModels.MetafieldsViewModels;
using Tallenex.CommonInterfaces.DTO;
using Tallenex.InfiniBim.ClassifierAPI;
using Tallenex.InfiniBim.ClassifierAPI.Dto;
using Tallenex.InfiniBim.ClassifierAPI.DTO;
using Tallenex.Utilities.DataConversion;

namespace Tallenex.Bimaxon.Example
{
	/// <summary>
	/// The host's part: log in, then show the metafields panel and the autofill-and-copy panel.
	/// </summary>
	public static class Program
	{
		public class ExampleConfiguration : IConfiguration
		{
			public string Name { get; set; }
			public bool IsDefaultConfiguration { get; set; }
		}

		[STAThread]
		public static void Main()
		{
			// OnExplicitShutdown stops the closing of any window, the login dialog included, from
			// ending the app; only the Shutdown call in the Closed handler below does.
			var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
			var api = new Api();
			// Cancelling or closing the dialog returns here, before anything is built or written.
			if (new LoginMainView(new LoginMainViewViewModel(api)).ShowDialog() != true) return;

			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tallenex", "Bimaxon", "Example");
			var serializer = new JsonSerializer();
			var eventAggregator = new EventAggregator();
			// The repository reads Metafields.json here if it exists; the folder is only created
			// when a mapping is first saved.
			var metafields = new MetafieldsViewModel(eventAggregator, serializer,
				new ConfigurationsRepository<MetafieldsValueConfiguration>(Path.Combine(folder, "Metafields.json"), serializer))
			{
				ApiClassifier = api
			};
			metafields.UpdateProperties(new List<PropertyViewModel>
			{
				new PropertyViewModel { Name = "Width", Guid = "width" },
				new PropertyViewModel { Name = "Height", Guid = "height" },
				new PropertyViewModel { Name = "Material", Guid = "material" }
			});
			// In MetafieldEntryViewModel a Table metafield such as Layers needs an additional
			// property too, while a Simple one such as Size needs only a property.
			metafields.ClassChanged(new ClassDto
			{
				ConfigGUID = "example-class",
				Metafields = new List<MetafieldDto>
				{
					new MetafieldDto { Guid = "size", Name = "Size", Url = "https://example.com/size", MetafieldType = TableMetafieldType.Simple },
					new MetafieldDto { Guid = "layers", Name = "Layers", Url = "https://example.com/layers", MetafieldType = TableMetafieldType.Table }
				}
			});

			var configurations = RepositoryManagerViewModelFactory.Create<ExampleConfiguration>(eventAggregator, Path.Combine(folder, "AutofillAndCopy"), false);
			configurations.Init();

			var grid = new Grid();
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.Children.Add(new MetafieldView { DataContext = metafields });
			var autofill = new AutofillAndCopyView { DataContext = configurations };
			Grid.SetColumn(autofill, 1);
			grid.Children.Add(autofill);
			var window = new Window { Title = "Bimaxon example", Width = 900, Height = 500, Content = grid };
			configurations.ParentWindow = window;
			window.Closed += (sender, e) =>
			{
				if (!metafields.SaveCurrentConfig())
					MessageBox.Show("The metafields mapping was not saved.");
				app.Shutdown();
			};
			app.Run(window);
		}
	}
}
