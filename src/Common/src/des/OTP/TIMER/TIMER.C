/* TIMER: Timer16 interrupt every 8192 clocks toggles PA0 */
void FPPA0 (void)
{
    .ADJUST_IC SYSCLK=IHRC/4;
    PAC.0 = 1;
    $ T16M SYSCLK, /1, BIT13;
    INTEN = 0x04;       /* T16 interrupt */
    ENGINT;
    while (1) {}
}

void Interrupt (void)
{
    pushaf;
    if (INTRQ.T16)
    {
        INTRQ.T16 = 0;
        PA.0 = !PA.0;
    }
    popaf;
}
