/*
 * Adds one pinch recognizer in the constructor and rescales the wrapped Content while the pinch
 * runs, using the scale that Content had when that pinch started.
 */
using System;
using Xamarin.Forms;

namespace TalleTra.Extensions
{
    /// <summary>
    /// Scales its content with a pinch, never below its own size.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        double dStartScale = 1;

        public PinchToZoomContainer()
        {
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                dStartScale = Content.Scale;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // The pinch change is weighted by the start scale and the result is floored at 1:
                // from a start scale of 2, e.Scale 1.1 gives 2 + 0.1 × 2 = 2.2.
                Content.Scale = Math.Max(1, Content.Scale + (e.Scale - 1) * dStartScale);
            }
        }
    }
}
