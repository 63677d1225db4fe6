/*
 * String record of an entry's name, DisNew flag, description and path.
 */
namespace WPF20201123.Models
{
    public class TouchKitModel
    {
        public string Name { get; set; }
        public string DisNew { get; set; }
        public string Description { get; set; }
        public string Path { get; set; }
    }
}
