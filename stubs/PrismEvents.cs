// Stand-in for Prism.Events (Prism.Core is not served here): one event per type, subscribers called in order.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
	public interface IEventAggregator
	{
		TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

		public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
		{
			if (!_events.TryGetValue(typeof(TEvent), out var e))
			{
				_events[typeof(TEvent)] = e = new TEvent();
			}
			return (TEvent)e;
		}
	}

	public abstract class EventBase
	{
	}

	public class PubSubEvent : EventBase
	{
		private readonly List<Action> _subscribers = new List<Action>();

		/// <summary>
		/// Keeps subscribers strongly and returns nothing; Prism by default keeps them weakly and
		/// returns a SubscriptionToken.
		/// </summary>
		public void Subscribe(Action action) => _subscribers.Add(action);

		public void Publish()
		{
			foreach (var subscriber in _subscribers.ToArray()) subscriber();
		}
	}

	public class PubSubEvent<T> : EventBase
	{
		private readonly List<Action<T>> _subscribers = new List<Action<T>>();

		public void Subscribe(Action<T> action) => _subscribers.Add(action);

		public void Publish(T payload)
		{
			foreach (var subscriber in _subscribers.ToArray()) subscriber(payload);
		}
	}
}
