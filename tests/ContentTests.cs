/*
 * Checks how each kind of BSAP message turns its content bytes into named fields. Each test writes
 * a small serial or IP log through TestLog, reads it back and calls ParseContent. Content collects
 * the parsed values by name, while RawValue and Help are read straight from ContentFields. Several
 * cases show that a response's layout depends on its request, which is found by serial number in
 * serial logs or by ACK in IP logs. Parsing the response also parses that request, and failures
 * come back as returned exceptions.
 */
using System;
using System.Collections.Generic;
using Jalberel.Bsap.Parser;
using Xunit;
using static Jalberel.Bsap.Tests.TestLog;

namespace Jalberel.Bsap.Tests
{
    public class ContentTests
    {
        [Fact]
        public void LinkMessagesDecodeTheirFewBytes()
        {
            List<BsapMessage> messages = Read(
                Serial("Write", "10 02 01 06 85 00 10 03")
                + Serial("Read", "10 02 00 06 83 01 04 02 10 03")
                + Serial("Read", "10 02 00 06 8B 06 10 03"));

            // In each frame the bytes after 10 02 are the address, the serial number and the type
            // code, so 01 06 85 is address 01, serial 06, type 85, and the one content byte 00 is
            // the priority.
            Assert.Equal("00 ", Content(messages[0])["Priority of requested data"]);
            Dictionary<string, string> ack = Content(messages[1]);
            // The 83 frame's three content bytes 01 04 02 are read in order as slave address, node
            // status byte and buffer count; the status byte is checked through its Help text
            // rather than its value.
            Assert.Equal("01 ", ack["Local address of slave"]);
            Assert.Equal("02 ", ack["Number of buffers in use"]);
            Assert.Contains("> 2 - Slave has more data to send", messages[1].ContentFields["Node Status Byte"].Help);
            // The 8B frame's own serial is 06, and its single content byte, also 06, names the
            // serial number being acknowledged.
            Assert.Equal("06 ", Content(messages[2])["Serial number of message ACK'd"]);
        }

        [Fact]
        public void TimeSynchronisationDecodesDateJulianDateAndLevelTable()
        {
            // Content starts with day 0E, month 0C, year EA 07 little-endian (0x07EA = 2026), hour
            // 0A, minute 0B and second 0C; eight more bytes precede the FF 00 mask, then level
            // number 03 and fourteen table bytes.
            string content = "0E 0C EA 07 0A 0B 0C 01 00 00 00 00 01 02 00 FF 00 03 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E";
            List<BsapMessage> messages = Read(
                Serial("Write", "10 02 01 06 88 01 00 00 00 " + content + " 10 03")
                + Serial("Write", "10 02 01 07 88 01 00 00 00 " + content.Replace("0E 0C EA", "0E 0D EA") + " 10 03"));

            Dictionary<string, string> values = Content(messages[0]);
            Assert.Equal(new DateTime(2026, 12, 14, 10, 11, 12).ToString(), values["Date/Time"]);
            Assert.Equal(2443144.5.ToString(), values["Julian Date"]);
            Assert.Equal("FF 00 ", values["UP/DOWN Mask"]);
            Assert.Equal("03 ", values["Current Level Number"]);
            // The fourteen bytes 01 to 0E after the level number form seven pairs, shift count
            // then bit mask, so pair 0 is 01/02, pair 1 starts with 03 and pair 6 ends with 0E.
            Assert.Equal("01 ", values["Level Shift Count 0"]);
            Assert.Equal("02 ", values["Level Bit Mask 0"]);
            Assert.Equal("03 ", values["Level Shift Count 1"]);
            Assert.Equal("0E ", values["Level Bit Mask 6"]);

            // Month 13: the failure is returned, the partial fields are dropped and a retry stays possible.
            Exception error = messages[1].ParseContent();
            // ParseContent returns the exception instead of throwing it; the outer message is
            // generic and the date failure is kept as the inner exception.
            Assert.Equal("The content of this message was unable to be parsed.", error.Message);
            Assert.IsType<ArgumentException>(error.InnerException);
            Assert.Empty(messages[1].ContentFields);
            Assert.False(messages[1].IsContentParsed);
        }

        [Fact]
        public void SignalResponseIsSizedByTheFieldSelectBytesOfItsRequest()
        {
            // The A0 request with serial 07 is paired with the Read frame that also carries serial
            // 07, and its three Field Select bytes decide which per-element fields the response
            // holds.
            List<BsapMessage> messages = Read(
                Serial("Write", "10 02 01 07 A0 01 00 03 00 00 07 C4 C0 90 00 00 00 01 01 20 10 03")
                + Serial("Read", "10 02 00 07 03 01 00 A0 00 00 01 06 00 00 80 3F 05 00 80 0A 00 01 00 04 00 10 03"));

            Dictionary<string, string> response = Content(messages[1]);
            // Only the response was parsed explicitly, so this shows that parsing a response
            // parses its request first.
            Assert.True(messages[0].IsContentParsed);
            Assert.Equal("C4 C0 90 ", messages[0].ContentFields["Field Select"].RawValue);
            Assert.Equal("06 ", response["Type and Inhibits 1"]);
            // Value bytes 00 00 80 3F read as a little-endian IEEE single, 0x3F800000, which is 1.
            Assert.Equal("1", response["Value 1"]);
            Assert.Equal("05 00 ", response["Alarm Status 1"]);
            Assert.Equal("80 ", response["Protection Byte 1"]);
            Assert.Equal("0A 00 ", response["Alarm Priority 1"]);
            Assert.Equal("01 00 ", response["Low Limit Address 1"]);
            Assert.Equal("04 00 ", response["Extreme High Limit Address 1"]);
            // Fields that the Field Select bytes leave out are absent from the result, not present
            // with empty values.
            Assert.False(response.ContainsKey("High Limit Address 1") || response.ContainsKey("Extreme Low Limit Address 1"));
        }

