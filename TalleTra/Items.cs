/*
 * Plain data holders: Items names a button entry, and categories pairs an item name with an image
 * file name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class Items
    {
        public string ItemName { get; set; }
        public string FieldName { get; set; }
    }
    public class categories
    {
        public string ItemName { get; set; }
        public string CategoryImge { get; set; }
    }
}
