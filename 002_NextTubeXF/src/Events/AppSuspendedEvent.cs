/*
 * Prism pub-sub event with no payload; subscribers receive only the notification.
 */
using Prism.Events;

namespace NextTube.XF.Events
{
    public class AppSuspendedEvent : PubSubEvent
    {
    }
}
