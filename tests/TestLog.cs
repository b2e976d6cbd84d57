using System;
using System.Collections.Generic;
using System.IO;
using Jalberel.Bsap.Parser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalberel.Bsap.Tests
{
    /// <summary>
    /// Builds small logs in the two documented formats and reads them back.
    /// </summary>
    internal static class TestLog
    {
        public const string Time = "Mon Dec 14 10:11:10 2026";

        /// <summary>
        /// A serial header line and its frame bytes, written in lower case with a trailing space.
        /// </summary>
        public static string Serial(string kind, string bytes)
        {
            return Time + ": " + bytes.Split(' ').Length + " chars " + kind + "\n" + bytes.ToLower() + " \n";
        }

        public static string Packet(bool sent, int seq, int ack, params string[] subPackets)
        {
            return Time + ": IBP message " + (sent ? "sent to" : "read from") + " IP: 127.0.0.2\n"
                + "Seq: " + seq + ", ACK: " + ack + ", Flags: 0x18, Sub Packs: " + subPackets.Length + "\n"
                + string.Concat(subPackets);
        }

        public static string Sub(int type, string header, string data)
        {
            return "Size: " + data.Split(' ').Length + ", Type: " + type + "\n" + header + "\n" + data.ToLower() + "\n";
        }

        /// <summary>
        /// A BSAP request sub packet to Dest Mex A0, its 7 header bytes before the data.
        /// </summary>
        public static string Request(string data)
        {
            return Sub(2, "Dest Mex: a0, Src Mex: 03, GLAD: 0000", "00 00 00 00 00 00 00 " + data);
        }

        /// <summary>
        /// A BSAP response sub packet, its 5 header bytes before the data.
        /// </summary>
        public static string Response(string data)
        {
            return Sub(2, "Dest Mex: 03, Src Mex: a0, GLAD: 0000", "00 00 00 00 00 " + data);
        }

        public static string Write(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "bsap-test-" + Guid.NewGuid().ToString("N") + ".dlm");
            File.WriteAllText(path, text);
            return path;
        }

        public static List<BsapMessage> Read(string text)
        {
            List<BsapMessage> messages = new List<BsapMessage>();
            int position = 1;
            bool more, isIP;
            string path = Write(text);
            Exception error = BsapMessage.ReadLogFile(new FileInfo(path), ref messages, ref position, 1000, out more, out isIP);
            File.Delete(path);
            Assert.Null(error);
            return messages;
        }

        /// <summary>
        /// Parses a message's content, which must succeed, and returns its content fields' values.
        /// </summary>
        public static Dictionary<string, string> Content(BsapMessage message)
        {
            Assert.Null(message.ParseContent());
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (MessageField field in message.ContentFields.Values)
            {
                values[field.Name] = field.Value;
            }
            return values;
        }
    }
}
