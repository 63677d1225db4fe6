/*
 * Plain data holder carrying only a name string.
 */
namespace WPF20201123.Models
{
    public class FuncItemModel
    {
        public string Name { get; set; }
    }
}
