/*
 * Plain data holder carrying only a name string.
 */
namespace WPF20201123.Models
{
    public class ChipItemModel
    {
        public string Name { get; set; }
    }
}
