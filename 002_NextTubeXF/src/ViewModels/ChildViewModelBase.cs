/*
 * Base for child view models that track Prism's active state. Setting IsActive raises
 * IsActiveChanged only when the value actually changes. HasInitialized gives subclasses a flag for
 * running first-navigation setup once.
 */
using System;
using Prism;
using Prism.Navigation;

namespace NextTube.XF.ViewModels
{
    public abstract class ChildViewModelBase 
        : ViewModelBase, IActiveAware, IDestructible
    {
        #region IActiveAware Implementation
        bool _isActive;
        protected bool HasInitialized { get; set; }

        public event EventHandler IsActiveChanged;
        #endregion



        public ChildViewModelBase(INavigationService navigationService)
            : base(navigationService)
        {
        }

        #region IActiveAware Implementation
        public bool IsActive { 
            get { return _isActive; }
            // SetProperty stores the value and calls RaiseIsActiveChanged only when it differs
            // from the current one, so setting the same value twice raises no event.
            set { SetProperty(ref _isActive, value, RaiseIsActiveChanged); }
        }
        #endregion

        protected virtual void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
