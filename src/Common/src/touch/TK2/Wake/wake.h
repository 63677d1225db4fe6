/* Wake-up keys: key 0 only */
#define WAKE_KEYS 0x01
void Sleep_Until_Touch (void);
