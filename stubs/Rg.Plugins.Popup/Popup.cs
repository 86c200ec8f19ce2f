// Stand-in for the Rg.Plugins.Popup package (not served here): popup pages kept on a stack above the app's page until they are popped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    // Nothing is drawn here, so an animation only names how the popup would move.
    public interface IPopupAnimation { }

    public class MoveAnimation : IPopupAnimation { }

    public class FadeAnimation : IPopupAnimation { }

    public class ScaleAnimation : IPopupAnimation { }
}

namespace Rg.Plugins.Popup.Events
{
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page) => Page = page;

        public PopupPage Page { get; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public event EventHandler<PopupNavigationEventArgs> Pushed;

        // The popups on screen, the topmost last.
        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (stack)
                    return stack.ToList();
            }
        }

        /// <summary>
        /// The animate flag is ignored and the returned task is already complete; the library plays
        /// the popup's animation before its task finishes.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
            {
                if (stack.Contains(page))
                    return Task.FromException(new InvalidOperationException("The page has already been pushed."));
                stack.Add(page);
            }
            // On screen the popup lies above the application's page and takes the application's resources.
            if (Application.Current != null)
                page.Parent = Application.Current;
            page.SendAppearing();
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (stack)
            {
                if (stack.Count == 0)
                    return Task.FromException(new InvalidOperationException("No page in the popup stack."));
                page = stack[stack.Count - 1];
            }
            return RemovePageAsync(page, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in Enumerable.Reverse(PopupStack))
                await RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
            {
                if (!stack.Remove(page))
                    return Task.FromException(new InvalidOperationException("The page is not in the popup stack."));
            }
            // Nothing is drawn here; the library also takes the popup off the screen, animating it
            // when animate is true.
            page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    // Callers import this namespace and use nothing from it.
    internal static class Placeholder { }
}
