/* Fan controller: three speeds from one key, PWM on PA3 */
BYTE speed;

void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    $ TM2S 8BIT, /4, /16;
    $ TM2C IHRC, PA3, PWM;
    PBPH.0 = 1;
    speed = 0;
    while (1)
    {
        if (!PB.0)
        {
            .delay 20000;               /* debounce */
            while (!PB.0) {}
            speed++;
            if (speed > 3) speed = 0;
            TM2B = speed * 85;          /* 0, 33, 66, 100 percent */
        }
    }
}
