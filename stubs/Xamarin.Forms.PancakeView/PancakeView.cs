// Stand-in for Xamarin.Forms.PancakeView (not served here): a content view; its rounded corners are not drawn.
namespace Xamarin.Forms.PancakeView
{
	public class PancakeView : ContentView
	{
	}
}
