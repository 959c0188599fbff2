/*
 * Shows a short text in white, centred 12-point type on a frame with rounded corners and no
 * shadow. Text reads and writes the inner label, and BadgeColor is the frame's own
 * BackgroundColor.
 */
using Xamarin.Forms;

namespace TalleTra
{
    /// <summary>
    /// A small coloured frame with a count in it.
    /// </summary>
    public class BadgeView : Frame
    {
        readonly Label labelText = new Label { TextColor = Color.White, FontSize = 12, HorizontalTextAlignment = TextAlignment.Center };

        public BadgeView()
        {
            Padding = new Thickness(6, 2);
            CornerRadius = 10;
            HasShadow = false;
            Content = labelText;
        }

        public string Text
        {
            get { return labelText.Text; }
            set { labelText.Text = value; }
        }

        public Color BadgeColor
        {
            get { return BackgroundColor; }
            set { BackgroundColor = value; }
        }
    }
}
