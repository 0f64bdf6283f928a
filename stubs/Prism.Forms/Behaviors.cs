// Stand-in for the Prism MVVM library (not served here): runs a command when an event is raised.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.Behaviors
{
    /// <summary>
    /// The command gets the event's arguments through EventArgsConverter, or the value at
    /// EventArgsParameterPath (dot-separated properties), or the arguments themselves.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        /// <summary>
        /// There is no CommandParameter property here, unlike Prism's behavior, so the command only
        /// ever gets the event arguments or a value drawn from them.
        /// </summary>
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsParameterPathProperty =
            BindableProperty.Create(nameof(EventArgsParameterPath), typeof(string), typeof(EventToCommandBehavior));

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public IValueConverter EventArgsConverter
        {
            get { return (IValueConverter)GetValue(EventArgsConverterProperty); }
            set { SetValue(EventArgsConverterProperty, value); }
        }

        public string EventArgsParameterPath
        {
            get { return (string)GetValue(EventArgsParameterPathProperty); }
            set { SetValue(EventArgsParameterPathProperty, value); }
        }

        /// <summary>
        /// The event handler is never removed, as there is no OnDetachingFrom override, while Prism
        /// detaches it when the behavior is removed.
        /// </summary>
        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);

            // Behaviors do not inherit the binding context, so the Command binding follows the
            // element's.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += (sender, args) => BindingContext = bindable.BindingContext;

            // An unknown EventName leaves eventInfo null and fails with a NullReferenceException
            // on the next line. Prism throws an ArgumentException naming the missing event.
            var eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            var handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEventRaised)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        private void OnEventRaised(object sender, EventArgs eventArgs)
        {
            object parameter = eventArgs;
            if (EventArgsConverter != null)
            {
                parameter = EventArgsConverter.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture);
            }
            else if (!string.IsNullOrEmpty(EventArgsParameterPath))
            {
                foreach (var propertyName in EventArgsParameterPath.Split('.'))
                {
                    parameter = parameter.GetType().GetRuntimeProperty(propertyName).GetValue(parameter);
                }
            }

            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
