// Stand-in for the maker's ObsaDex.DependencyInjection library (not served by any registry):
// the static container the code resolves from, handed on to a real Unity container.
using Unity;
using Unity.Lifetime;

namespace ObsaDex.DependencyInjection
{
    public static class Dependency
    {
        public static DependencyContainer DependencyContainer { get; set; } = new DependencyContainer();
    }

    public class DependencyContainer
    {
        public IUnityContainer Container { get; } = new UnityContainer();

        /// <summary>
        /// An interface nothing registered resolves to null, as the callers' null checks expect
        /// ("returns false when no startup service is registered").
        /// </summary>
        public T Resolve<T>() => typeof(T).IsInterface && !Container.IsRegistered<T>() ? default : Container.Resolve<T>();

        public bool IsRegistered<T>() => Container.IsRegistered<T>();

        public DependencyContainer RegisterType<TFrom, TTo>() where TTo : TFrom
        {
            Container.RegisterType<TFrom, TTo>();
            return this;
        }

        public DependencyContainer RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Container.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
            return this;
        }

        public DependencyContainer RegisterSingleton<T>()
        {
            Container.RegisterType<T>(new ContainerControlledLifetimeManager());
            return this;
        }

        public DependencyContainer RegisterInstance<T>(T instance)
        {
            Container.RegisterInstance(instance);
            return this;
        }
    }
}
