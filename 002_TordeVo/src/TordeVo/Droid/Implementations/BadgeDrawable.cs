/*
 * SetBadgeText finds or adds the badge layer on a menu item's icon and sets its text and colours;
 * the LayerDrawable then passes its bounds to each layer, and Draw sizes the badge from them.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace TordeVo.Droid.Implementations
{
    // A round badge with its text, drawn at the top right of the icon that it is layered over.
    public class BadgeDrawable : Drawable
    {
        private readonly Paint _badgePaint = new Paint();
        private readonly Paint _textPaint = new Paint { TextAlign = Paint.Align.Center };

        public string Text { get; private set; }

        public static void SetBadgeText(Context context, IMenuItem menuItem, string text, Color backgroundColor, Color textColor)
        {
            var icon = menuItem.Icon as LayerDrawable;
            // A badge already on top of a layered icon is reused, so repeated calls change its
            // text instead of stacking new badges.
            var badge = icon?.GetDrawable(icon.NumberOfLayers - 1) as BadgeDrawable;
            if (badge == null)
            {
                badge = new BadgeDrawable();
                // Otherwise the current icon, if there is one, becomes the bottom layer under a
                // new badge.
                icon = new LayerDrawable(menuItem.Icon == null ? new Drawable[] { badge } : new[] { menuItem.Icon, badge });
            }
            badge.Text = text;
            badge._badgePaint.Color = backgroundColor;
            badge._textPaint.Color = textColor;
            menuItem.SetIcon(icon);
        }

        public override void Draw(Canvas canvas)
        {
            // The radius is a quarter of the width: for a width of 96 the radius is 24, the centre
            // sits 24 in from the top-right corner, the text size is 33.6, and the baseline falls
            // 11.2 below the centre.
            var radius = (this.Bounds.Right - this.Bounds.Left) / 4f;
            var x = this.Bounds.Right - radius;
            var y = this.Bounds.Top + radius;
            this._textPaint.TextSize = radius * 1.4f;
            canvas.DrawCircle(x, y, radius, this._badgePaint);
            canvas.DrawText(this.Text, x, y + this._textPaint.TextSize / 3, this._textPaint);
        }
    }
}
