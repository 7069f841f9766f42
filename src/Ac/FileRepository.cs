using System.IO;
using Ac.CommonInterfaces.Repositories.Interfaces;
using Tallenex.Utilities.DataConversion;

namespace Ac.CommonInterfaces.Repositories
{
	/// <summary>
	/// One item kept in one file.
	/// </summary>
	public class FileRepository<T> : IRepository<T>
	{
		private readonly string _filePath;
		private readonly ISerializer _serializer;

		public FileRepository(string filePath, ISerializer serializer)
		{
			_filePath = filePath;
			_serializer = serializer;
		}

		/// <summary>
		/// Gives default when the file is missing or unreadable.
		/// </summary>
		public T Load()
		{
			try
			{
				return _serializer.Deserialize<T>(File.ReadAllText(_filePath));
			}
			catch
			{
				return default;
			}
		}

		public void Save(T item)
		{
			File.WriteAllText(_filePath, _serializer.Serialize(item));
		}
	}
}
