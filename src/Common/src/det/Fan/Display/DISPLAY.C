/* Fan controller: show the speed on three LEDs PA0..PA2 */
void Show_Speed (BYTE speed)
{
    PAC = 0x07;
    if (speed == 0) PA = 0x00;
    else if (speed == 1) PA = 0x01;
    else if (speed == 2) PA = 0x03;
    else PA = 0x07;
}
