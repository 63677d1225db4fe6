/*
 * Plain data holder for an item's text, title and background strings.
 */
namespace WPF20201123.Models
{
    public class BaseItemModel
    {
        public string Text { get; set; }
        public string Title { get; set; }
        public string BackGround { get; set; }
    }
}
