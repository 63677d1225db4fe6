/* Slider interface */
BYTE Slider_Position (WORD a, WORD b, WORD c);
