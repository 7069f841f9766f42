using Ac.CommonInterfaces.Repositories.Interfaces;

namespace Ac.CommonInterfaces.Repositories
{
	/// <summary>
	/// One configuration file of a folder: its path, what it holds and the repository that writes it.
	/// </summary>
	public class DeserializedObjectFromFile<T>
	{
		public string FilePath { get; set; }
		public T Item { get; set; }
		public IRepository<T> FileRep { get; set; }
	}
}
