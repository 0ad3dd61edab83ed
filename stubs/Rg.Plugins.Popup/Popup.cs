// Stand-in for Rg.Plugins.Popup (not served here): popup pages stacked above the app's pages; pushing makes a popup
// appear, popping makes it disappear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
	public class PopupPage : ContentPage
	{
		public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
			BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

		public bool CloseWhenBackgroundIsClicked
		{
			get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
			set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
		}

		public ScaleAnimation Animation { get; set; }
	}
}

namespace Rg.Plugins.Popup.Animations
{
	public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

	/// <summary>How a popup scales in and out; the phone shows the end state at once.</summary>
	public class ScaleAnimation
	{
		public uint DurationIn { get; set; }
		public uint DurationOut { get; set; }
		public Easing EasingIn { get; set; }
		public Easing EasingOut { get; set; }
		public bool HasBackgroundAnimation { get; set; }
		public MoveAnimationOptions PositionIn { get; set; }
		public MoveAnimationOptions PositionOut { get; set; }
		public double ScaleIn { get; set; }
		public double ScaleOut { get; set; }
	}
}

namespace Rg.Plugins.Popup.Services
{
	public class PopupNavigation
	{
		readonly List<PopupPage> _stack = new List<PopupPage>();

		public static PopupNavigation Instance { get; set; } = new PopupNavigation();

		public IReadOnlyList<PopupPage> PopupStack => _stack;

		/// <summary>
		/// Completes at once and ignores animate in this stub, while the plugin's push awaits the
		/// appearing animation.
		/// </summary>
		public Task PushAsync(PopupPage page, bool animate = true)
		{
			_stack.Add(page);
			page.Parent = Application.Current;
			page.SendAppearing();
			return Task.CompletedTask;
		}

		public Task PopAsync(bool animate = true)
		{
			var page = _stack.LastOrDefault() ?? throw new IndexOutOfRangeException("No Page in PopupStack");
			_stack.Remove(page);
			page.SendDisappearing();
			page.Parent = null;
			return Task.CompletedTask;
		}
	}
}

namespace Rg.Plugins.Popup.Extensions
{
	public static class NavigationExtension
	{
		public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);

		public static Task PopPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.Instance.PopAsync(animate);
	}
}

namespace Rg.Plugins.Popup
{
	public static class Popup
	{
		/// <summary>The back button closes the top popup; with no popup the handler runs.</summary>
		public static bool SendBackPressed(Action backPressedHandler = null)
		{
			var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
			if (top == null)
			{
				backPressedHandler?.Invoke();
				return false;
			}
			PopupNavigation.Instance.PopAsync();
			return true;
		}
	}
}
