// Stand-in for the ShortcutBadger binding (ME.Leolin.Shortcutbadger): the launcher icon's badge
// is PhoneState.Badge.
using Android.Content;
using Phone;

namespace ME.Leolin.Shortcutbadger
{
    public static class ShortcutBadger
    {
        public static bool ApplyCount(Context context, int badgeCount)
        {
            PhoneState.Badge = badgeCount < 0 ? 0 : badgeCount;
            return true;
        }

        public static bool RemoveCount(Context context)
        {
            return ApplyCount(context, 0);
        }
    }
}
