/* GPIO: PA4 follows the key on PB0 (pull-up, low when pressed) */
void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    PAC.4 = 1;          /* PA4 is an output */
    PBPH.0 = 1;         /* pull-up on PB0 */
    while (1)
    {
        if (PB.0) PA.4 = 0;
        else      PA.4 = 1;
    }
}
