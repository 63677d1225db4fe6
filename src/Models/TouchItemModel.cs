/*
 * One touch chip's specification row, each column kept as plain text. Nothing here parses or
 * checks the values.
 */
namespace WPF20201123.Models
{
    public class TouchItemModel
    {
        public string Name { get; set; }
        public string FPPA { get; set; }
        public string Key { get; set; }
        public string IO { get; set; }
        public string ROM { get; set; }
        public string RAM { get; set; }
        public string PWM { get; set; }
        public string Special { get; set; }
        public string Other { get; set; }
    }
}
