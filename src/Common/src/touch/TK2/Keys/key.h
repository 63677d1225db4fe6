/* Debounce interface; called every millisecond */
#define HOLD_TICKS 50
BYTE Key_Debounce (BYTE raw);
