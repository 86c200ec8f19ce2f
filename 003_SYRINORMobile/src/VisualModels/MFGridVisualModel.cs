/*
 * Drives an action overlay of three buttons (edit, copy, delete) over a background layout. Setters
 * copy translation and width values onto all three buttons. AnimateIn shows both layouts, fades
 * the background to half opacity and slides the buttons in one after another. AnimateOut slides
 * them back to ActionStartPosX in reverse order, then fades and hides both layouts. The buttons
 * and layouts must be assigned before any setter or animation runs, because each one dereferences
 * them.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.VisualModels
{
    public class MFGridVisualModel
    {
        public StackLayout HeadingsLayout { get; set; }
        public StackLayout ContentLayout { get; set; }
        public StackLayout ActionLayout { get; set; }
        public StackLayout BackgroundLayout { get; set; }
        public ScrollView ContentScrollView { get; set; }

        public Button EditButton { get; set; }
        public Button CopyButton { get; set; }
        public Button DeleteButton { get; set; }
        private double actionPosY { get; set; }
        private double actionStartPosX { get; set; }
        private double buttonWidth { get; set; }

        /// <summary>
        /// Setting this moves the buttons to the start position at once and starts a fade-out that
        /// hides both layouts. The fade is not awaited, so the setter returns before it finishes.
        /// </summary>
        public double ActionStartPosX
        {
            get
            {
                return actionStartPosX;
            }
            set
            {
                actionStartPosX = value;
                EditButton.TranslationX = value;
                CopyButton.TranslationX = value;
                DeleteButton.TranslationX = value;
                GridFadeIn();
            }
        }

        public double ButtonWidth
        {
            get
            {
                return buttonWidth;
            }
            set
            {
                buttonWidth = value;
                EditButton.WidthRequest = value;
                CopyButton.WidthRequest = value;
                DeleteButton.WidthRequest = value;
            }
        }
        /// <summary>
        /// This is only set by AnimateIn, so AnimateOut slides the buttons back along the same Y.
        /// </summary>
        private double ActionPosY
        {
            get
            {
                return actionPosY;
            }
            set
            {
                actionPosY = value;
                EditButton.TranslationY = value;
                CopyButton.TranslationY = value;
                DeleteButton.TranslationY = value;
            }
        }

        public async Task AnimateOut()
        {
            // Each await finishes before the next one starts, so the exit takes about 600 ms of
            // sliding plus a 200 ms fade.
            await DeleteButton.TranslateTo(ActionStartPosX, ActionPosY, 200, Easing.SinOut);
            await CopyButton.TranslateTo(ActionStartPosX, ActionPosY, 200, Easing.SinOut);
            await EditButton.TranslateTo(ActionStartPosX, ActionPosY, 200, Easing.SinOut);

            await BackgroundLayout.FadeTo(0, 200);
            // Both layouts are hidden only after the fade completes, so they do not vanish
            // abruptly.
            BackgroundLayout.IsVisible = false;
            ActionLayout.IsVisible = false;
        }

        public async Task AnimateIn(double positionY)
        {
            ActionPosY = positionY;
            // The layouts become visible before the fade so the fade can be seen.
            BackgroundLayout.IsVisible = true;
            ActionLayout.IsVisible = true;
            await BackgroundLayout.FadeTo(0.5, 200);
            // Edit settles at x 0, while Copy and Delete settle at x 2.
            await EditButton.TranslateTo(0, ActionPosY, 200, Easing.SinInOut);
            await CopyButton.TranslateTo(2, ActionPosY, 200, Easing.SinInOut);
            await DeleteButton.TranslateTo(2, ActionPosY, 200, Easing.SinInOut);
        }

        /// <summary>
        /// Fades the background to fully transparent over 200 ms, then hides both layouts.
        /// </summary>
        private async Task GridFadeIn()
        {
            await BackgroundLayout.FadeTo(0, 200);
            ActionLayout.IsVisible = false;
            BackgroundLayout.IsVisible = false;
        }
    }
}