        [Fact]
        public void NameResponseDependsOnItsRequest()
        {
            // Each response's ACK equals the sequence number of the request before it (201 to 301,
            // 202 to 302), and that is how the pairs are matched.
            List<BsapMessage> messages = Read(
                Packet(true, 201, 0, Request("04 01 40 00 01 41 00"))
                + Packet(false, 301, 201, Response("00 01 00 01"))
                + Packet(true, 202, 301, Request("04 01 C0 00 02 41 00"))
                + Packet(false, 302, 202, Response("00 01 00 01")));

            // Without a Type and Inhibits byte the elements are kept raw.
            Assert.Equal("READ SIGNAL BY NAME", messages[1].Type.Abbreviation);
            // (see below) is the display value for a field kept raw; its bytes are in RawValue.
            Assert.Equal("(see below)", Content(messages[1])["Data Element(s)"]);
            Assert.Equal("00 01 ", messages[1].ContentFields["Data Element(s)"].RawValue);

            // A request that names two elements but holds one cannot be parsed, nor its response.
            Assert.NotNull(messages[2].ParseContent());
            Exception error = messages[3].ParseContent();
            // The response's failure carries the request's failure as its inner exception.
            Assert.Equal("The content of this message's request was unable to be parsed.", error.InnerException.Message);
        }

        [Fact]
        public void ListRequestsAndResponsesDecode()
        {
            List<BsapMessage> messages = Read(
                Packet(true, 201, 0, Request("0D 01 C0 00 00 00 05 02 00"))
                + Packet(false, 301, 201, Response("80 02 05 00 00 00 00 01 04 02 00 00 20 41"))
                + Packet(true, 202, 301, Request("0F 00 00 00 06 01 00"))
                + Packet(false, 302, 202, Response("00 02 06 00 00 01 00"))
                + Packet(true, 203, 302, Request("8D 00 00 00 05 03 00 0B 00 00 20 41 0D 41 42 00 0E 07"))
                + Packet(false, 303, 203, Response("80 01 05")));

            Dictionary<string, string> values = Content(messages[0]);
            Assert.Equal("RDB | READ SIGNAL BY LIST", messages[0].Type.ToString());
            Assert.Equal("02 00 ", values["List Entry Number"]);

            values = Content(messages[1]);
            Assert.Equal("05 ", values["List Number"]);
            Assert.Equal("00 00 ", values["Next List Entry Number"]);
            Assert.Equal("00 ", values["Element Error Code 1"]);
            // Element 1 decodes to the word On, while element 2, with error code 04, decodes the
            // float bytes 00 00 20 41 (0x41200000) to 10.
            Assert.Equal("On", values["Value 1"]);
            Assert.Equal("04 ", values["Element Error Code 2"]);
            Assert.Equal("10", values["Value 2"]);

            Assert.Equal("01 00 ", Content(messages[2])["List Entry Number"]);
            values = Content(messages[3]);
            // A logical value prints the byte's eight bits, most significant first, so 01 gives 0
            // 0 0 0 0 0 0 1.
            Assert.Equal("0 0 0 0 0 0 0 1 ", values["Logical Value 1"]);
            Assert.Equal("0 0 0 0 0 0 0 0 ", values["Logical Value 2"]);

            values = Content(messages[4]);
            Assert.Equal("RDB | WRITE SIGNAL BY LIST", messages[4].Type.ToString());
            Assert.Equal("03 00 ", values["List Entry Number"]);
            // Each write datum keeps its own form: float bytes 00 00 20 41 give 10, the bytes 41
            // 42 00 give the quoted string AB, and 07 stays a hex byte.
            Assert.Equal("10", values["Write Data 1"]);
            Assert.Equal("\"AB\"", values["Write Data 2"]);
            Assert.Equal("07 ", values["Write Data 3"]);
            Assert.Equal("05 ", Content(messages[5])["Element Error Code 1"]);
        }

        [Fact]
        public void MessagesWithoutADedicatedDecoderKeepTheirContentRaw()
        {
            // Three frames reach no decoder: an A0 request typed only as RDB, a Read frame whose
            // serial 0B matches no earlier request, and a frame with type code 99.
            List<BsapMessage> messages = Read(
                Serial("Write", "10 02 01 06 A0 01 00 03 00 40 01 02 10 03")
                + Serial("Read", "10 02 00 0B 03 01 00 A0 00 00 00 10 03")
                + Serial("Write", "10 02 01 0C 99 01 00 03 00 05 10 03"));

            Assert.Equal("RDB", messages[0].Type.ToString());
            Assert.Equal("INDETERMINABLE", messages[1].Type.ToString());
            Assert.Equal("UNKNOWN", messages[2].Type.ToString());
            string[] raw = { "01 02 ", "00 00 ", "05 " };
            for (int i = 0; i < 3; i++)
            {
                // All three fall back to one raw Content field that holds the bytes after their
                // header.
                Assert.Equal("(see below)", Content(messages[i])["Content"]);
                Assert.Equal(raw[i], messages[i].ContentFields["Content"].RawValue);
            }
        }
    }
}
