/* Four touch keys: each key lights its LED on PA0..PA3 */
#include "touch.h"

void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    PAC = 0x0F;
    Touch_Init();
    while (1)
    {
        PA = Touch_Scan() & 0x0F;
    }
}
