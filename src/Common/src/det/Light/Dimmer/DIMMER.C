/* Night light: fade the LED on PA3 in over one second */
void Fade_In (void)
{
    BYTE duty = 0;
    $ TM2S 8BIT, /1, /4;
    $ TM2C IHRC, PA3, PWM;
    while (duty < 255)
    {
        TM2B = duty++;
        .delay 4000;
    }
}
