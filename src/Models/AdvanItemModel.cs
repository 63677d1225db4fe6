/*
 * Plain data holder with settable title and description strings.
 */
namespace WPF20201123.Models
{
    public class AdvanItemModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
