/*
 * Draws a text badge on a toolbar menu item of the current activity. Both overloads post their
 * work to the main thread, look up the toolbar by the action_bar id, and then set the badge on the
 * matching menu item through BadgeDrawable. One overload finds the index from a Forms ToolbarItem,
 * and the other takes the index directly.
 */
using System;
using Android.Support.V7.Widget;
using TordeVo.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace TordeVo.Droid.Implementations
{
    public class ToolbarItemBadgeService : IToolbarItemBadgeService
    {
        public void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var action = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.FindViewById(Resource.Id.action_bar) as Toolbar;
                // A missing toolbar or an empty value does nothing, so an existing badge is left
                // unchanged.
                if (action != null && !String.IsNullOrEmpty(value))
                {
                    // The item's position in the page's ToolbarItems is used as the native menu
                    // index, so both lists must be in the same order.
                    int itemIndex = page.ToolbarItems.IndexOf(item);

                    // Skips indexes beyond the end of the native menu, for example index 3 when
                    // the menu has only 3 items.
                    if (action.Menu.Size() > itemIndex)
                    {
                        var menuItem = action.Menu.GetItem(itemIndex);
                        BadgeDrawable.SetBadgeText(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, menuItem, value, backgroundColor.ToAndroid(), textColor.ToAndroid());
                    }
                }
            });
        }

        public void SetBadge(Page page, int itemIndex, string value, Color backgroundColor, Color textColor)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var action = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.FindViewById(Resource.Id.action_bar) as Toolbar;
                if (action != null && !String.IsNullOrEmpty(value))
                {
                    if (action.Menu.Size() > itemIndex)
                    {
                        var menuItem = action.Menu.GetItem(itemIndex);
                        BadgeDrawable.SetBadgeText(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, menuItem, value, backgroundColor.ToAndroid(), textColor.ToAndroid());
                    }
                }
            });
        }
    }
}
