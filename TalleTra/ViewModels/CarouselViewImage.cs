namespace TalleTra.ViewModels
{
    /// <summary>
    /// One banner of the HR home's carousel.
    /// </summary>
    public class CarouselViewImage
    {
        public string Image { get; set; }
    }
}
