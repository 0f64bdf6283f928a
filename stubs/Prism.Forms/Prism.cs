// Stand-in for the Prism MVVM library (not served here): the core interfaces the app uses.
using System;
using Prism.Ioc;

namespace Prism
{
    /// <summary>
    /// A view model told whether its tab is the one in front.
    /// </summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }

    /// <summary>
    /// Lets a platform's head register its own services before the app registers its types.
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
