// Stand-in for the Prism MVVM library (not served here): the container abstractions the app uses.
using System;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        void RegisterInstance<TInterface>(TInterface instance);

        /// <summary>
        /// Makes the page reachable by navigation under its type's name.
        /// </summary>
        void RegisterForNavigation<TView>() where TView : Page;
    }

    public interface IContainerProvider
    {
        T Resolve<T>();

        /// <summary>
        /// A null name resolves the type's default registration.
        /// </summary>
        object Resolve(Type type, string name);
    }
}
