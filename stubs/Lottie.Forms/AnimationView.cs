// Stand-in for Lottie.Forms (not served here): an animation view that loads its Lottie file from the app's assets
// and runs its command when clicked; nothing is drawn.
using System;
using System.IO;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lottie.Forms
{
	public enum AnimationSource { AssetOrBundle }

	public enum RepeatMode { Restart, Reverse }

	public class AnimationView : View
	{
		public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(string), typeof(AnimationView),
			propertyChanged: (b, o, n) => ((AnimationView)b).Load());
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(AnimationView));

		public string Animation
		{
			get => (string)GetValue(AnimationProperty);
			set => SetValue(AnimationProperty, value);
		}

		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public AnimationSource AnimationSource { get; set; }
		public RepeatMode RepeatMode { get; set; }

		/// <summary>The Lottie JSON of the animation, read from the assets; null until loaded.</summary>
		public string AnimationJson { get; private set; }

		void Load() => AnimationJson = Animation == null ? null : File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", Animation));

		/// <summary>A click runs the command with the view itself as its parameter.</summary>
		public void Click() => Command?.Execute(this);
	}
}
