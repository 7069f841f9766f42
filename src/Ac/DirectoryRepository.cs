/*
 * Treats one folder as a list of configurations, one *.json file each. Provide creates the folder
 * if needed, then loads every file through its own FileRepository, keeping path, item and
 * repository together. The one-argument Provide then filters out entries with a null item, which
 * is what an unreadable file gives for a reference type. Create gives the per-file repository used
 * for saving, and Delete removes a file by path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Tallenex.Utilities.DataConversion;

namespace Ac.CommonInterfaces.Repositories
{
	/// <summary>
	/// A folder of configuration files (*.json), one item each.
	/// </summary>
	public class DirectoryRepository<T> : IProvider<List<DeserializedObjectFromFile<T>>>,
		IValueProvider<List<DeserializedObjectFromFile<T>>, List<DeserializedObjectFromFile<T>>>,
		IFactory<IRepository<T>, string>, IDirectoryRepository<T>
	{
		private readonly string _directory;
		private readonly ISerializer _serializer;

		public DirectoryRepository(string directory, ISerializer serializer)
		{
			_directory = directory;
			_serializer = serializer;
		}

		public List<DeserializedObjectFromFile<T>> Provide()
		{
			// A missing folder thus yields an empty list, not an exception.
			Directory.CreateDirectory(_directory);
			return Directory.GetFiles(_directory, "*.json").Select(filePath =>
			{
				var fileRep = Create(filePath);
				return new DeserializedObjectFromFile<T> { FilePath = filePath, Item = fileRep.Load(), FileRep = fileRep };
			}).ToList();
		}

		/// <summary>
		/// Drops the entries whose file could not be read.
		/// </summary>
		public List<DeserializedObjectFromFile<T>> Provide(List<DeserializedObjectFromFile<T>> configs)
		{
			return configs.Where(x => x.Item != null).ToList();
		}

		public IRepository<T> Create(string filePath)
		{
			return new FileRepository<T>(filePath, _serializer);
		}

		public void Delete(string filePath)
		{
			File.Delete(filePath);
		}
	}
}
