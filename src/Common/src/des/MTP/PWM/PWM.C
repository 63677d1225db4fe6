/* PWM: 50% duty on PA3 from TM2, 976 Hz at 16 MHz */
void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    TM2B = 127;
    $ TM2S 8BIT, /4, /16;
    $ TM2C IHRC, PA3, PWM;
    while (1) {}
}
