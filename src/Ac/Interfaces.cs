/*
 * Generic factory and provider contracts, with and without one argument, shared by repositories.
 */
namespace Ac.CommonInterfaces
{
	public interface IFactory<T>
	{
		T Create();
	}

	public interface IFactory<T, TArg>
	{
		T Create(TArg argument);
	}

	public interface IProvider<T>
	{
		T Provide();
	}

	public interface IValueProvider<T, TArg>
	{
		T Provide(TArg argument);
	}
}
