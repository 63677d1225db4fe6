/* Sleep until a touch key wakes the chip */
#include "wake.h"

void Sleep_Until_Touch (void)
{
    TKE = WAKE_KEYS;    /* keys that may wake */
    stopsys;
    nop;
}
