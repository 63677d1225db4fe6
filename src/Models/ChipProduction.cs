/*
 * One chip's specification row, each column held as a string. Numeric-looking values such as ROM
 * or RAM are text here, so nothing in this class parses or compares them as numbers.
 */
namespace WPF20201123.Models
{
    public class ChipProduction
    {
        public string Name { get; set; }
        public string FPPA { get; set; }
        public string ADC { get; set; }
        public string IO { get; set; }
        public string ROM { get; set; }
        public string RAM { get; set; }
        public string LCD { get; set; }
        public string PWM { get; set; }
        public string EEPROM { get; set; }
        public string Special { get; set; }
        public string Package { get; set; }
    }
}
