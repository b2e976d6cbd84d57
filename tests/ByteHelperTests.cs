/*
 * Tests BsapMessage's static helpers on hex text written as two digits and a space per byte. Each
 * test checks decoded results and the exception that bad input raises.
 */
using System;
using Jalberel.Bsap.Parser;
using Xunit;

namespace Jalberel.Bsap.Tests
{
    public class ByteHelperTests
    {
        [Fact]
        public void SubSequencesCountBytesAndNameTheBadArgument()
        {
            // Each byte takes three characters, so byte 2 starts at character 6.
            Assert.Equal("CC ", BsapMessage.GetSubSequence("AA BB CC ", 2));
            Assert.Equal("BB CC ", BsapMessage.GetSubSequence("AA BB CC ", 1, 2));
            // "AA " has only byte 0.
            Assert.Equal("byteIndex", Assert.Throws<ArgumentOutOfRangeException>(() => BsapMessage.GetSubSequence("AA ", 2)).ParamName);
            Assert.Equal("byteIndex", Assert.Throws<ArgumentOutOfRangeException>(() => BsapMessage.GetSubSequence("AA ", 2, 1)).ParamName);
            // Only one byte follows index 1, so a count of 2 is rejected.
            Assert.Equal("byteCount", Assert.Throws<ArgumentOutOfRangeException>(() => BsapMessage.GetSubSequence("AA BB ", 1, 2)).ParamName);
        }

        [Fact]
        public void StringSequencesEndAtTheirTerminator()
        {
            int next;
            Assert.Equal("41 42 00 ", BsapMessage.GetStringSequence("41 42 00 33 ", 0, out next));
            // The value 3 is the index of the byte after the 00 terminator.
            Assert.Equal(3, next);
            Assert.Equal("41 00 ", BsapMessage.GetStringSequence("33 41 00 ", 1, out next));
            // The terminator is the last byte, so no byte follows it.
            Assert.Equal(-1, next);
            Assert.Throws<ArgumentOutOfRangeException>(() => BsapMessage.GetStringSequence("41 00 ", 2, out next));
            // No 00 terminator is found.
            Assert.Throws<ArgumentException>(() => BsapMessage.GetStringSequence("41 42 ", 0, out next));
        }

        [Fact]
        public void BitsRunFromTheLeastSignificantOfTheLastByte()
        {
            bool[] bits = BsapMessage.HexToBinary("01 80 ");
            Assert.Equal(16, bits.Length);
            // bits[0] is the lowest bit of 80, so its set top bit lands at 7. The lowest bit of 01
            // lands at 8.
            Assert.True(bits[7] && bits[8]);
            Assert.Equal(2, Array.FindAll(bits, b => b).Length);
            Assert.Throws<ArgumentException>(() => BsapMessage.HexToBinary("8g "));
        }

        [Fact]
        public void DatesDecodeOrWrapTheirCause()
        {
            // The bytes are day 1, month 2, year D0 07 read as 0x07D0 = 2000, then hour, minute
            // and second.
            Assert.Equal(new DateTime(2000, 2, 1, 3, 4, 5), BsapMessage.HexToDateTime("01 02 D0 07 03 04 05 "));
            ArgumentException error = Assert.Throws<ArgumentException>(() => BsapMessage.HexToDateTime("01 0D D0 07 03 04 05 "));
            // Month 0D is 13, and the failure keeps its cause as the inner exception.
            Assert.NotNull(error.InnerException);

            // Day 2, 150 units of four seconds and 5 units of twenty hundredths: one day, 601 seconds.
            Assert.Equal(2443145.5 + 601.0 / 86400, BsapMessage.HexToJulianDate("02 00 96 00 05 "), 9);
            Assert.Throws<ArgumentException>(() => BsapMessage.HexToJulianDate("02 00 "));
        }

        [Fact]
        public void TextAndFloatsDecodeOrFail()
        {
            // The terminator is dropped and the text is quoted.
            Assert.Equal("\"AB\"", BsapMessage.HexToString("41 42 00 "));
            Assert.Throws<ArgumentException>(() => BsapMessage.HexToString("ZZ "));

            // Read backwards, the bytes are 0x3F800000, the IEEE single for 1.0. C1200000 is -10.
            Assert.Equal(1f, BsapMessage.HexToFloat("00 00 80 3F "));
            Assert.Equal(-10f, BsapMessage.HexToFloat("00 00 20 C1 "));
            Assert.Equal(0f, BsapMessage.HexToFloat("00 00 00 00 "));
            // A float needs four bytes.
            Assert.Throws<ArgumentException>(() => BsapMessage.HexToFloat("00 80 3F "));

            Assert.Equal("03 02 01 ", BsapMessage.ReverseByteOrder("01 02 03 "));
            Assert.Throws<ArgumentException>(() => BsapMessage.ReverseByteOrder(null));
        }
    }
}
