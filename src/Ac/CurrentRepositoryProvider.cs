namespace Ac.CommonInterfaces.Repositories
{
	/// <summary>
	/// Remembers the configuration last made current.
	/// </summary>
	public class CurrentRepositoryProvider<T> where T : class
	{
		private T _current;

		public T GetCurrentRepository(T fallback)
		{
			return _current ?? fallback;
		}

		public void SetCurrentRepository(T configuration)
		{
			_current = configuration;
		}
	}
}
