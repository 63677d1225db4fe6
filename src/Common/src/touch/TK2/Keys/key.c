/* Two touch keys with a hold time: a key counts after 50 ms of touch */
#include "key.h"

BYTE hold[2];

BYTE Key_Debounce (BYTE raw)
{
    BYTE i, keys = 0;
    for (i = 0; i < 2; i++)
    {
        if (raw & (1 << i)) { if (hold[i] < HOLD_TICKS) hold[i]++; }
        else hold[i] = 0;
        if (hold[i] == HOLD_TICKS) keys |= 1 << i;
    }
    return keys;
}
