/*
 * Shows one white label in a horizontal stack as a tappable view; a tap shrinks it briefly,
 * restores it, then runs the optional callback. A private flag blocks new taps while the animation
 * and callback run, and the font size and colour properties pass straight through to the label.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TalleTra
{
    public class AnimatedButton : ContentView {
        private Label _textLabel;
        private StackLayout _layout;

        public AnimatedButton(string text, Action callback=null) {
            this._layout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = 5
            };

            this._textLabel = new Label()
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Text = text,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start
            };

            this._layout.Children.Add(_textLabel);


            this.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async (o) => {
                    // A tap that arrives while the previous press is still animating or in its
                    // callback is dropped, not queued.
                    if (disable) {
                        return;
                    }
                    disable = true;
                    // Two 50 ms scales, down to 95% then back to full size, give a press effect of
                    // about 100 ms before the callback runs.
                    await this.ScaleTo(.95, 50, Easing.CubicOut);
                    await this.ScaleTo(1, 50, Easing.CubicIn);
                    if (callback != null) {
                        callback();
                    }
                    disable = false;
                })
            });

            this.Content = _layout;
        }

        private bool disable = false;




        /// <summary>
        /// Setting this overrides the medium named size given to the label in the constructor.
        /// </summary>
        public virtual double FontSize
        {
            get
            {
                return _textLabel.FontSize;
            }
            set
            {
                _textLabel.FontSize = value;
            }
        }

        public virtual Color TextColor
        {
            get
            {
                return _textLabel.TextColor;
            }
            set
            {
                _textLabel.TextColor = value;
            }
        }
    }
}
