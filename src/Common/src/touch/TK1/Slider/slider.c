/* Slider of three pads: position 0..200 from the two strongest pads */
#include "slider.h"

BYTE Slider_Position (WORD a, WORD b, WORD c)
{
    if (a >= b && a >= c) return (BYTE)(b * 50 / (a + b));
    if (b >= c) return (BYTE)(50 + c * 50 / (b + c) - a * 50 / (a + b));
    return (BYTE)(150 + c * 50 / (b + c));
}
