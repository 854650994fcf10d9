namespace LanlaNex
{
    /// <summary>
    /// The product's name, used as the title of message boxes and the about box.
    /// </summary>
    public class Product
    {
        public string pd_title { get; set; }
    }
}
