/*
 * Checks how ReadLogFile turns a log into BsapMessage objects. It covers serial logs of header
 * lines and hex frames, IP logs of packets and sub packets, and reading resumed from a saved
 * position under a cap on the list's size. Serial frames run from 10 02 or 10 01 to 10 03, with
 * unstarted or unfinished data dropped and doubled 10 bytes counted once. Responses take their
 * type from the request with the same serial number, or in IP logs from the latest message whose
 * sequence number equals their ACK. The remaining tests cover error returns, the type table and
 * the column strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalberel.Bsap.Parser;
using Xunit;
using static Jalberel.Bsap.Tests.TestLog;

namespace Jalberel.Bsap.Tests
{
    public class LogReadingTests
    {
        [Fact]
        public void SerialLogSplitsIntoFramesWithTheirHeaders()
        {
            List<BsapMessage> messages = Read(
                Serial("Write", "FF FF")                                    // no start marker: dropped
                + Serial("Write", "10 02 01 0A")                            // unfinished, dropped by the next Write
                + Serial("Write", "10 02 01 06 85 00 10 03")
                + Serial("Write", "10 01 05 02 07 85 00 10 03")
                + Serial("Write", "10 02 81 09 02 00 01 00 00 85 00 10 03")
                + Serial("Write", "10 02 01 07 A0 34 12 03 00 02 00 00 00 01 10 10 20 10 03")
                + "Mon Dec 14 10:11:11 2026: 7 chars Read\nff 10 02 00 07 03 34 \n"
                + "Mon Dec 14 10:11:12 2026: 9 chars Read\n12 a0 00 00 01 80 10 03 5a \n");

            // Five frames remain: the poll, the EBSAP frame, the global frame, the A0 request and
            // its response.
            Assert.Equal(5, messages.Count);
            BsapMessage poll = messages[0], ebsap = messages[1], global = messages[2], request = messages[3], response = messages[4];
            Assert.Equal("POLL", poll.Type.ToString());
            Assert.True(poll.IsRequest && poll.IsLocal && !poll.IsEbsap && !poll.HasGarbage);
            Assert.Equal("01 ", poll.Address);
            Assert.Equal("06 ", poll.SerialNumber);
            // Size counts every frame byte, the 10 02 and 10 03 markers included: 8 for 10 02 01
            // 06 85 00 10 03.
            Assert.Equal(8, poll.Size);

            // A 10 01 start marks EBSAP; the next byte, 05, is the group number and the one after,
            // 02, the address.
            Assert.True(ebsap.IsEbsap);
            Assert.Equal("05 ", ebsap.DetailFields["Group Number"].Value);
            Assert.Equal("02 ", ebsap.Address);

            // With address byte 81 the frame is not local, and its header carries two-byte
            // destination and source addresses and a control byte before type code 85.
            Assert.False(global.IsLocal);
            Assert.Equal("02 00 ", global.DetailFields["Destination Address"].Value);
            Assert.Equal("01 00 ", global.DetailFields["Source Address"].Value);
            Assert.Equal("00 ", global.DetailFields["Control Byte"].Value);
            Assert.Equal("POLL", global.Type.Abbreviation);

            // The doubled 10 counts once, and the address reads 10 20.
            Assert.Equal("RDB | READ LOGICAL BY ADDRESS", request.Type.ToString());
            // Nineteen bytes are written, but the pair 10 10 is one data byte, so the size is 18.
            Assert.Equal(18, request.Size);
            Assert.Equal("10 20 ", Content(request)["Address 1"]);

            // The response comes from two Read headers and is typed by its request's serial number.
            Assert.False(response.IsRequest);
            Assert.Same(request.Type, response.Type);
            // The timestamp is taken from the header of the frame's last line, 10:11:12, not the
            // first.
            Assert.Equal("Mon Dec 14 10:11:12 2026", response.TimeStamp);
            Assert.True(response.HasGarbage);
            // Bytes before 10 02 and after 10 03 are kept apart as garbage segments instead of
            // being dropped.
            Assert.Equal("FF ", response.FrontGarbageSegment);
            Assert.Equal("5A ", response.BackGarbageSegment);
            Assert.Equal("A0 ", response.DetailFields["Destination Code"].Value);
            Assert.Equal("1 0 0 0 0 0 0 0 ", Content(response)["Logical Value 1"]);
        }

        [Fact]
        public void IPLogGivesAMessagePerSubPacketAndTypesResponsesByAck()
        {
            // Packet 101 holds two sub packets and so yields two messages with one PacketIndex;
            // the second has GLAD 0102, and the test expects it not to be local.
            List<BsapMessage> messages = Read(
                Packet(true, 101, 55,
                    Request("02 00 00 00 01 01 20"),
                    Sub(2, "Dest Mex: a0, Src Mex: 03, GLAD: 0102", "00 00 00 00 00 00 00 06 00 01 41 00"))
                + Packet(false, 56, 101, Response("00 01 80"))
                + Packet(false, 57, 101, Sub(1, "Mode = Run", "01 02"))
                + Packet(true, 102, 57));

            Assert.Equal(5, messages.Count);
            Assert.All(messages, m => Assert.True(m.IsIPLogFile));
            Assert.Equal(messages[0].PacketIndex, messages[1].PacketIndex);
            Assert.NotEqual(messages[1].PacketIndex, messages[2].PacketIndex);
            Assert.True(messages[0].IsLocal);
            Assert.False(messages[1].IsLocal);
            Assert.Equal("RDB | READ LOGICAL BY ADDRESS", messages[0].Type.ToString());
            // Size is the sub packet's byte count: the seven zero header bytes from Request plus
            // seven data bytes.
            Assert.Equal(14, messages[0].Size);
            Assert.Equal("127.0.0.2", messages[0].Address);

            // The response is typed by the latest message whose sequence number is its ACK.
            Assert.Equal("RDB | READ LOGICAL BY NAME", messages[2].Type.ToString());
            Assert.Equal("1 0 0 0 0 0 0 0 ", Content(messages[2])["Logical Value 1"]);
            Assert.Equal("\"A\"", Content(messages[1])["Name 1"]);

            BsapMessage status = messages[3];
            // Sub packet type 1 gives a STATUS message whose header line Mode = Run becomes the
            // Mode detail, and whose bytes parse without error into Raw Data.
            Assert.Equal("STATUS", status.Type.ToString());
            Assert.Equal("Run", status.DetailFields["Mode"].Value);
            Assert.Null(status.ParseContent());
            Assert.Equal("01 02 ", status.ContentFields["Raw Data"].RawValue);

            // Packet 102 has no sub packets but still yields one empty message carrying the
            // packet's sequence and ACK numbers.
            Assert.True(messages[4].IsEmptyMessage);
            Assert.Equal(102, messages[4].PacketSequenceNumber);
            Assert.Equal(57, messages[4].AcknowledgmentNumber);
        }

        [Fact]
        public void ReadingResumesFromTheReturnedPositionAndStopsAtTheLimit()
        {
            // Each entry spans two lines, a header and its bytes.
            string path = Write(Serial("Write", "10 02 01 06 85 00 10 03") + Serial("Write", "10 02 01 07 85 00 10 03") + Serial("Write", "10 02 01 08 85 00 10 03"));
            List<BsapMessage> messages = new List<BsapMessage>();
            int position = 1;
            bool more, isIP;

            // The limit caps the list's total count, so reading stops after two frames with more
            // set, and position 5 is the header of the third entry when lines count from 1.
            Assert.Null(BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 2, out more, out isIP));
            Assert.Equal(2, messages.Count);
            Assert.True(more);
            Assert.False(isIP);
            Assert.Equal(5, position);

            // With the list already at the limit of 2, the call returns an error instead of
            // reading.
            Exception full = BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 2, out more, out isIP);
            Assert.Equal("No more messages can be added to the message list.", full.Message);

            // A higher limit resumes at position 5 and adds only the third frame, so no frame is
            // read twice.
            Assert.Null(BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 10, out more, out isIP));
            Assert.Equal(new[] { "06 ", "07 ", "08 " }, messages.ConvertAll(m => m.SerialNumber));
            Assert.False(more);

            // Lines appended later are read from the saved position.
            File.AppendAllText(path, Serial("Write", "10 02 01 09 85 00 10 03"));
            Assert.Null(BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 10, out more, out isIP));
            Assert.Equal(4, messages.Count);
            File.Delete(path);
        }

        [Fact]
        public void ReadingReportsUnreadableAndInvalidFiles()
        {
            List<BsapMessage> messages = new List<BsapMessage>();
            int position = 1;
            bool more, isIP;
            // A missing file yields an error whose inner exception holds the underlying failure.
            Exception missing = BsapMessage.ReadLogFile(new FileInfo(Path.Combine(Path.GetTempPath(), "no-such-log.dlm")), ref messages, ref position, 10, out more, out isIP);
            Assert.Equal("The log file cannot be read.", missing.Message);
            Assert.NotNull(missing.InnerException);

            string path = Write("just some text\n");
            position = 1;
            // Text without header lines is rejected with an error and adds no messages.
            Exception invalid = BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 10, out more, out isIP);
            File.Delete(path);
            Assert.StartsWith("The selected log file cannot be parsed any further.", invalid.Message);
            Assert.Empty(messages);
        }

        [Fact]
        public void TypeTableNestsChildTypesUnderTheirParentsCode()
        {
            // A child's key joins its parent's code and its own with " | ", and ToString joins
            // their names the same way, parent first.
            SortedList<string, MessageType> types = MessageType.LoadMessageTypes();
            MessageType child = types["A0 | 0D"];
            Assert.Same(types["A0"], child.ParentType);
            Assert.Equal("RDB | READ SIGNAL BY LIST", child.ToString());
            Assert.Equal("READ SIGNAL BY LIST", child.Abbreviation);
            // IsProtocol is true for 85, the POLL type, and false for 88.
            Assert.True(types["85"].IsProtocol);
            Assert.False(types["88"].IsProtocol);
            // The numeric keys 1 and 2 match the Type values that TestLog.Sub writes for IP sub
            // packets.
            Assert.Equal("STATUS", types["1"].ToString());
            Assert.Equal("BSAP", types["2"].ToString());
        }

        [Fact]
        public void DetailStringsFillTheColumnsOfEachLogKind()
        {
            BsapMessage serial = Read(Serial("Write", "10 01 05 02 07 85 00 10 03"))[0];
            // Serial columns carry the frame size and serial number; in IP columns the same slots
            // carry the size, the sequence and ACK numbers, and the IP address replaces the node
            // address.
            Assert.Equal(new[] { Time, "9", "07 ", "True", "POLL", "True", "02 ", "?" }, serial.GetDetailStrings());
            // ToString is the type abbreviation followed by the serial number in brackets, or by
            // the sequence number for IP messages.
            Assert.Equal("POLL  [07 ]", serial.ToString());

            List<BsapMessage> ip = Read(Packet(true, 101, 55, Request("40")) + Packet(false, 56, 101));
            Assert.Equal(new[] { Time, "8", "101", "55", "RDB", "True", "127.0.0.2", "?" }, ip[0].GetDetailStrings());
            Assert.Equal("RDB  [101]", ip[0].ToString());
            // An empty packet leaves the size and one flag column blank and shows (EMPTY PACKET)
            // as its type.
            Assert.Equal(new[] { Time, "", "56", "101", "(EMPTY PACKET)", "", "127.0.0.2", "?" }, ip[1].GetDetailStrings());
        }
    }
}
