/*
 * File-side operations of the configuration manager: each configuration lives in its own
 * "<Name>.json" in the managed folder and appears in AvailableConfigurations, with CurrentConfig
 * the one being edited. Save-as and rename ask for a name through GetName and do nothing when it
 * returns null; delete removes the current file and selects the first remaining entry.
 */
using Tallenex.Bimaxon.Mui;
using Ac.CommonInterfaces.Repositories;
using System.IO;
using System.Linq;

namespace Tallenex.Bimaxon.UI.ViewModels
{
	public partial class RepositoryManagerViewModel<T>
	{
		private void AddDefaultIfEmpty()
		{
			if (AvailableConfigurations.Count == 0)
			{
				// An empty list gets a configuration from the default factory, written to its own
				// file, so it is not left empty.
				AvailableConfigurations.Add(SaveToOwnFile(_defaultRepProvider.Create()));
			}
		}
		/// <summary>
		/// Writes the item to "&lt;Name&gt;.json" in the folder and gives its list entry.
		/// </summary>
		private DeserializedObjectFromFile<T> SaveToOwnFile(T item)
		{
			// The name is used as the file name unchanged, so a configuration named Beam goes to
			// Beam.json.
			var filePath = Path.Combine(_repositoryPath, item.Name + ".json");
			var fileRep = _fileRepFactory.Create(filePath);
			fileRep.Save(item);
			return new DeserializedObjectFromFile<T> { FilePath = filePath, Item = item, FileRep = fileRep };
		}
		private void SaveAsItem()
		{
			var name = GetName(Localization.GetString("captionSaveAs"), _currentConfig.Item.Name);
			if (name == null) return;
			// The edited item becomes the new configuration; the old entry goes back to its file.
			var item = _currentConfig.Item;
			_currentConfig.Item = _currentConfig.FileRep.Load();
			item.Name = name;
			item.IsDefaultConfiguration = false;
			var entry = SaveToOwnFile(item);
			AvailableConfigurations.Add(entry);
			CurrentConfig = entry;
		}
		private void RenameItem()
		{
			var name = GetName(Localization.GetString("captionRename"), _currentConfig.Item.Name);
			if (name == null) return;
			var oldEntry = _currentConfig;
			oldEntry.Item.Name = name;
			var entry = SaveToOwnFile(oldEntry.Item);
			// Writing before deleting means a failed write leaves the old file in place.
			_currentDirectoryRepository.Delete(oldEntry.FilePath);
			AvailableConfigurations[AvailableConfigurations.IndexOf(oldEntry)] = entry;
			CurrentConfig = entry;
		}
		private void ExecuteDeleteCommand(object obj)
		{
			_currentDirectoryRepository.Delete(_currentConfig.FilePath);
			AvailableConfigurations.Remove(_currentConfig);
			// When none remain, CurrentConfig becomes null.
			CurrentConfig = AvailableConfigurations.FirstOrDefault();
		}
		private void SetCurrentRep()
		{
			_currentConfigProvider.SetCurrentRepository(_currentConfig.Item);
		}
	}
}
