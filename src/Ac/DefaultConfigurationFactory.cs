/*
 * Makes a fresh configuration named "Default" and flagged as the default one.
 */
using Ac.CommonInterfaces.Repositories.Interfaces;

namespace Ac.CommonInterfaces.Repositories
{
	public class DefaultConfigurationFactory<T> : IFactory<T> where T : IConfiguration, new()
	{
		public T Create()
		{
			return new T { Name = "Default", IsDefaultConfiguration = true };
		}
	}
}
