/*
 * Prism pub/sub events about configuration repositories; the generic ones carry a payload of type
 * T, the Invoked ones none.
 */
using Prism.Events;

namespace Tallenex.Bimaxon.UI.Events
{
	public class RepositoryChangedEvent<T> : PubSubEvent<T>
	{
	}

	public class RepositorySaveEvent<T> : PubSubEvent<T>
	{
	}

	public class RepositorySaveAsEvent<T> : PubSubEvent<T>
	{
	}

	public class RepositoryRenameEvent<T> : PubSubEvent<T>
	{
	}

	public class RepositorySaveInvokedEvent : PubSubEvent
	{
	}

	public class RepositorySaveAsInvokedEvent : PubSubEvent
	{
	}

	public class RepositoryRenameInvokedEvent : PubSubEvent
	{
	}
}
