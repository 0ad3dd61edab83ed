/*
 * Shows a fingerprint image the user can drag with one finger, and keeps its offset in preferences
 * so it is restored the next time the page opens. The constructor reads the saved offset, the pan
 * handler moves the image and saves the new offset when a drag ends, and the button restores the
 * activity layout, sets the app's dirty flag and returns to the root page.
 */
using System;
using System.Globalization;
using xfNotifications.Helpers;
using FFImageLoading.Svg.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using xfNotifications.Interfaces;

namespace xfNotifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlignFingerprintImage : ContentPage
    {

        public AlignFingerprintImage()
        {
            InitializeComponent();

            // Paired with the ResetActivityLayout call that Button_Clicked makes before leaving
            // the page.
            DependencyService.Get<IGetServices>().SetActivityFullScreen();
            // A TouchPoints value of 1 means only a single-finger pan is recognised.
            PanGestureRecognizer = new PanGestureRecognizer()
            {
                TouchPoints = 1
            };
            PanGestureRecognizer.PanUpdated += PanGestureRecognizer_PanUpdated;
            imgFingerprint.GestureRecognizers.Add(PanGestureRecognizer);
            // With no saved value, the offset falls back to 0, so the image starts at its laid-out
            // position; these keys are the same ones written when a pan ends.
            var x = Preferences.Get("FingerprintX", 0d);
            var y = Preferences.Get("FingerprintY", 0d);
            imgFingerprint.TranslationX = x;
            imgFingerprint.TranslationY = y;

         
        }

        private void DragGestureRecognizer_DropCompleted(object sender, DropCompletedEventArgs e)
        {

        }

        private void DragGestureRecognizer_DragStarting(object sender, DragStartingEventArgs e)
        {

        }

        public PanGestureRecognizer PanGestureRecognizer { get; set; }

        // Where the image was when the pan began.
        double panStartX, panStartY;




        void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Non-Android updates are measured from this start point: with a start of 10
                    // and a TotalX of 25, the image sits at 35.
                    panStartX = imgFingerprint.TranslationX;
                    panStartY = imgFingerprint.TranslationY;
                    break;
                case GestureStatus.Running:
                    {
                        // On Android the delta is added to the current translation, so TotalX is
                        // treated as the step since the last update; elsewhere it is added to
                        // where the image was when the pan began, so TotalX is treated as the
                        // offset from there. Using
                        // one rule on both platforms would make the image jump or drift.
                        imgFingerprint.TranslationX = (Device.RuntimePlatform == "Android" ? imgFingerprint.TranslationX : panStartX) + e.TotalX ;
                        imgFingerprint.TranslationY = (Device.RuntimePlatform == "Android" ? imgFingerprint.TranslationY : panStartY) + e.TotalY ;

                        break;
                    }

                case GestureStatus.Canceled:
                case GestureStatus.Completed:
                    {
                       
                        // Canceled is saved too, so an interrupted drag keeps the place it
                        // reached.
                        Preferences.Set("FingerprintX", imgFingerprint.TranslationX);
                        Preferences.Set("FingerprintY", imgFingerprint.TranslationY);
                        break;
                    }
            
                default:
                    throw new ArgumentOutOfRangeException();

            }
        }
        async void Button_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IGetServices>().ResetActivityLayout();
            // The flag is set before popping, so it is already in place when the root page shows
            // again.
            App.IsDirty = true;
            // Navigates through the main page's navigation stack rather than this page's.
            await Application.Current.MainPage.Navigation.PopToRootAsync();
        }
    }

    public class DragAndDropMovingView : SvgCachedImage, IDragAndDropMovingView
    {
        public double ScreenX { get; set; }
        public double ScreenY { get; set; }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Called after the base method, and again on every parent change.
            this.InitializeDragAndDrop();
        }
    }
}
