/*
 * Adds to WebView a string Uri held in a bindable property that binds two-way by default and
 * starts null.
 */
using System;
using Xamarin.Forms;

namespace TalleTra
{
    public class CustomWebView: WebView
 {
        public static readonly BindableProperty UriProperty = BindableProperty.Create <CustomWebView, string>(p => p.Uri,null, BindingMode.TwoWay);
        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
