// Stand-in for Prism, which is not served here: an application on a real UnityContainer, and an
// event aggregator.
using System;
using System.Collections.Generic;
using Prism.Events;
using Prism.Ioc;
using Unity;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register<TFrom, TTo>() where TTo : TFrom;
    }
}

namespace Prism.Unity
{
    public class UnityContainerRegistry : IContainerRegistry
    {
        public UnityContainerRegistry(IUnityContainer container)
        {
            this.Instance = container;
        }

        public IUnityContainer Instance { get; private set; }

        public void Register<TFrom, TTo>() where TTo : TFrom
        {
            this.Instance.RegisterType<TFrom, TTo>();
        }
    }

    public static class PrismContainerExtensions
    {
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry)
        {
            return ((UnityContainerRegistry)containerRegistry).Instance;
        }
    }

    public abstract class PrismApplication : Xamarin.Forms.Application
    {
        protected PrismApplication(IPlatformInitializer initializer)
        {
            this.Container = new UnityContainer();
            // Only the event aggregator is registered here; Prism's application also registers its
            // navigation, dialog and other core services.
            this.Container.RegisterSingleton<IEventAggregator, EventAggregator>();
            var registry = new UnityContainerRegistry(this.Container);
            initializer?.RegisterTypes(registry);
            this.RegisterTypes(registry);
            this.OnInitialized();
        }

        public IUnityContainer Container { get; private set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            if (!this._events.TryGetValue(typeof(TEventType), out var e))
            {
                this._events[typeof(TEventType)] = e = new TEventType();
            }
            return (TEventType)e;
        }
    }

    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            // Subscribers are held strongly and no token is returned, whereas Prism keeps weak
            // references by default.
            this._subscribers.Add(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in this._subscribers.ToArray())
            {
                subscriber(payload);
            }
        }
    }
}
