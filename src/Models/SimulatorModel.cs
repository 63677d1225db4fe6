/*
 * String record of an entry's name, description and path.
 */
namespace WPF20201123.Models
{
    public class SimulatorModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Path { get; set; }
    }
}
