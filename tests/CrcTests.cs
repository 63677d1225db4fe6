/*
 * Checks hex-text parsing. Spaces and letter case are ignored, and an odd digit count gets a
 * trailing zero, so ABC gives AB C0. A pair that is not hex throws FormatException.
 */
using System;
using WPF20201123.ToolAssitants.SerialPort;
using Xunit;

namespace WPF20201123.Tests
{
    public class CrcTests
    {
        [Fact]
        public void HexTextBecomesBytesPaddedToWholePairs()
        {
            Assert.Equal(new byte[] { 0x01, 0x0A, 0xFF }, CRC.StringToHexByte("01 0a FF"));
            Assert.Equal(new byte[] { 0xAB, 0xC0 }, CRC.StringToHexByte("ABC"));
        }

        [Fact]
        public void NonAsciiCharactersAreExpandedOrFilteredAndBadPairsThrow()
        {
            // U+00E9 expands to its code, 00 E9, while the true flag drops it instead.
            Assert.Equal(new byte[] { 0x00, 0xE9, 0x41 }, CRC.StringToHexByte("\u00e941"));
            Assert.Equal(new byte[] { 0x41 }, CRC.StringToHexByte("\u00e941", true));
            Assert.Throws<FormatException>(() => CRC.StringToHexByte("GZ"));
        }
    }
}
