/* GPIO: toggle PA0 as an output */
void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    PAC.0 = 1;          /* PA0 is an output */
    while (1)
    {
        PA.0 = !PA.0;   /* toggle the pin */
        .delay 1000;
    }
}
