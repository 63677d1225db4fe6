/* Touch key driver interface */
#define KEY_COUNT 4
void Touch_Init (void);
BYTE Touch_Scan (void);     /* bit n set: key n touched */
