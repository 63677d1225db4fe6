/* Touch key driver: compares each key's count with its idle level */
#include "../touch.h"

WORD base[KEY_COUNT];

void Touch_Init (void)
{
    BYTE i;
    for (i = 0; i < KEY_COUNT; i++) base[i] = TKCNT_Read(i);
}

BYTE Touch_Scan (void)
{
    BYTE i, keys = 0;
    for (i = 0; i < KEY_COUNT; i++)
        if (TKCNT_Read(i) < base[i] - 40) keys |= 1 << i;
    return keys;
}
