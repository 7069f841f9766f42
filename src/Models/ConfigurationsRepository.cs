/*
 * Keeps all configurations of one JSON file in memory, read once by the constructor, and finds
 * them by GUID. SaveConfig replaces the entry with the same GUID or appends it, then rewrites the
 * whole file.
 */
using System.Collections.Generic;
using System.IO;
using Tallenex.Utilities.DataConversion;

namespace Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation
{
	/// <summary>
	/// All configurations of one file, loaded once and written whole.
	/// </summary>
	public class ConfigurationsRepository<T> where T : ConfigurationBase
	{
		private readonly string _filePath;
		private readonly ISerializer _serializer;
		private readonly List<T> _configurations;

		public ConfigurationsRepository(string filePath, ISerializer serializer)
		{
			_filePath = filePath;
			_serializer = serializer;
			_configurations = File.Exists(filePath)
				? serializer.Deserialize<List<T>>(File.ReadAllText(filePath))
				: new List<T>();
		}

		public T GetConfig(string guid)
		{
			// Gives null when no GUID matches, and the first match if several share one.
			return _configurations.Find(x => x.GUID == guid);
		}

		public void AddItem(T item)
		{
			// Changes memory only; the file keeps its old content until the next SaveConfig.
			_configurations.Add(item);
		}

		public void SaveConfig(T config)
		{
			var index = _configurations.FindIndex(x => x.GUID == config.GUID);
			if (index >= 0) _configurations[index] = config;
			else _configurations.Add(config);
			Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
			File.WriteAllText(_filePath, _serializer.Serialize(_configurations));
		}
	}
}
