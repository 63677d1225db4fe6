/* Night light: read the light sensor on the ADC channel of PB1 */
WORD Read_Light (void)
{
    $ ADCC Enable, PB1;
    AD_START = 1;
    while (!AD_DONE) {}
    return ADCR;        /* higher is darker */
}
