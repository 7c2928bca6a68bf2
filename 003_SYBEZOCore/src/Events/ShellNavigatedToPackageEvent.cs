/*
 * Prism event-aggregator event types, each carrying a string payload. Publishers and subscribers
 * are matched by the event class itself, so each empty class is a separate channel and has no
 * members of its own.
 */
using Prism.Events;

namespace SYBEZO.Core.Events
{
    public class ShellNavigatedToPackageEvent : PubSubEvent<string> { }
    public class ShellNavigatedToHistoryEvent : PubSubEvent<string> { }
    public class ShellNavigatedToLockerEvent : PubSubEvent<string> { }
    public class ShellNavigatedToLockerHistoryEvent : PubSubEvent<string> { }
    public class ThemeUpdateMessageChangedEvent : PubSubEvent<string> { }
    public class RefreshTokenFailedEvent : PubSubEvent<string> { }
    public class LockerBoxStateChangedEvent : PubSubEvent<string> { }
    public class LockContentMultiStateChangedEvent : PubSubEvent<string> { }
    public class AppResumeEvent : PubSubEvent<string> { }
}
