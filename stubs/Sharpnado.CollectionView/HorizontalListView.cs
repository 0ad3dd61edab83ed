// Stand-in for Sharpnado.CollectionView (not served here): a list that makes one view per item from its template,
// ColumnCount items to a row.
using System.Collections;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.CollectionView")]

namespace Sharpnado.CollectionView
{
	public static class Initializer
	{
		/// <summary>
		/// Does nothing in this stub, while the library's version sets up its logging.
		/// </summary>
		public static void Initialize(bool enableInternalLogger, bool enableInternalDebugLogger) { }
	}

	public class HorizontalListView : Grid
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalListView),
			propertyChanged: (b, o, n) => ((HorizontalListView)b).MakeItems());

		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public DataTemplate ItemTemplate { get; set; }
		public int ColumnCount { get; set; } = 1;

		void MakeItems()
		{
			Children.Clear();
			if (ItemsSource == null || ItemTemplate == null)
				return;
			int i = 0;
			foreach (var item in ItemsSource)
			{
				var content = ItemTemplate.CreateContent();
				var view = content is ViewCell cell ? cell.View : (View)content;
				view.BindingContext = item;
				Children.Add(view, i % ColumnCount, i / ColumnCount);
				i++;
			}
		}
	}
}
