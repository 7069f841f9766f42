/*
 * Contracts for a named, possibly default configuration, a one-item load/save store, and file
 * deletion.
 */
namespace Ac.CommonInterfaces.Repositories.Interfaces
{
	public interface IConfiguration
	{
		string Name { get; set; }
		bool IsDefaultConfiguration { get; set; }
	}

	public interface IRepository<T>
	{
		T Load();
		void Save(T item);
	}

	public interface IDirectoryRepository<T>
	{
		void Delete(string filePath);
	}
}
