using Xamarin.Forms;

namespace xfNotifications.Helpers
{
    /// <summary>
    /// A view that can be dragged, with the screen position it was last dropped at.
    /// </summary>
    public interface IDragAndDropMovingView
    {
        double ScreenX { get; set; }
        double ScreenY { get; set; }
    }

    public static class DragAndDropExtensions
    {
        /// <summary>
        /// The element's position on the screen: its own and its parents' positions and translations.
        /// </summary>
        public static (double ScreenX, double ScreenY) GetScreenCoordinates(this VisualElement view)
        {
            double x = 0, y = 0;
            for (var element = view; element != null; element = element.Parent as VisualElement)
            {
                x += element.X + element.TranslationX;
                y += element.Y + element.TranslationY;
            }
            return (x, y);
        }

        /// <summary>
        /// A one-finger pan moves the view; when it ends the view's screen position is kept.
        /// </summary>
        public static void InitializeDragAndDrop(this IDragAndDropMovingView movingView)
        {
            var view = (View)movingView;
            var pan = new PanGestureRecognizer { TouchPoints = 1 };
            pan.PanUpdated += (sender, e) =>
            {
                if (e.StatusType == GestureStatus.Running)
                {
                    view.TranslationX += e.TotalX;
                    view.TranslationY += e.TotalY;
                }
                else if (e.StatusType == GestureStatus.Completed)
                {
                    (movingView.ScreenX, movingView.ScreenY) = view.GetScreenCoordinates();
                }
            };
            view.GestureRecognizers.Add(pan);
        }
    }
}
