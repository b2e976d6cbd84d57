using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Jalberel.Bsap.Parser
{
	public class BsapMessage
	{

        /// <summary>
        /// Every byte in the log text takes three characters, two hex digits and a separator space,
        /// so "10 02 A0 " holds three bytes. All byte offsets below are multiplied by this value,
        /// and sizes are character counts divided by it.
        /// </summary>
        internal const int byteLength = 3;
		/// <summary>
		/// Resolved through messageTypes. It stays null only for an IP packet with no body lines,
		/// which is exactly what IsEmptyMessage tests.
		/// </summary>
		private MessageType type;
		private string timeStamp;
		private string serialNumber;
		private string rtuName;
		private string address;
		private int size;
		private int packetSequenceNumber;
		private int acknowledgmentNumber;
		private bool isEbsap;
		private bool isLocal;
		private bool isRequest;
		private bool hasGarbage;
		/// <summary>
		/// Log text removed ahead of the bytes. Each header parser appends what it consumes, so the
		/// full header can be shown apart from the byte data.
		/// </summary>
		private string headerSegment;
		private string frontGarbageSegment;
		private string startSegment;
		private string endSegment;
		private string backGarbageSegment;
		/// <summary>
		/// Hex text left once all header and framing parsing is done. ParseContent reads it by byte
		/// index and then sets it to null, which is how IsContentParsed knows the work is finished.
		/// </summary>
		private string contentSegment;
		private int index;
		/// <summary>
		/// Shared by all sub-packets of one IP packet; SeparateMessagesIP sets it after
		/// construction from the static counter.
		/// </summary>
		private int packetIndex;
		private bool isIPLogFile;
		/// <summary>
		/// For an RDB response, the earlier message in the list whose serial number or packet
		/// sequence number matched. ParseRDB_DataElements reads the request's field select bytes
		/// from it.
		/// </summary>
		private BsapMessage requestMessage;
		/// <summary>
		/// Keyed by display name, so writing a key a second time replaces the earlier field rather
		/// than adding one.
		/// </summary>
		private Dictionary<string, MessageField> detailFields;
		private Dictionary<string, MessageField> contentFields;
		
		/// <summary>
		/// Loaded by the first constructor call and then shared by every instance. Keys seen in
		/// this class are a trimmed code byte, "A0 | " plus a function code, a numeric IP type, and
		/// the fallbacks "?" and "*".
		/// </summary>
		private static SortedList<string, MessageType> messageTypes;
		private static int lastPacketIndex;
		private static int lastSequenceNumber;
		private static string lastAddress;


        #region Header Serial Parser Methods

		/// <summary>
		/// Prepares a serial message's text for byte parsing. It keeps the first line as
		/// headerSegment, joins all lines, collapses "10 10" pairs and decides request or response
		/// from the header kind. It then strips every header of that kind, recording the timestamp,
		/// and upper-cases the rest for the hex helpers.
		/// </summary>
		private void ParseMessageHeaderSerial(ref string rawMessage)
		{
			
			// Separate the message header of the message
			// segment from the message itself
			this.headerSegment = rawMessage.Substring(0, rawMessage.IndexOf("\n") + 1);
			
			// Remove all line feeds and clean up the message
			// segment to make parsing easier
			rawMessage = rawMessage.Replace("\n", "");
			// Each "10 10" pair becomes a single "10", so the message is one byte shorter per
			// pair. Size and every later offset count this collapsed form.
			rawMessage = rawMessage.Replace("10 10", "10");

			// Determine if this message is a request
			// and prepare to follow the pattern that matches
			// the task at hand
			Regex pattern;
			// A message counts as a request when its text holds "Write". Only headers of the
			// matching kind, Write or Read, are stripped by the loop below.
			if (rawMessage.IndexOf("Write") != -1)
			{
				this.isRequest = true;
				pattern = new Regex("(?<TimeStamp>[A-Za-z]{3} [A-Za-z]{3} \\d\\d \\d\\d:\\d\\d:\\d\\d \\d\\d\\d\\d): \\d+ chars Write");
			}
			else
			{
				this.isRequest = false;
				pattern = new Regex("(?<TimeStamp>[A-Za-z]{3} [A-Za-z]{3} \\d\\d \\d\\d:\\d\\d:\\d\\d \\d\\d\\d\\d): \\d+ chars Read");
			}

			// Extract the timestamp from the message
			// and remove the whole header from the segment
			Match matched = pattern.Match(rawMessage);
			// Every header of the chosen kind is removed, not just the first, because one message
			// can span several header lines. Matching restarts from the beginning each time, so
			// the timestamp kept belongs to the last header in the text.
			while (matched.Success)
			{
				this.timeStamp = matched.Groups["TimeStamp"].Value;
				rawMessage = rawMessage.Remove(matched.Index, matched.Length);
				matched = pattern.Match(rawMessage);
			}

			// Change the message to upper case
			rawMessage = rawMessage.ToUpper();
			
		}
		
		/// <summary>
		/// Used when the text holds a "10 01" marker. It cuts text before the first "10 01" into
		/// frontGarbageSegment and text after the last "10 03 " into backGarbageSegment. It then
		/// takes the two-byte start marker and the one-byte Group Number, leaving the text at the
		/// local address for ParseCommonHeaderSerial.
		/// </summary>
		private void ParseEBSAPHeaderSerial(ref string rawMessage)
		{
			
			// Specify that the message is Ebsap
			this.isEbsap = true;

			// Calculate the message size
			this.size = rawMessage.Length / byteLength;

			// Extract the garbage at the start of the message
			this.frontGarbageSegment = rawMessage.Substring(0, rawMessage.IndexOf("10 01"));
			// The constructor calls this method only after finding "10 01", so IndexOf returns a
			// real position here rather than -1.
			rawMessage = rawMessage.Remove(0, rawMessage.IndexOf("10 01"));

			// Extract the garbage at the end of the message
			try
			{
				// Adding 6 skips the whole "10 03 " end marker, two bytes of three characters
				// each, so the back garbage starts right after it.
				this.backGarbageSegment = rawMessage.Substring(rawMessage.LastIndexOf("10 03") + 6);
			}
			catch (ArgumentOutOfRangeException)
			{
				this.backGarbageSegment = "";
			}
			// Keeps everything up to and including the last end marker. ParseCommonHeaderSerial
			// relies on this when it takes the final six characters as endSegment.
			rawMessage = rawMessage.Substring(0, rawMessage.LastIndexOf("10 03") + 6);

			// Indicate that the message has garbage
			if (this.frontGarbageSegment.Length > 0 || this.backGarbageSegment.Length > 0)
			{
				this.hasGarbage = true;
			}

			// Extract the first six QBSAP control
			// characters from the main message
			this.startSegment = rawMessage.Substring(0, 6);
			rawMessage = rawMessage.Remove(0, 6);

			// Extract the Group number
			this.detailFields["Group Number"] = new MessageField(rawMessage.Substring(0, byteLength), "Group Number");
			// The Group Number byte is read only in the EBSAP form. After it, the layout is the
			// same as the BSAP form from the local address onward.
			rawMessage = rawMessage.Remove(0, byteLength);
			
		}
		
		/// <summary>
		/// Trims garbage the same way as the EBSAP form, but around the "10 02" start marker and
		/// with no group number byte. Size here is counted after trimming, from the start marker
		/// through the end marker; for example, 30 characters give a size of 10.
		/// </summary>
		private void ParseBSAPHeaderSerial(ref string rawMessage)
		{
			
			// Extract the garbage at the start of the message
			this.frontGarbageSegment = rawMessage.Substring(0, rawMessage.IndexOf("10 02"));
			// The constructor picks this method only when "10 01" is absent, and
			// SeparateMessagesSerial builds a message only once "10 01" or "10 02" appears, so "10
			// 02" is expected here.
			rawMessage = rawMessage.Remove(0, rawMessage.IndexOf("10 02"));
			
			// Extract the garbage at the end of the message
			try
			{
				this.backGarbageSegment = rawMessage.Substring(rawMessage.LastIndexOf("10 03") + 6);
			}
			catch (ArgumentOutOfRangeException)
			{
				this.backGarbageSegment = "";
			}
			rawMessage = rawMessage.Substring(0, rawMessage.LastIndexOf("10 03") + 6);
			
			// Indicate that the message has garbage
			if (this.frontGarbageSegment.Length > 0 || this.backGarbageSegment.Length > 0)
			{
				this.hasGarbage = true;
			}

			// Calculate the message size
			this.size = rawMessage.Length / byteLength;
			
			// Extract the first six QBSAP control
			// characters from the main message
			this.startSegment = rawMessage.Substring(0, 6);
			rawMessage = rawMessage.Remove(0, 6);
			
		}
		
		/// <summary>
		/// Reads the header fields shared by both serial forms in wire order: local address, serial
		/// number, an optional global block, one code byte and an optional data header. It finally
		/// strips the two-byte end marker from the tail. For requests and protocol messages the
		/// code byte decides the type. For other responses it is the source code, and the type
		/// comes from the destination code in the data header instead.
		/// </summary>
		private void ParseCommonHeaderSerial(ref string rawMessage)
		{
			
			// Extract the local address from the message
			this.detailFields["Local Address"] = new MessageField(rawMessage.Substring(0, byteLength), "Local Address");
			this.address = this.detailFields["Local Address"].Value;
			rawMessage = rawMessage.Remove(0, byteLength);

			// Extract the serial number from the message
			this.detailFields["Serial Number"] = new MessageField(rawMessage.Substring(0, byteLength), "Serial Number");
			this.serialNumber = this.detailFields["Serial Number"].Value;
			rawMessage = rawMessage.Remove(0, byteLength);

			// Unless the local address is 00 00, this is a global message so send the appropriate
			// global header segments through the parser and know that the message is global
			if (int.Parse(this.detailFields["Local Address"].RawValue, NumberStyles.HexNumber) >= 128)
			{
				ParseGlobalHeaderSerial(ref rawMessage);
			}
			else
			{
				this.isLocal = true;
			}

			// Determine the message type
			string key = rawMessage.Substring(0, byteLength).TrimEnd();
			rawMessage = rawMessage.Remove(0, byteLength);
			try
			{
				this.type = messageTypes[key];
			}
			catch (KeyNotFoundException)
			{
				this.type = messageTypes["?"];
			}

			// Determine the appropriate destination or source code
			if (this.IsRequest || this.type.IsProtocol)
			{
				// The trimmed key gets its space back, so the field holds the same three-character
				// form as every other byte field.
				this.detailFields["Destination Code"] = new MessageField(key + " ", "Destination Code");
				
				// Protocols never have data segments
				if (!this.type.IsProtocol)
				{
					// Only non-protocol requests carry the application data header.
					// ParseDataHeaderSerial checks IsRequest to label that header's code byte as
					// the source code.
					ParseDataHeaderSerial(ref rawMessage);
				}
			}
			else
			{
				this.detailFields["Source Code"] = new MessageField(key + " ", "Source Code");
				
				// Get the Destination Code from the data
				ParseDataHeaderSerial(ref rawMessage);
				// The destination code set by ParseDataHeaderSerial replaces the first lookup, so
				// a response is typed by the request's destination rather than by its own source
				// code.
				key = this.detailFields["Destination Code"].RawValue.TrimEnd();
				try
				{
				this.type = messageTypes[key];
				}
				catch (KeyNotFoundException)
				{
				this.type = messageTypes["?"];
				}
			}

			// Find the end of the message segment and remove it
			this.endSegment = rawMessage.Substring(rawMessage.Length - 6);
			rawMessage = rawMessage.Remove(rawMessage.Length - 6, 6);
 
		}
		
		/// <summary>
		/// Reads a two-byte destination address, a two-byte source address and a one-byte control
		/// byte, fifteen characters in all. These follow the serial number when the local address
		/// has its high bit set.
		/// </summary>
		private void ParseGlobalHeaderSerial(ref string rawMessage)
		{
			this.detailFields["Destination Address"] = new MessageField(rawMessage.Substring(0, 6), "Destination Address");
			rawMessage = rawMessage.Remove(0, 6);
			this.detailFields["Source Address"] = new MessageField(rawMessage.Substring(0, 6), "Source Address");
			rawMessage = rawMessage.Remove(0, 6);
			this.detailFields["Control Byte"] = new MessageField(rawMessage.Substring(0, byteLength), "Control Byte");
			rawMessage = rawMessage.Remove(0, byteLength);
		}
		
		/// <summary>
		/// Reads the two-byte application sequence number, one code byte and the node status byte.
		/// The code byte is the source code in a request and the destination code in a response,
		/// the mirror of how ParseCommonHeaderSerial labels the earlier code byte.
		/// ParseCommonHeaderSerial uses the destination code read here to type a response.
		/// </summary>
		private void ParseDataHeaderSerial(ref string rawMessage)
		{
			this.detailFields["App. Sequence Number"] = new MessageField(rawMessage.Substring(0, 6), "App. Sequence Number");
			rawMessage = rawMessage.Remove(0, 6);
			if (this.IsRequest)
			{
				this.detailFields["Source Code"] = new MessageField(rawMessage.Substring(0, byteLength), "Source Code");
			}
			else
			{
				this.detailFields["Destination Code"] = new MessageField(rawMessage.Substring(0, byteLength), "Destination Code");
			}
			rawMessage = rawMessage.Remove(0, byteLength);
			// GetNSBHelp builds a help text that lists the status byte's eight flags and marks the
			// ones that are set.
			this.detailFields["Node Status Byte"] = new MessageField(rawMessage.Substring(0, byteLength), "Node Status Byte", null, GetNSBHelp(rawMessage.Substring(0, byteLength)));
			rawMessage = rawMessage.Remove(0, byteLength);
		}

        #endregion

        #region Header IP Parser Methods

		/// <summary>
		/// Reads the IP packet header lines. Line one gives the timestamp, direction and IP
		/// address; line two gives the sequence and acknowledgment numbers and flags; an optional
		/// third gives size and type. If the text ends after line two, type stays null, and the
		/// constructor treats the message as an empty packet. Every consumed line is moved into
		/// headerSegment.
		/// </summary>
		private void ParseMessageHeaderIP(ref string rawMessage)
		{
			
			// Find the time stamp of this packet
			Regex pattern = new Regex("([A-Za-z]{3} [A-Za-z]{3} \\d\\d \\d\\d:\\d\\d:\\d\\d \\d\\d\\d\\d)");
            Match matched = pattern.Match(rawMessage);
			// When no timestamp is found, a failed Match has an empty Value, so timeStamp becomes
			// an empty string rather than null.
			this.timeStamp = matched.Value;
			
			// Determine if this packet is a request
			if (rawMessage.IndexOf("sent to") > 0)
			{
				this.isRequest = true;
			}
			else
			{
				this.isRequest = false;
			}

			// Find the address of this packet
			pattern = new Regex("IP: (?<Address>\\d+.\\d+.\\d+.\\d+)");
            matched = pattern.Match(rawMessage);
			// The address has no raw bytes, so it is passed with a null raw argument and a display
			// value. That value also becomes the message's Address.
			this.detailFields["Destination Address"] = new MessageField(null, "Destination Address", matched.Groups["Address"].Value);
			this.address = this.detailFields["Destination Address"].Value;
			
			// Extract the IP header segment
			int length = rawMessage.IndexOf("\n") + 1;
			this.headerSegment = rawMessage.Substring(0, length);
			rawMessage = rawMessage.Remove(0, length);

			// Extract the packet sequence and acknowledgment numbers
			// and the flags sent with this packet
			pattern = new Regex("Seq: (?<SeqNum>\\d+), ACK: (?<AckNum>\\d+), Flags:(?<Flags>[^\\n]+)");
			matched = pattern.Match(rawMessage);
			// Convert.ToInt32 throws on an empty group, so a packet whose second line lacks "Seq:"
			// fails construction. The sequence and acknowledgment numbers stored here are what
			// later responses are matched on.
			this.packetSequenceNumber = Convert.ToInt32(matched.Groups["SeqNum"].Value);
			this.detailFields["Packet Sequence Number"] = new MessageField(null, "Packet Sequence Number", this.packetSequenceNumber.ToString());
			this.acknowledgmentNumber = Convert.ToInt32(matched.Groups["AckNum"].Value);
			this.detailFields["Acknowledgment Number"] = new MessageField(null, "Acknowledgment Number", this.acknowledgmentNumber.ToString());
			this.detailFields["Flags"] = new MessageField(null, "Flags", matched.Groups["Flags"].Value);

			// Extract the rest of the IP header segment,
			// if there is any remaining
			length = rawMessage.IndexOf("\n") + 1;
			this.headerSegment += rawMessage.Substring(0, length);
			rawMessage = rawMessage.Remove(0, length);
			// If nothing follows the second line, the packet had no sub-packet body. Type is still
			// null at this point, so the constructor sees IsEmptyMessage and stops.
			if (rawMessage == "")
			{
				return;
			}

			// Extract the size and message type of this packet,
			// if are available
			pattern = new Regex("Size: (?<Size>\\d+), Type: (?<Type>\\d+)");
            matched = pattern.Match(rawMessage);
			this.size = Convert.ToInt32(matched.Groups["Size"].Value);
			try
			{
				// The IP type is a decimal number used directly as a key into messageTypes. An
				// unknown key, or an empty group from a failed match, falls back to "?".
				this.type = messageTypes[matched.Groups["Type"].Value];
			}
			catch (Exception)
			{
				this.type = messageTypes["?"];
			}
			
			// Extract the rest of the IP header segment,
			// if there is any remaining
			length = rawMessage.IndexOf("\n") + 1;
			this.headerSegment += rawMessage.Substring(0, length);
			rawMessage = rawMessage.Remove(0, length);
			
		}
		
		/// <summary>
		/// Used for STATUS packets. It records the Mode text, moves that line into headerSegment
		/// and upper-cases the remaining hex, because HexToBinary accepts only upper-case digits.
		/// </summary>
		private void ParseStatusHeaderIP(ref string rawMessage)
		{
			
			// Derive the mode of the remote RTU
			Regex pattern = new Regex("Mode = (?<Mode>[^\\n]+)");
            Match matched = pattern.Match(rawMessage);
			this.detailFields["Mode"] = new MessageField("", "Mode", matched.Groups["Mode"].Value);
			
			// Extract the IP header segment,
			// if there is any remaining
			int length = rawMessage.IndexOf("\n") + 1;
			this.headerSegment += rawMessage.Substring(0, length);
			rawMessage = rawMessage.Remove(0, length);

			// Change the message to upper case
			rawMessage = rawMessage.ToUpper();

		}
		
		/// <summary>
		/// Used for BSAP packets from IP logs. A request takes its type from the "Dest Mex" code; a
		/// response copies the type of the latest earlier message whose packet sequence number
		/// equals this acknowledgment number, then climbs ParentType to the top. Either way it then
		/// sets the local flag, moves the GLAD line and a fixed run of header bytes into
		/// headerSegment, and upper-cases the rest.
		/// </summary>
		private void ParseBSAPHeaderIP(ref string rawMessage, List<BsapMessage> messageList)
		{
			
			if (this.isRequest)
			{
				Regex pattern = new Regex("Dest Mex: (?<Code>\\w\\w)");
	            Match matched = pattern.Match(rawMessage);
				try
				{
					// Upper-casing the code first means "a0" and "A0" look up the same key. An
					// unknown or empty code falls back to "?".
					this.type = messageTypes[matched.Groups["Code"].Value.ToUpper()];
				}
				catch (Exception)
				{
					this.type = messageTypes["?"];
				}
            }
			else
			{
				this.type = null;
				// Searching from the end finds the most recent match, so if a sequence number
				// repeats in the log, the nearest earlier message wins.
				for (int i = messageList.Count - 1; i >= 0; i--)
				{
					if (messageList[i].packetSequenceNumber == this.acknowledgmentNumber)
					{
						this.type = messageList[i].type;
						break;
					}
				}
				if (this.type == null)
				{
					// With no matching request the "*" type is used and the method returns early.
					// The GLAD line and header bytes then stay in the raw text, and isLocal keeps
					// its false default.
					this.type = messageTypes["*"];
					return;
				}
				// The copied type may be a refined subtype that GetRDBType set on the request.
				// Climbing to the root gives the base type; if that root is RDB, the constructor's
				// GetRDBType call refines it again for this response.
				while (this.type.ParentType != null)
				{
					this.type = this.type.ParentType;
				}
			}
			
			Regex gladPattern = new Regex("GLAD: (?<Local>\\w\\w\\w\\w)");
            Match gladMatch = gladPattern.Match(rawMessage);
			// Four zero digits in the GLAD address mark a local message. Any other value, or no
			// GLAD text at all, leaves isLocal false.
			this.isLocal = (gladMatch.Groups["Local"].Value == "0000");

			// Extract the GLAD header segment if
			// there is any to be extracted
			int length = rawMessage.IndexOf("\n") + 1;
			this.headerSegment += rawMessage.Substring(0, length);
			rawMessage = rawMessage.Remove(0, length).ToUpper();

			// Extract the main header segments if any remain
			length = (this.isRequest)? 7 : 5;
			this.headerSegment += rawMessage.Substring(0, length * byteLength);
			rawMessage = rawMessage.Remove(0, length * byteLength);
			
		}
		
		/// <summary>
		/// Refines an RDB message's type. A request looks up "A0 | " plus its function code, byte 0
		/// of the remaining text (e.g. "0D " gives "A0 | 0D"), falling back to plain "A0". A
		/// response searches backwards for its request, copies that request's type and keeps it as
		/// requestMessage. IP logs match the acknowledgment number to a packet sequence number;
		/// serial logs match equal serial numbers. With no match the type is "*".
		/// </summary>
		private void GetRDBType(ref string rawMessage, List<BsapMessage> messageList)
		{
			if (this.isRequest)
			{
				// The function code field is stored now, at construction, not by ParseContent.
				// That is why the request content parsers start reading at byte 1.
				MessageField field = this.ContentFields["Function Code"] = new MessageField(GetSubSequence(rawMessage, 0, 1), "Function Code", null, GetFUNHelp(GetSubSequence(rawMessage, 0, 1)));
				try
				{
					this.type = messageTypes["A0 | " + field.RawValue.TrimEnd()];
                }
				catch (KeyNotFoundException)
				{
					this.type = messageTypes["A0"];
				}
            }
			else
			{
				this.type = null;
				if (this.isIPLogFile)
				{
					for (int i = messageList.Count - 1; i >= 0; i--)
					{
						if (messageList[i].packetSequenceNumber == this.acknowledgmentNumber)
						{
							this.type = messageList[i].type;
							this.requestMessage = messageList[i];
							break;
						}
					}
				}
				else
				{
					// Serial messages carry no acknowledgment numbers, so a response is paired
					// with the most recent earlier message that has the same serial number.
					for (int i = messageList.Count - 1; i >= 0; i--)
					{
						if (messageList[i].serialNumber == this.serialNumber)
						{
							this.type = messageList[i].type;
							this.requestMessage = messageList[i];
							break;
						}
					}
				}
				if (this.type == null)
				{
					this.type = messageTypes["*"];
				}
			}
		}
        #endregion

        #region Accessor Methods

		public MessageType Type
		{
			get
			{
				return this.type;
			}
		}

        public string TimeStamp
		{
			get
			{
				return this.timeStamp;
			}
		}

        /// <summary>
        /// Set only for serial logs; IP messages keep it empty and use PacketSequenceNumber
        /// instead.
        /// </summary>
        public string SerialNumber
		{
			get
			{
				return this.serialNumber;
			}
		}

        public string RtuName
		{
			get
			{
				return this.rtuName;
			}
		}

        /// <summary>
        /// The local address byte for serial logs, the IP address for IP logs.
        /// </summary>
        public string Address
		{
			get
			{
				return this.address;
			}
		}

        /// <summary>
        /// For serial logs, counted from the cleaned hex text as characters divided by three. For
        /// IP logs, it is the Size value written in the log. It stays zero for an empty IP packet.
        /// </summary>
        public int Size
		{
			get
			{
				return this.size;
			}
		}

        public int PacketSequenceNumber
		{
			get
			{
				return this.packetSequenceNumber;
			}
		}

        public int AcknowledgmentNumber
		{
			get
			{
				return this.acknowledgmentNumber;
			}
		}

        public bool IsEbsap
		{
			get
			{
				return this.isEbsap;
			}
		}

        /// <summary>
        /// Serial logs set this when the local address is below 0x80; IP logs set it when the GLAD
        /// address is "0000".
        /// </summary>
        public bool IsLocal
		{
			get
			{
				return this.isLocal;
			}
		}

        public bool IsRequest
		{
			get
			{
				return this.isRequest;
			}
		}

        public bool HasGarbage
		{
			get
			{
                return this.hasGarbage;
			}
		}

        public string HeaderSegment
		{
			get
			{
				return this.headerSegment;
			}
		}

        public string FrontGarbageSegment
		{
			get
			{
				return this.frontGarbageSegment;
			}
		}

        public string StartSegment
		{
			get
			{
				return this.startSegment;
			}
		}

        public string EndSegment
		{
			get
			{
				return this.endSegment;
			}
		}

        public string BackGarbageSegment
		{
			get
			{
				return this.backGarbageSegment;
			}
		}

        public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
                this.index = value;
			}
		}

        /// <summary>
        /// The same value for all sub-packets of one IP packet; it stays zero for serial logs.
        /// </summary>
        public int PacketIndex
		{
			get
			{
				return this.packetIndex;
			}
		}

        public bool IsIPLogFile
		{
			get
			{
				return this.isIPLogFile;
			}
		}

        /// <summary>
        /// True only after ParseContent has finished without error and set contentSegment to null.
        /// A newly built message starts with a non-null segment, even an empty IP packet.
        /// </summary>
        public bool IsContentParsed
		{
			get
			{
				return this.contentSegment == null;
			}
		}
		
		/// <summary>
		/// Only the early return in ParseMessageHeaderIP leaves the type null; every other path
		/// sets at least a fallback type.
		/// </summary>
		public bool IsEmptyMessage
		{
			get
			{
				return this.type == null;
			}
		}

		public Dictionary<string, MessageField> DetailFields
		{
			get
			{
				return this.detailFields;
			}
		}

        public Dictionary<string, MessageField> ContentFields
		{
			get
			{
				return this.contentFields;
			}
		}

        #endregion
                
        /// <summary>
        /// The constructor that performs all of the parsing.
        /// </summary>
        /// <param name="rawMessage">The raw message input that includes all contents of the message.</param>
		public BsapMessage(string rawMessage, bool isIPLogFile, List<BsapMessage> messageList)
		{
			// Every field gets a defined starting value first. A message that returns early, such
			// as an empty IP packet, therefore still has empty strings rather than nulls in its
			// display accessors.
			this.type = null;
			this.size = this.packetSequenceNumber = this.acknowledgmentNumber = this.index = this.packetIndex = 0;
			this.isEbsap = this.isLocal = this.isRequest = this.hasGarbage = false;
			this.serialNumber = this.timeStamp = "";
			this.rtuName = "?";
			this.address = this.headerSegment = this.frontGarbageSegment = this.startSegment = this.endSegment = this.backGarbageSegment = this.contentSegment = "";
			this.isIPLogFile = isIPLogFile;
			this.requestMessage = null;
			this.detailFields = new Dictionary<string, MessageField>();
			this.contentFields = new Dictionary<string, MessageField>();
			
			// Preemptive load of accepted message types
			if (messageTypes == null)
			{
                // The first message built loads the type table; every later message reuses it,
                // including messages from other files.
                messageTypes = MessageType.LoadMessageTypes();
            }

			// If the message is from an IP log file, parse the information from the header
			if (isIPLogFile)
			{
				this.ParseMessageHeaderIP(ref rawMessage);
				// An IP packet with no body has no type, so no further header or content work can
				// be done; contentSegment stays an empty string.
				if (this.IsEmptyMessage)
				{
					return;
				}
				// Only STATUS and BSAP packets have further header lines. Other IP types keep
				// everything after the size/type line as content.
				if (this.Type.Abbreviation == "STATUS")
				{
					this.ParseStatusHeaderIP(ref rawMessage);
				}
				else if (this.Type.Abbreviation == "BSAP")
				{
					this.ParseBSAPHeaderIP(ref rawMessage, messageList);
				}
			}
			// Otherwise, parse the serial log file header
			else
			{
				this.ParseMessageHeaderSerial(ref rawMessage);
				// If "10 01" appears anywhere in the cleaned text, the EBSAP layout with its group
				// number byte is used; otherwise the "10 02" BSAP layout is assumed.
				if (rawMessage.IndexOf("10 01") != -1)
				{
					this.ParseEBSAPHeaderSerial(ref rawMessage);
				}
				else
				{
					this.ParseBSAPHeaderSerial(ref rawMessage);
				}
				this.ParseCommonHeaderSerial(ref rawMessage);
			}

			// Clarify the type of the message if the type is RDB
			if (type.Abbreviation == "RDB")
			{
				// RDB messages are refined only after header parsing, because the function code is
				// the first content byte and a response needs the earlier messages to find its
				// request.
				this.GetRDBType(ref rawMessage, messageList);
			}

			// Return the rest of the string raw message segment
			this.contentSegment = rawMessage;
			
		}

        #region Content Parser Methods

		/// <summary>
		/// Returns eight display columns in fixed order: timestamp, size, sequence or serial
		/// number, acknowledgment number or EBSAP flag, type, local flag, address and RTU name. The
		/// third and fourth columns change meaning with the log kind. An empty packet shows blank
		/// size and local columns and "(EMPTY PACKET)" as its type.
		/// </summary>
		public string[] GetDetailStrings()
		{
			return new string[] {this.TimeStamp, (this.IsEmptyMessage) ? "" : this.Size.ToString(), (this.IsIPLogFile)? this.PacketSequenceNumber.ToString() : this.SerialNumber, (this.IsIPLogFile)? this.AcknowledgmentNumber.ToString() : this.IsEbsap.ToString(), (this.IsEmptyMessage)? "(EMPTY PACKET)" : this.Type.ToString(), (this.IsEmptyMessage)? "" : this.IsLocal.ToString(), this.Address, this.RtuName};
		}

        /// <summary>
        /// Returns everything from the given byte onward; byte 2 of "10 02 A0 05 " gives "A0 05 ".
        /// The byte just past the end gives an empty string, because Substring allows a start equal
        /// to the length; any further out throws, rethrown against byteIndex.
        /// </summary>
        public static string GetSubSequence(string byteSequence, int byteIndex)
		{
			try
			{
				return(byteSequence.Substring(byteIndex * byteLength));
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new ArgumentOutOfRangeException("byteIndex", "The specified byte does not exist in the byte sequence.");
			}
		}

        /// <summary>
        /// Returns byteCount whole bytes starting at byteIndex, e.g. ("10 02 A0 05 ", 1, 2) gives
        /// "02 A0 ". Substring names "startIndex" when the start is negative or past the end, and
        /// "length" when the span overruns. That name decides which of this method's parameters the
        /// rethrown exception blames.
        /// </summary>
        public static string GetSubSequence(string byteSequence, int byteIndex, int byteCount)
		{
			try
			{
				return(byteSequence.Substring(byteIndex * byteLength, byteCount * byteLength));
			}
			catch (ArgumentOutOfRangeException ex)
			{
				if (ex.ParamName == "startIndex")
				{
					throw new ArgumentOutOfRangeException("byteIndex", "The specified byte does not exist in the byte sequence.");
				}
				else
				{
					throw new ArgumentOutOfRangeException("byteCount", "The number of bytes requested do not exist in the byte sequence.");
				}
			}
		}
		
		/// <summary>
		/// Returns a null-terminated string that starts at byteIndex, with the terminator included,
		/// and sets nextByteIndex to the byte after it. Since spaces sit at every third character,
		/// a match of "00 " can only begin on a byte boundary. For example, "41 42 00 43 " read
		/// from byte 0 finds "00 " at 6, returns "41 42 00 " and sets nextByteIndex to 9 / 3 = 3.
		/// </summary>
		public static string GetStringSequence(string byteSequence, int byteIndex, out int nextByteIndex)
		{
			
			int startIndex = byteIndex * byteLength;
			if (startIndex > byteSequence.Length - 1)
			{
				throw new ArgumentOutOfRangeException("byteIndex", "The specified byte does not exist in the byte sequence.");
			}

			int endIndex = byteSequence.IndexOf("00 ", startIndex);
			if (endIndex < 0)
			{
				throw new ArgumentException("The specified byte sequence does not contain a null-terminated string.", "byteSequence");
			}

			nextByteIndex = (endIndex + byteLength) / byteLength;
			// Becomes -1 when the terminator is the last byte. For "41 00 ", the next index is 6 /
			// 3 = 2, and 2 × 3 = 6 is past the last index, 5.
			if (nextByteIndex * byteLength > byteSequence.Length - 1)
			{
				nextByteIndex = -1;
			}
			
			return(byteSequence.Substring(startIndex, endIndex - startIndex + byteLength));

		}

        /// <summary>
        /// Converts upper-case hex text, with spaces ignored, into bits where index 0 is the least
        /// significant bit of the last byte. Digits are expanded most significant bit first, then
        /// the whole array is reversed. For "A0 " only bits[5] and bits[7] are set, so bits[i] is
        /// bit i of 0xA0. Lower-case digits fall to the default case and throw, which is why parsed
        /// text is upper-cased first.
        /// </summary>
        public static bool[] HexToBinary(string byteSequence)
		{
			
			bool[] binarySequence;
			byteSequence = byteSequence.Replace(" ", "");
			binarySequence = new bool[byteSequence.Length * 4];
			
			// Convert the sequence into its boolean representation
			// Each hex character gets converted to four bits
			string binaryCharacterSequence;
			for (int i = 0; i < byteSequence.Length; i++)
			{
				switch (byteSequence[i])
				{
					case '0' :
						binaryCharacterSequence = "0000";
						break;
					case '1' :
						binaryCharacterSequence = "0001";
						break;
					case '2' :
						binaryCharacterSequence = "0010";
						break;
					case '3' :
						binaryCharacterSequence = "0011";
						break;
					case '4' :
						binaryCharacterSequence = "0100";
						break;
					case '5' :
						binaryCharacterSequence = "0101";
						break;
					case '6' :
						binaryCharacterSequence = "0110";
						break;
					case '7' :
						binaryCharacterSequence = "0111";
						break;
					case '8' :
						binaryCharacterSequence = "1000";
						break;
					case '9' :
						binaryCharacterSequence = "1001";
						break;
					case 'A' :
						binaryCharacterSequence = "1010";
						break;
					case 'B' :
						binaryCharacterSequence = "1011";
						break;
					case 'C' :
						binaryCharacterSequence = "1100";
						break;
					case 'D' :
						binaryCharacterSequence = "1101";
						break;
					case 'E' :
						binaryCharacterSequence = "1110";
						break;
					case 'F' :
						binaryCharacterSequence = "1111";
						break;
					default :
						throw new ArgumentException("The byte sequence contains invalid characters.", "byteSequence");
				}
				binarySequence[i * 4] = ((binaryCharacterSequence[0] == '1')? true : false);
				binarySequence[i * 4 + 1] = ((binaryCharacterSequence[1] == '1')? true : false);
				binarySequence[i * 4 + 2] = ((binaryCharacterSequence[2] == '1')? true : false);
				binarySequence[i * 4 + 3] = ((binaryCharacterSequence[3] == '1')? true : false);
			}

			// Flip all of the bits around
			bool[] flippedBinarySequence = new bool[binarySequence.Length];
			// Reversing turns the most-significant-first expansion into least-significant-first
			// order. For several bytes it also puts the last byte at index 0, which is why
			// HexToFloat reverses byte order before calling this.
			for (int i = 0; i < flippedBinarySequence.Length; i++)
			{
				flippedBinarySequence[i] = binarySequence[binarySequence.Length - 1 - i];
			}
			
			return(flippedBinarySequence);
			
		}

        /// <summary>
        /// Reads seven bytes: day, month, a two-byte year stored low byte first, hour, minute and
        /// second. The year bytes are reversed before parsing, so "34 12 " becomes "1234" and is
        /// read as 0x1234. Any parse or DateTime range error is wrapped in an ArgumentException.
        /// </summary>
        public static DateTime HexToDateTime(string byteSequence)
		{
			try
			{
                int day = int.Parse(GetSubSequence(byteSequence, 0, 1), NumberStyles.HexNumber);
				int month = int.Parse(GetSubSequence(byteSequence, 1, 1), NumberStyles.HexNumber);
				int year = int.Parse(ReverseByteOrder(GetSubSequence(byteSequence, 2, 2)).Replace(" ", ""), NumberStyles.HexNumber);
				int hour = int.Parse(GetSubSequence(byteSequence, 4, 1), NumberStyles.HexNumber);
				int minute = int.Parse(GetSubSequence(byteSequence, 5, 1), NumberStyles.HexNumber);
				int second = int.Parse(GetSubSequence(byteSequence, 6, 1), NumberStyles.HexNumber);
				return(new DateTime(year, month, day, hour, minute, second, 0));
			}
			catch (Exception ex)
			{
				throw new ArgumentException("The byte sequence does not represent a valid date and time.", "byteSequence", ex);
			}
		}

        /// <summary>
        /// Builds a Julian date from five bytes. They are a two-byte day count and a two-byte count
        /// of 4-second units, both low byte first, then a byte counting units of 20 hundredths of a
        /// second. Day counts start at 1, so one is subtracted. For example, days "02 00 ", units
        /// "0F 00 " and hundredths "05 " give 2443144.5 + 1 + 60/86400 + 100/8640000, one day and
        /// 61 seconds past the base.
        /// </summary>
        public static double HexToJulianDate(string byteSequence)
		{
			try
			{
				double julianBaseAdjustment = 2443144.5;
				double days = int.Parse(ReverseByteOrder(GetSubSequence(byteSequence, 0, 2)).Replace(" ", ""), NumberStyles.HexNumber) - 1;
				double quater = int.Parse(ReverseByteOrder(GetSubSequence(byteSequence, 2, 2)).Replace(" ", ""), NumberStyles.HexNumber);
				double hundredths = int.Parse(GetSubSequence(byteSequence, 4, 1).TrimEnd(), NumberStyles.HexNumber);
				return(julianBaseAdjustment + days + ((quater * 4) / (60 * 60 * 24)) + ((hundredths * 20) / (60 * 60 * 24 * 100)));
			}
			catch (Exception ex)
			{
				throw new ArgumentException("The byte sequence does not represent a valid Julian date.", "byteSequence", ex);
			}
		}

        /// <summary>
        /// Decodes each three-character byte as ASCII, drops NUL characters such as the terminator,
        /// and wraps the text in double quotes; "41 42 00 " gives "AB" in quotes. The byte count is
        /// the length divided by three, so a trailing partial byte is ignored.
        /// </summary>
        public static string HexToString(string byteSequence)
		{
			try
			{
				byte[] bytes = new byte[byteSequence.Length / byteLength];
				for (int i = 0; i < bytes.Length; i++)
				{
					bytes[i] = byte.Parse(GetSubSequence(byteSequence, i, 1), NumberStyles.HexNumber);
				}
				return "\"" + Encoding.ASCII.GetString(bytes).Replace("\0", "") + "\"";
			}
			catch (Exception ex)
			{
				throw new ArgumentException("The byte sequence does not represent a valid ASCII string.", "byteSequence", ex);
			}
		}

        /// <summary>
        /// Decodes four bytes, stored low byte first, as an IEEE 754 single by hand. Bits 23–30
        /// hold the exponent biased by 127, bits 0–22 the fraction added to an implicit 1, and bit
        /// 31 the sign. For example, "00 00 80 3F " reverses to 3F800000, whose exponent field is
        /// 127, giving 2^0 × 1.0 = 1. The all-zero pattern returns 0 first, since the implicit 1
        /// would otherwise give 2^-127.
        /// </summary>
        public static float HexToFloat(string byteSequence)
		{
			try
			{
				
				if (byteSequence == "00 00 00 00 ")
				{
					return 0;
                }
				
				bool[] binarySequence = HexToBinary(ReverseByteOrder(byteSequence));
				if (binarySequence.Length != 32)
				{
					throw new ArgumentException("The byte sequence does not contain the correct number of bytes.", "byteSequence");
				}

				// Get the exponent value
				int exponentValue = 0;
				// Sums bits 23–30 as an unsigned number, bit 23 worth 1 up to bit 30 worth 128,
				// before the bias is removed.
				for (int i = 23; i < 31; i++)
				{
					if (binarySequence[i])
					{
						exponentValue += Convert.ToInt32(Math.Pow(2, i - 23));
					}
				}
				exponentValue -= 127;

				// Get the mantissa value
				double mantissaValue = 1;
				// Bit 22 adds 1/2, bit 21 adds 1/4, and so on down to bit 0. For 0x40400000 the
				// exponent is 128 − 127 = 1, bit 22 gives a mantissa of 1.5, and the value is 3.
				int j = 22;
				int n = 1;
				while (j >= 0)
				{
					if (binarySequence[j])
					{
						mantissaValue += 1 / Math.Pow(2, n);
					}
					j--; n++;
				}

				float value = Convert.ToSingle(Math.Pow(2, exponentValue) * mantissaValue);
				// Find the sign of the value
				if (binarySequence[31])
				{
					value *= -1;
				}

				return(value);

            }
			catch (Exception ex)
			{
				throw new ArgumentException("The byte sequence does not represent a valid 32-bit floating point number.", "byteSequence", ex);
			}
		}

        /// <summary>
        /// Reverses the order of three-character bytes by walking from the end, so "01 02 03 "
        /// becomes "03 02 01 ". Input should consist of whole bytes, because the loop stops once
        /// fewer than three characters remain at the front.
        /// </summary>
        public static string ReverseByteOrder(string byteSequence)
		{
			// Assume a three-byte ('00 ') structure
			try
			{
				string ret = "";
				for (int i = byteSequence.Length; i >= byteLength; i -= byteLength)
				{
					ret += byteSequence.Substring(i - byteLength, byteLength);
				}
				return(ret);
			}
			catch (Exception ex)
			{
				throw new ArgumentException("The byte sequence was not in the correct format.", "byteSequence", ex);
			}
		}

        #endregion

        /// <summary>
        /// Gives the list label: the type text, then in brackets the packet sequence number for IP
        /// logs or the serial number for serial logs. It requires a non-null type, which an empty
        /// IP packet does not have.
        /// </summary>
        public override string ToString()
		{
			return(this.type.ToString() + "  [" + ((this.isIPLogFile) ? this.packetSequenceNumber.ToString() : this.serialNumber) + "]");
		}

        #region Help Information Methods

        private string GetBitNote()
		{
			return("\nBits set in this field are marked with a '>'.");
		}
		
		/// <summary>
		/// Lists the node status byte's eight flags, putting "&gt; " before each set bit and four
		/// spaces before each clear one. HexToBinary puts bit 0 at index 0, so "05 " marks flags 0
		/// and 2.
		/// </summary>
		private string GetNSBHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = ((bits[0]) ? "> " : "    ") + "0 - Unreported alarms exist\n";
			result += ((bits[1]) ? "> " : "    ") + "1 - Discrete Input (DI) change exists (unused)\n";
			result += ((bits[2]) ? "> " : "    ") + "2 - Slave has more data to send (Up transmits pending)\n";
			result += ((bits[3]) ? "> " : "    ") + "3 - Power failure recovery in effect (unused)\n";
			result += ((bits[4]) ? "> " : "    ") + "4 - Download reception in progress\n";
			result += ((bits[5]) ? "> " : "    ") + "5 - Message from a VSAT slave port\n";
			result += ((bits[6]) ? "> " : "    ") + "6 - Destination message exchange not found (unused)\n";
			result += ((bits[7]) ? "> " : "    ") + "7 - Communications failure (unused)\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Describes the low four bits of the field select selector. ParseRDB_FSS reads one field
		/// select byte for each of bits 0–2 that is set.
		/// </summary>
		private string GetFSSHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = ((bits[0]) ? "> " : "    ") + "0 - Field select byte 1 is used\n";
			result += ((bits[1]) ? "> " : "    ") + "1 - Field select byte 2 is used\n";
			result += ((bits[2]) ? "> " : "    ") + "2 - Field select byte 3 is used\n";
			result += ((bits[3]) ? "> " : "    ") + "3 - Field select byte 4 is used\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Describes up to three field select bytes and skips any passed as an empty string, which
		/// is how ParseRDB_FSS marks a byte the selector left out. The bit meanings match the order
		/// in which ParseRDB_DataElements reads element fields, highest bit first.
		/// </summary>
		private string GetFSHelp(string byteSequence1, string byteSequence2, string byteSequence3)
		{
			string result = "";
			bool[] bits;
			if (byteSequence1 != "")
			{
				bits = HexToBinary(byteSequence1);
				result += "Byte one:\n\n";
                result += ((bits[0]) ? "> " : "    ") + "0 - Logical ON/OFF text\n";
				result += ((bits[1]) ? "> " : "    ") + "1 - Descriptor text\n";
				result += ((bits[2]) ? "> " : "    ") + "2 - Alarm status\n";
				result += ((bits[3]) ? "> " : "    ") + "3 - Name text\n";
				result += ((bits[4]) ? "> " : "    ") + "4 - MSD address\n";
				result += ((bits[5]) ? "> " : "    ") + "5 - Units/Logical text\n";
				result += ((bits[6]) ? "> " : "    ") + "6 - Value\n";
				result += ((bits[7]) ? "> " : "    ") + "7 - Type and Inhibits byte\n";
			}
			if (byteSequence2 != "")
			{
				bits = HexToBinary(byteSequence2);
				result += "\nByte two:\n\n";
				result += ((bits[0]) ? "> " : "    ") + "0 - MSD version number\n";
				result += ((bits[1]) ? "> " : "    ") + "1 - High alarm deadband MSD address\n";
				result += ((bits[2]) ? "> " : "    ") + "2 - Low alarm deadband MSD address\n";
				result += ((bits[3]) ? "> " : "    ") + "3 - Attribute\n";
				result += ((bits[4]) ? "> " : "    ") + "4 - Extension\n";
				result += ((bits[5]) ? "> " : "    ") + "5 - Base name\n";
				result += ((bits[6]) ? "> " : "    ") + "6 - Alarm priority\n";
				result += ((bits[7]) ? "> " : "    ") + "7 - Protection byte\n";
			}
			if (byteSequence3 != "")
			{
				bits = HexToBinary(byteSequence3);
				result += "\nByte three:\n\n";
                result += ((bits[0]) ? "> " : "    ") + "0 - Not used\n";
				result += ((bits[1]) ? "> " : "    ") + "1 - Signal value\n";
				result += ((bits[2]) ? "> " : "    ") + "2 - Reserved (old Lock bit)\n";
				result += ((bits[3]) ? "> " : "    ") + "3 - Reserved for Report by exception\n";
				result += ((bits[4]) ? "> " : "    ") + "4 - Extreme high alarm limit MSD address\n";
				result += ((bits[5]) ? "> " : "    ") + "5 - Extreme low alarm limit MSD address\n";
				result += ((bits[6]) ? "> " : "    ") + "6 - High alarm limit MSD address\n";
				result += ((bits[7]) ? "> " : "    ") + "7 - Low alarm limit MSD address\n";
			}
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Bits 0–1 give the signal kind that ParseRDB_DataElements also tests: 00 logical, 10
		/// analog, 11 string. For the combination 01 none of the three lines is marked.
		/// </summary>
		private string GetTypeAndInhibitsHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Bits 0-1\n";
			result += ((!bits[1] && !bits[0]) ? "> " : "    ") + "00 - logical\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - analog\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - string\n";
			result += "Bit 2\n";
			result += ((!bits[2]) ? "> " : "    ") + "0 - not alarm signal\n";
			result += ((bits[2]) ? "> " : "    ") + "1 - alarm signal\n";
			result += "Bit 3\n";
			result += ((!bits[3]) ? "> " : "    ") + "0 - dynamic signal\n";
			result += ((bits[3]) ? "> " : "    ") + "1 - constant signal\n";
			result += "Bit 4\n";
			result += ((!bits[4]) ? "> " : "    ") + "0 - manual enabled\n";
			result += ((bits[4]) ? "> " : "    ") + "1 - manual inhibited\n";
			result += "Bit 5\n";
			result += ((!bits[5]) ? "> " : "    ") + "0 - control enabled\n";
			result += ((bits[5]) ? "> " : "    ") + "1 - control inhibited\n";
			result += "Bit 6\n";
			result += ((!bits[6]) ? "> " : "    ") + "0 - alarm enabled\n";
			result += ((bits[6]) ? "> " : "    ") + "1 - alarm inhibited\n";
			result += "Bit 7\n";
			result += ((!bits[7]) ? "> " : "    ") + "0 - okay data\n";
			result += ((bits[7]) ? "> " : "    ") + "1 - questionable data (analog only)\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Splits the function code into the read/write bit 7, data type bits 6–4, select bits 3–2
		/// and return or memory bits 1–0. The last group is marked only under READ or WRITE,
		/// depending on bit 7. For "0D " (bit 7 clear, select 11, low bits 01), only "return next
		/// match" is marked in that group.
		/// </summary>
		private string GetFUNHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Bit 7 = Function Bit\n";
			result += ((!bits[7]) ? "> " : "    ") + "0 - read function\n";
			result += ((bits[7]) ? "> " : "    ") + "1 - write function\n\n";
			result += "Bit 6-4 = Data Type Code\n";
			result += ((!bits[6] && !bits[5] && !bits[4]) ? "> " : "    ") + "000 - signal data\n";
			result += ((!bits[6] && !bits[5] && bits[4]) ? "> " : "    ") + "001 - data array data\n";
			result += ((!bits[6] && bits[5] && !bits[4]) ? "> " : "    ") + "010 - direct I/O data\n";
			result += ((bits[6] && !bits[5] && !bits[4]) ? "> " : "    ") + "100 - memory data\n";
			result += ((bits[6] && bits[5] && bits[4]) ? "> " : "    ") + "111 - extended RDB funtion\n\n";
			result += "Bit 3-2 = Select Code\n";
			result += ((!bits[3] && !bits[2]) ? "> " : "    ") + "00 - select via address or data array number, control\n";
			result += ((!bits[3] && bits[2]) ? "> " : "    ") + "01 - select via name or data array number, short form\n";
			result += ((bits[3] && !bits[2]) ? "> " : "    ") + "10 - select via match or data array number, general form\n";
			result += ((bits[3] && bits[2]) ? "> " : "    ") + "11 - select via list\n\n";
			result += "Bit 1-0 = Signal READ Return Code, WRITE Memory Code\n";
			result += "For READ\n";
			result += ((!bits[7] && !bits[1] && !bits[0]) ? "> " : "    ") + "00 - return first match\n";
			result += ((!bits[7] && !bits[1] && bits[0]) ? "> " : "    ") + "01 - return next match/continue list\n";
			result += ((!bits[7] && bits[1] && !bits[0]) ? "> " : "    ") + "10 - return packed logical data (logical value data only)\n";
			result += "For WRITE\n";
			result += ((bits[7] && !bits[1] && !bits[0]) ? "> " : "    ") + "00 - write Data to memory\n";
			result += ((bits[7] && !bits[1] && bits[0]) ? "> " : "    ") + "01 - OR data with memory\n";
			result += ((bits[7] && bits[1] && !bits[0]) ? "> " : "    ") + "10 - AND data with memory\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Lists the request error bits twice, once for signal, I/O and memory data and once for
		/// data array data, because some bits mean different things in each. The same bits are
		/// marked in both lists, and bit 7 is what ParseRDB_RER returns as hasError.
		/// </summary>
		private string GetRERHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Signal, Direct I/O, & Memory Data:\n";
			result += ((bits[0]) ? "> " : "    ") + "0 - More data is available (otherwise, all data fit in one message)\n";
			result += ((bits[1]) ? "> " : "    ") + "1 - \n";
			result += ((bits[2]) ? "> " : "    ") + "2 - No match on name found, or Memory Read request exceeds maximum allowed message buffer byte count\n";
			result += ((bits[3]) ? "> " : "    ") + "3 - An analog value was found in packed logical processing\n";
			result += ((bits[4]) ? "> " : "    ") + "4 - No match found\n";
			result += ((bits[5]) ? "> " : "    ") + "5 - Version number does not match\n";
			result += ((bits[6]) ? "> " : "    ") + "6 - Invalid data base function requested\n";
			result += ((bits[7]) ? "> " : "    ") + "7 - The remote is reporting an error\n\n";
			result += "Data Array Data:\n";
			result += ((bits[0]) ? "> " : "    ") + "0 - More data is available (otherwise, all data fit in one message)\n";
			result += ((bits[1]) ? "> " : "    ") + "1 - Array bounds were exceeded\n";
			result += ((bits[2]) ? "> " : "    ") + "2 - Invalid array reference\n";
			result += ((bits[3]) ? "> " : "    ") + "3 - Attempt to write to a read-only array\n";
			result += ((bits[4]) ? "> " : "    ") + "4 - No match found\n";
			result += ((bits[5]) ? "> " : "    ") + "5 - Version number does not match\n";
			result += ((bits[6]) ? "> " : "    ") + "6 - Invalid data base function requested\n";
			result += ((bits[7]) ? "> " : "    ") + "7 - The remote is reporting an error\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Compares the whole three-character byte, trailing space included, so only upper-case
		/// text such as "0B " marks a line. A code that is not listed, such as "0C ", marks none.
		/// </summary>
		private string GetWFDHelp(string byteSequence)
		{
			string result = "";
			result += ((byteSequence == "01 ") ? "> " : "    ") + "01 - set signal to alarm inhibited\n";
			result += ((byteSequence == "02 ") ? "> " : "    ") + "02 - set signal to alarm enabled\n";
			result += ((byteSequence == "03 ") ? "> " : "    ") + "03 - set signal to control inhibited\n";
			result += ((byteSequence == "04 ") ? "> " : "    ") + "04 - set signal to control enabled\n";
			result += ((byteSequence == "05 ") ? "> " : "    ") + "05 - set signal to manual inhibited\n";
			result += ((byteSequence == "06 ") ? "> " : "    ") + "06 - set signal to manual enabled\n";
			result += ((byteSequence == "07 ") ? "> " : "    ") + "07 - set questionable data bit\n";
			result += ((byteSequence == "08 ") ? "> " : "    ") + "08 - clear questionable data bit\n";
			result += ((byteSequence == "09 ") ? "> " : "    ") + "09 - set logical value on\n";
			result += ((byteSequence == "0A ") ? "> " : "    ") + "0A - set logical value off\n";
			result += ((byteSequence == "0B ") ? "> " : "    ") + "0B - set analog value\n";
			result += ((byteSequence == "0D ") ? "> " : "    ") + "0D - set string value\n";
			result += ((byteSequence == "0E ") ? "> " : "    ") + "0E - set read security\n";
			result += ((byteSequence == "0F ") ? "> " : "    ") + "0F - set write security\n";
			result += ((byteSequence == "10 ") ? "> " : "    ") + "10 - reserved\n";
			result += ((byteSequence == "11 ") ? "> " : "    ") + "11 - reserved\n";
			result += ((byteSequence == "12 ") ? "> " : "    ") + "12 - reserved\n";
			result += ((byteSequence == "13 ") ? "> " : "    ") + "13 - reserved\n";
			result += ((byteSequence == "14 ") ? "> " : "    ") + "14 - reserved\n";
			result += ((byteSequence == "15 ") ? "> " : "    ") + "15 - reserved\n";
			result += ((byteSequence == "16 ") ? "> " : "    ") + "16 - reserved";
			return(result);
		}
		
		/// <summary>
		/// Marks the one line whose code equals the byte; a code not in the table, such as "01 ",
		/// marks nothing.
		/// </summary>
		private string GetEERHelp(string byteSequence)
		{
			string result = "";
			result += ((byteSequence == "02 ") ? "> " : "    ") + "02 - Attempt to write to a read only area\n";
			result += ((byteSequence == "04 ") ? "> " : "    ") + "04 - Invalid identifier, for example, name, list, or invalid MSD address\n";
			result += ((byteSequence == "05 ") ? "> " : "    ") + "05 - Security violation\n";
			result += ((byteSequence == "06 ") ? "> " : "    ") + "06 - Attempt to write to manual inhibited signal\n";
			result += ((byteSequence == "07 ") ? "> " : "    ") + "07 - Invalid write attempt, for example set an analog signal ON.\n";
			result += ((byteSequence == "08 ") ? "> " : "    ") + "08 - Premature End_of_Data encountered\n";
			result += ((byteSequence == "09 ") ? "> " : "    ") + "09 - Incomplete Remote Data Base request\n";
			result += ((byteSequence == "10 ") ? "> " : "    ") + "10 - No match for indicated Signal Name";
			return(result);
		}
		
		/// <summary>
		/// For the one-byte alarm status of a logical signal. Bits 4–6 get a heading but no marked
		/// lines.
		/// </summary>
		private string GetAlarmStatusLogicalHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Bits 0-1 = Alarm Report State\n";
			result += ((!bits[1] && !bits[0]) ? "> " : "    ") + "00 - nothing to report\n";
			result += ((!bits[1] && bits[0]) ? "> " : "    ") + "01 - normal\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - momentary\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - multiple\n";
			result += "Bit 2 = Alarm Ack State\n";
			result += ((!bits[2]) ? "> " : "    ") + "0 - ack\n";
			result += ((bits[2]) ? "> " : "    ") + "1 - not ack\n";
			result += "Bit 3 = Alarm State\n";
			result += ((!bits[3]) ? "> " : "    ") + "0 - off\n";
			result += ((bits[3]) ? "> " : "    ") + "1 - on\n";
			result += "Bits 4-6 = Unused\n";
			result += "Bit 7 = Alarm Time Stamp Buffer\n";
			result += ((!bits[7]) ? "> " : "    ") + "0\n";
			result += ((bits[7]) ? "> " : "    ") + "1\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// For the two-byte alarm status of an analog signal. Each nibble follows the same report,
		/// ack and state layout as the logical byte's low nibble. Fewer than two bytes makes
		/// GetSubSequence throw.
		/// </summary>
		private string GetAlarmStatusAnalogHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(GetSubSequence(byteSequence, 0, 1));
			result = "Byte one:\n\n";
			result += "Bits 0-1 = Low Alarm Report State\n";
			result += ((!bits[1] && !bits[0]) ? "> " : "    ") + "00 - nothing to report\n";
			result += ((!bits[1] && bits[0]) ? "> " : "    ") + "01 - normal\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - momentary\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - multiple\n";
			result += "Bit 2 = Low Alarm Ack State\n";
			result += ((!bits[2]) ? "> " : "    ") + "0 - ack\n";
			result += ((bits[2]) ? "> " : "    ") + "1 - not ack\n";
			result += "Bit 3 = Low Alarm State\n";
			result += ((!bits[3]) ? "> " : "    ") + "0 - off\n";
			result += ((bits[3]) ? "> " : "    ") + "1 - on\n";
			result += "Bits 4-5 = High Alarm Report State\n";
			result += ((!bits[5] && !bits[4]) ? "> " : "    ") + "00 - nothing to report\n";
			result += ((!bits[5] && bits[4]) ? "> " : "    ") + "01 - normal\n";
			result += ((bits[5] && !bits[4]) ? "> " : "    ") + "10 - momentary\n";
			result += ((bits[5] && bits[4]) ? "> " : "    ") + "11 - multiple\n";
			result += "Bit 6 = High Alarm Ack State\n";
			result += ((!bits[6]) ? "> " : "    ") + "0 - ack\n";
			result += ((bits[6]) ? "> " : "    ") + "1 - not ack\n";
			result += "Bit 7 = High Alarm State\n";
			result += ((!bits[7]) ? "> " : "    ") + "0 - off\n";
			result += ((bits[7]) ? "> " : "    ") + "1 - on\n\n";
			bits = HexToBinary(GetSubSequence(byteSequence, 1, 1));
			result += "Byte two:\n\n";
			result += "Bits 0-1 = Extreme Low Alarm Report State\n";
			result += ((!bits[1] && !bits[0]) ? "> " : "    ") + "00 - nothing to report\n";
			result += ((!bits[1] && bits[0]) ? "> " : "    ") + "01 - normal\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - momentary\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - multiple\n";
			result += "Bit 2 = Extreme Low Alarm Ack State\n";
			result += ((!bits[2]) ? "> " : "    ") + "0 - ack\n";
			result += ((bits[2]) ? "> " : "    ") + "1 - not ack\n";
			result += "Bit 3 = Extreme Low Alarm State\n";
			result += ((!bits[3]) ? "> " : "    ") + "0 - off\n";
			result += ((bits[3]) ? "> " : "    ") + "1 - on\n";
			result += "Bits 4-5 = Extreme High Alarm Report State\n";
			result += ((!bits[5] && !bits[4]) ? "> " : "    ") + "00 - nothing to report\n";
			result += ((!bits[5] && bits[4]) ? "> " : "    ") + "01 - normal\n";
			result += ((bits[5] && !bits[4]) ? "> " : "    ") + "10 - momentary\n";
			result += ((bits[5] && bits[4]) ? "> " : "    ") + "11 - multiple\n";
			result += "Bit 6 = Extreme High Alarm Ack State\n";
			result += ((!bits[6]) ? "> " : "    ") + "0 - ack\n";
			result += ((bits[6]) ? "> " : "    ") + "1 - not ack\n";
			result += "Bit 7 = Extreme High Alarm State\n";
			result += ((!bits[7]) ? "> " : "    ") + "0 - off\n";
			result += ((bits[7]) ? "> " : "    ") + "1 - on\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Only the low nibble is described. Alarm type 00 has no line, so nothing is marked for
		/// it.
		/// </summary>
		private string GetAlarmPriorityLogicalHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Bits 0-1 = Alarm Type\n";
			result += ((!bits[1] && bits[0]) ? "> " : "    ") + "01 - false alarm\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - true alarm\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - change of state alarm\n";
			result += "Bits 2-3 = Alarm Priority\n";
			result += ((!bits[3] && !bits[2]) ? "> " : "    ") + "00 - event\n";
			result += ((!bits[3] && bits[2]) ? "> " : "    ") + "01 - operator guide\n";
			result += ((bits[3] && !bits[2]) ? "> " : "    ") + "10 - non critical\n";
			result += ((bits[3] && bits[2]) ? "> " : "    ") + "11 - critical\n";
			result += this.GetBitNote();
			return(result);
		}
		
		/// <summary>
		/// Four two-bit priority fields, from the low alarm in bits 0–1 up to the extreme high
		/// alarm in bits 6–7.
		/// </summary>
		private string GetAlarmPriorityAnalogHelp(string byteSequence)
		{
			string result;
			bool[] bits = HexToBinary(byteSequence);
			result = "Bits 0-1 = Low Alarm Priority\n";
			result += ((!bits[1] && !bits[0]) ? "> " : "    ") + "00 - event\n";
			result += ((!bits[1] && bits[0]) ? "> " : "    ") + "01 - operator guide\n";
			result += ((bits[1] && !bits[0]) ? "> " : "    ") + "10 - non critical\n";
			result += ((bits[1] && bits[0]) ? "> " : "    ") + "11 - critical\n";
			result += "Bits 2-3 = High Alarm Priority\n";
			result += ((!bits[3] && !bits[2]) ? "> " : "    ") + "00 - event\n";
			result += ((!bits[3] && bits[2]) ? "> " : "    ") + "01 - operator guide\n";
			result += ((bits[3] && !bits[2]) ? "> " : "    ") + "10 - non critical\n";
			result += ((bits[3] && bits[2]) ? "> " : "    ") + "11 - critical\n";
			result += "Bits 4-5 = Extreme Low Alarm Priority\n";
			result += ((!bits[5] && !bits[4]) ? "> " : "    ") + "00 - event\n";
			result += ((!bits[5] && bits[4]) ? "> " : "    ") + "01 - operator guide\n";
			result += ((bits[5] && !bits[4]) ? "> " : "    ") + "10 - non critical\n";
			result += ((bits[5] && bits[4]) ? "> " : "    ") + "11 - critical\n";
			result += "Bits 6-7 = Extreme High Alarm Priority\n";
			result += ((!bits[7] && !bits[6]) ? "> " : "    ") + "00 - event\n";
			result += ((!bits[7] && bits[6]) ? "> " : "    ") + "01 - operator guide\n";
			result += ((bits[7] && !bits[6]) ? "> " : "    ") + "10 - non critical\n";
			result += ((bits[7] && bits[6]) ? "> " : "    ") + "11 - critical\n";
			result += this.GetBitNote();
			return(result);
		}

        #endregion

        #region Content Parser Implementation Methods

        /// <summary>
        /// Reads the selector byte, then one field select byte for each of its bits 0, 1 and 2 that
        /// is set, advancing byteIndex past every byte read. For example, selector "03 " reads two
        /// more bytes and "05 " reads two.
        /// </summary>
        private void ParseRDB_FSS(ref int byteIndex)
		{
			
			// Get the field select selector byte
			string fieldSelectSelector = GetSubSequence(this.contentSegment, byteIndex++, 1);
			this.ContentFields["Field Select Selector"] = new MessageField(fieldSelectSelector, "Field Select Selector", null, GetFSSHelp(fieldSelectSelector));
			
			// Instantiate the field select bytes
			string fieldSelectByte1 = "";
			string fieldSelectByte2 = "";
			string fieldSelectByte3 = "";

			// Turn the field select selctor into usable bits
			bool[] fieldSelectBits = HexToBinary(fieldSelectSelector);

			// Get the field select bytes
			if (fieldSelectBits[0])
			{
				fieldSelectByte1 = GetSubSequence(this.contentSegment, byteIndex++, 1);
			}
			if (fieldSelectBits[1])
			{
				fieldSelectByte2 = GetSubSequence(this.contentSegment, byteIndex++, 1);
			}
			if (fieldSelectBits[2])
			{
				fieldSelectByte3 = GetSubSequence(this.contentSegment, byteIndex++, 1);
			}
			// The three bytes are stored joined, without the selector. ParseRDB_DataElements later
			// reads them back by position.
			this.ContentFields["Field Select"] = new MessageField(fieldSelectByte1 + fieldSelectByte2 + fieldSelectByte3, "Field Select", null, GetFSHelp(fieldSelectByte1, fieldSelectByte2, fieldSelectByte3));
			
		}
		
		/// <summary>
		/// Two bytes kept as raw text with no decoded value; byteIndex moves past both.
		/// </summary>
		private void ParseRDB_VER(ref int byteIndex)
		{
			this.ContentFields["Version Number"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex, 2), "Version Number");
			byteIndex = byteIndex + 2;
		}
		
		private void ParseRDB_SEC(ref int byteIndex)
		{
			this.ContentFields["Security Level"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex++, 1), "Security Level");
		}
		
		private void ParseRDB_LST(ref int byteIndex)
		{
			this.ContentFields["List Number"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex++, 1), "List Number");
		}
		
		private void ParseRDB_ListEntryNumber(ref int byteIndex)
		{
			this.ContentFields["List Entry Number"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex, 2), "List Entry Number");
			byteIndex = byteIndex + 2;
		}
		
		/// <summary>
		/// The help notes that 0x0000 ends the list; the two bytes themselves are stored raw.
		/// </summary>
		private void ParseRDB_NextListEntryNumber(ref int byteIndex)
		{
			this.contentFields["Next List Entry Number"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex, 2), "Next List Entry Number", null, "0x0000: end of list");
			byteIndex = byteIndex + 2;
		}

		/// <summary>
		/// hasError is bit 7 of the code. When it is set, callers expect one element error code
		/// byte per element after the count.
		/// </summary>
		private void ParseRDB_RER(ref int byteIndex, out bool hasError)
		{
			string code = GetSubSequence(this.contentSegment, byteIndex++, 1);
			this.ContentFields["Request Error Code"] = new MessageField(code, "Request Error Code", null, GetRERHelp(code));
			hasError = HexToBinary(code)[7];
		}
		
		private void ParseRDB_EER(ref int byteIndex, int elementNumber)
		{
			string code = GetSubSequence(this.contentSegment, byteIndex++, 1);
			this.contentFields["Element Error Code " + elementNumber] = new MessageField(code, "Element Error Code " + elementNumber, null, GetEERHelp(code));
		}

		/// <summary>
		/// A single byte read as hex, so the count is 0–255; "0A " gives 10. A count of zero makes
		/// every element loop run no times.
		/// </summary>
		private void ParseRDB_NME(ref int byteIndex, out int elementCount)
		{
			string elementNumByte = GetSubSequence(this.contentSegment, byteIndex++, 1);
			elementCount = int.Parse(elementNumByte, NumberStyles.HexNumber);
			this.ContentFields["Element Count"] = new MessageField(elementNumByte, "Element Count", elementCount.ToString());
		}
		
		/// <summary>
		/// Two bytes per element, stored under a numbered key so each element keeps its own field.
		/// </summary>
		private void ParseRDB_Address(ref int byteIndex, int elementNumber)
		{
			string address = GetSubSequence(this.contentSegment, byteIndex, 2);
			this.contentFields["Address " + elementNumber] = new MessageField(address, "Address " + elementNumber);
			byteIndex = byteIndex + 2;
		}
		
		/// <summary>
		/// GetStringSequence sets byteIndex through the out argument, moving it past the
		/// terminator; the name is shown decoded by HexToString.
		/// </summary>
		private void ParseRDB_Name(ref int byteIndex, int elementNumber)
		{
			string name = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
			this.contentFields["Name " + elementNumber] = new MessageField(name, "Name " + elementNumber, HexToString(name));
		}

		/// <summary>
		/// Shows the eight bits of one byte, highest first. HexToBinary puts bit 0 at index 0, so
		/// walking from index 7 down restores reading order; "A5 " shows "1 0 1 0 0 1 0 1 ".
		/// </summary>
		private void ParseRDB_Logical(ref int byteIndex, int elementNumber)
		{
			string code = GetSubSequence(this.contentSegment, byteIndex++, 1);
			bool[] boolCode = HexToBinary(code);
			string messageString = "";
			for (int i = boolCode.Length - 1; i >= 0; i--)
			{
				messageString += ((boolCode[i])? "1" : "0") + " ";
			}
			this.contentFields["Logical Value " + elementNumber] = new MessageField(code, "Logical Value " + elementNumber, messageString);
		}
		
		/// <summary>
		/// Reads a write field descriptor and the write data its code implies: "0B " a four-byte
		/// float, "0D " a null-terminated string, "0E " or "0F " one byte, any other code nothing.
		/// The descriptor alone decides how far byteIndex moves, so every later field depends on
		/// it.
		/// </summary>
		private void ParseRDB_WFD(ref int byteIndex, int fieldNumber)
		{
			string code = GetSubSequence(this.contentSegment, byteIndex++, 1);
			this.contentFields["Write Field Descriptor " + fieldNumber] = new MessageField(code, "Write Field Descriptor " + fieldNumber, null, GetWFDHelp(code));
			string fieldKey = "Write Data " + fieldNumber;
			if (code == "0B ")
			{
				string field = GetSubSequence(this.contentSegment, byteIndex, 4);
				this.contentFields[fieldKey] = new MessageField(field, fieldKey, HexToFloat(field).ToString());
				byteIndex = byteIndex + 4;
            }
			else if (code == "0D ")
			{
				string field = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
				this.contentFields[fieldKey] = new MessageField(field, fieldKey, HexToString(field));
			}
			else if (code == "0E " || code == "0F ")
			{
				string field = GetSubSequence(this.contentSegment, byteIndex++, 1);
				this.contentFields[fieldKey] = new MessageField(field, fieldKey);
			}
		}
		
		/// <summary>
		/// Decodes the data elements of a signal read response. The fields present are set by the
		/// request's field select bytes, so it needs requestMessage, set by GetRDBType, and parses
		/// that request first if needed. Each field read advances byteIndex, so the order below
		/// matches the layout in the content.
		/// </summary>
		private void ParseRDB_DataElements(ref int byteIndex, bool hasError, int elementCount)
		{
			if (!this.requestMessage.IsContentParsed)
			{
                // This runs the request's own ParseContent, which sets the request's
                // contentSegment to null. An error there is wrapped and rethrown, so this
                // response's parse fails too.
                Exception error = this.requestMessage.ParseContent();
                if (error != null)
				{
					throw new Exception("The content of this message's request was unable to be parsed.", error);
				}
			}
			string fieldSelectString = this.requestMessage.contentFields["Field Select"].RawValue;
			// The stored field select holds field select bytes one, two and three, in that order.
			bool[] fieldSelectByte1 = HexToBinary(GetSubSequence(fieldSelectString, 0, 1));
            bool[] fieldSelectByte2, fieldSelectByte3;
            try
            {
                // When the second or third field select byte is absent, GetSubSequence throws, and
                // the byte becomes null so its field group is skipped.
                fieldSelectByte2 = HexToBinary(GetSubSequence(fieldSelectString, 1, 1));
            }
            catch (Exception)
            {
                fieldSelectByte2 = null;
            }
            try
            {
                fieldSelectByte3 = HexToBinary(GetSubSequence(fieldSelectString, 2, 1));
            }
            catch (Exception)
            {
                fieldSelectByte3 = null;
            }

			// Type and Inhibits cannot be determined
			if (!fieldSelectByte1[7])
			{
				// Without a type and inhibits byte per element, the length of the value and other
				// type-dependent fields cannot be known. The rest of the content is therefore
				// stored as one raw field.
				this.contentFields["Data Element(s)"] = new MessageField(GetSubSequence(this.contentSegment, byteIndex), "Data Element(s)", "(see below)", "The data element(s) could not be parsed because this message does not include a Type and Inhibits byte.");
				return;
			}
			else
			{
				// Each element's fields are read in a fixed order: byte one's selected bits from 7
				// down to 0, then byte two's, then byte three's. Several depend on the element's
				// type bits 0–1: 00 logical, 10 analog, 11 string.
				for (int elementNumber = 1; elementNumber <= elementCount; elementNumber++)
				{
					if (hasError)
					{
						// When the response reports an error, each element starts with its own
						// error code byte, ahead of the type and inhibits byte.
						this.ParseRDB_EER(ref byteIndex, elementNumber);
					}
					string code = GetSubSequence(this.contentSegment, byteIndex++, 1);
					this.contentFields["Type and Inhibits " + elementNumber] = new MessageField(code, "Type and Inhibits " + elementNumber, null, GetTypeAndInhibitsHelp(code));
					bool[] boolCode = HexToBinary(code);
					// The value's length follows the type bits. A logical value is one byte, shown
					// Off for "00 " and On otherwise; an analog value is a four-byte float; any
					// other combination is a null-terminated string.
					if (fieldSelectByte1[6])
					{
						if (!boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex++, 1);
							this.contentFields["Value " + elementNumber] = new MessageField(code, "Value " + elementNumber, ((code == "00 ")? "Off" : "On"));
                        }
						else if (boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 4);
							this.contentFields["Value " + elementNumber] = new MessageField(code, "Value " + elementNumber, HexToFloat(code).ToString());
							byteIndex = byteIndex + 4;
						}
						else
						{
							code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
							this.contentFields["Value " + elementNumber] = new MessageField(code, "Value " + elementNumber, HexToString(code));
                        }
					}
					// Units or logical text is a fixed six bytes and is present only when type bit
					// 0 is clear, that is, for logical or analog elements.
					if (fieldSelectByte1[5] && !boolCode[0])
					{
						code = GetSubSequence(this.contentSegment, byteIndex, 6);
						this.contentFields["Units/Logical Text " + elementNumber] = new MessageField(code, "Units/Logical Text " + elementNumber, HexToString(code));
						byteIndex = byteIndex + 6;
					}
					if (fieldSelectByte1[4])
					{
						// The MSD address is taken as a fixed 16 bytes and stored raw.
						code = GetSubSequence(this.contentSegment, byteIndex, 16);
						this.contentFields["MSD Address " + elementNumber] = new MessageField(code, "MSD Address " + elementNumber);
						byteIndex = byteIndex + 16;
					}
					if (fieldSelectByte1[3])
					{
						code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
						this.contentFields["Name Text " + elementNumber] = new MessageField(code, "Name Text " + elementNumber, HexToString(code));
                    }
					// Alarm status exists only for alarm signals (type bit 2): one byte for
					// logical, two for analog. A string-typed alarm signal reads none.
					if (fieldSelectByte1[2] && boolCode[2])
					{
						if (!boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex++, 1);
							this.contentFields["Alarm Status " + elementNumber] = new MessageField(code, "Alarm Status " + elementNumber, null, GetAlarmStatusLogicalHelp(code));
						}
						else if (boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Alarm Status " + elementNumber] = new MessageField(code, "Alarm Status " + elementNumber, null, GetAlarmStatusAnalogHelp(code));
                            byteIndex = byteIndex + 2;
						}
					}
					if (fieldSelectByte1[1])
					{
						code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
						this.contentFields["Descriptor Text " + elementNumber] = new MessageField(code, "Descriptor Text " + elementNumber);
                    }
					// Logical on/off text, a fixed 12 bytes, is read only for logical elements.
					if (fieldSelectByte1[0] && !boolCode[1] && !boolCode[0])
					{
						code = GetSubSequence(this.contentSegment, byteIndex, 12);
						this.contentFields["Logical On/Off Text " + elementNumber] = new MessageField(code, "Logical On/Off Text " + elementNumber, HexToString(code));
						byteIndex = byteIndex + 12;
					}
					// Byte two's fields are read only when the request included a second field
					// select byte.
					if (fieldSelectByte2 != null)
					{
						if (fieldSelectByte2[7])
						{
							code = GetSubSequence(this.contentSegment, byteIndex++, 1);
							this.contentFields["Protection Byte " + elementNumber] = new MessageField(code, "Protection Byte " + elementNumber);
                        }
						if (fieldSelectByte2[6] && boolCode[2])
						{
							if (!boolCode[1] && !boolCode[0])
							{
								code = GetSubSequence(this.contentSegment, byteIndex++, 1);
								this.contentFields["Alarm Priority " + elementNumber] = new MessageField(code, "Alarm Priority " + elementNumber, null, GetAlarmPriorityLogicalHelp(code));
							}
							else if (boolCode[1] && !boolCode[0])
							{
								code = GetSubSequence(this.contentSegment, byteIndex, 2);
								this.contentFields["Alarm Priority " + elementNumber] = new MessageField(code, "Alarm Priority " + elementNumber, null, GetAlarmPriorityAnalogHelp(code));
								byteIndex = byteIndex + 2;
                            }
						}
						if (fieldSelectByte2[5])
						{
							code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
							this.contentFields["Base Name " + elementNumber] = new MessageField(code, "Base Name " + elementNumber, HexToString(code));
                        }
						if (fieldSelectByte2[4])
						{
							code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
							this.contentFields["Extension " + elementNumber] = new MessageField(code, "Extension " + elementNumber, HexToString(code));
						}
						if (fieldSelectByte2[3])
						{
							code = GetStringSequence(this.contentSegment, byteIndex, out byteIndex);
							this.contentFields["Attribute " + elementNumber] = new MessageField(code, "Attribute " + elementNumber, HexToString(code));
						}
						// Deadband addresses, and the limit addresses in byte three, apply only to
						// analog elements (type bits 10), two bytes each.
						if (fieldSelectByte2[2] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Low Deadband Address " + elementNumber] = new MessageField(code, "Low Deadband Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
						if (fieldSelectByte2[1] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["High Deadband Address " + elementNumber] = new MessageField(code, "High Deadband Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
						if (fieldSelectByte2[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Version Number " + elementNumber] = new MessageField(code, "Version Number " + elementNumber);
							byteIndex = byteIndex + 2;
						}
					}
					if (fieldSelectByte3 != null)
					{
						if (fieldSelectByte3[7] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Low Limit Address " + elementNumber] = new MessageField(code, "Low Limit Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
						if (fieldSelectByte3[6] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["High Limit Address " + elementNumber] = new MessageField(code, "High Limit Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
						if (fieldSelectByte3[5] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Extreme Low Limit Address " + elementNumber] = new MessageField(code, "Extreme Low Limit Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
						if (fieldSelectByte3[4] && boolCode[1] && !boolCode[0])
						{
							code = GetSubSequence(this.contentSegment, byteIndex, 2);
							this.contentFields["Extreme High Limit Address " + elementNumber] = new MessageField(code, "Extreme High Limit Address " + elementNumber);
							byteIndex = byteIndex + 2;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Fallback for an RDB type with no dedicated parser. It stores the content from byte 1
		/// onward as one raw field with a help text.
		/// </summary>
		private void ParseRDB()
		{
			this.contentFields["Content"] = new MessageField(GetSubSequence(this.contentSegment, 1), "Content", "(see below)", "The content of this RDB message was unable to be parsed completely.\nA parser for this function code has yet to be implemented.");
		}
		
		/// <summary>
		/// The request holds field select, version, security, element count and one two-byte
		/// address per element. The response holds the error code and element count, then the
		/// elements decoded against the request's field select.
		/// </summary>
		private void ParseRDB_ReadSignalByAddress()
		{
            int byteIndex, elementCount;
            if (this.isRequest)
			{
				// Byte 0 of a request is the function code, already stored by GetRDBType, so
				// request parsing starts at byte 1; response parsing starts at byte 0.
				byteIndex = 1;
				this.ParseRDB_FSS(ref byteIndex);
				this.ParseRDB_VER(ref byteIndex);
				this.ParseRDB_SEC(ref byteIndex);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Address(ref byteIndex, i + 1);
				}
			}
			else
			{
				byteIndex = 0;
				bool hasError;
				this.ParseRDB_RER(ref byteIndex, out hasError);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				this.ParseRDB_DataElements(ref byteIndex, hasError, elementCount);
			}
		}
		
		/// <summary>
		/// Like the signal form, but the request has no field select. The response holds one byte
		/// per element, shown bit by bit by ParseRDB_Logical.
		/// </summary>
		private void ParseRDB_ReadLogicalByAddress()
		{
            int byteIndex, elementCount;
			if (this.isRequest)
			{
				byteIndex = 1;
				this.ParseRDB_VER(ref byteIndex);
				this.ParseRDB_SEC(ref byteIndex);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Address(ref byteIndex, i + 1);
				}
			}
			else
			{
				byteIndex = 0;
				bool hasError;
				this.ParseRDB_RER(ref byteIndex, out hasError);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Logical(ref byteIndex, i + 1);
				}
			}
		}

        /// <summary>
        /// Name-selected read: the request has field select, security and count followed by
        /// null-terminated names, with no version number.
        /// </summary>
        private void ParseRDB_ReadSignalByName()
        {
            int byteIndex, elementCount;
            if (this.isRequest)
            {
                byteIndex = 1;
                this.ParseRDB_FSS(ref byteIndex);
                this.ParseRDB_SEC(ref byteIndex);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                for (int i = 0; i < elementCount; i++)
                {
                    this.ParseRDB_Name(ref byteIndex, i + 1);
                }
            }
            else
            {
                byteIndex = 0;
                bool hasError;
                this.ParseRDB_RER(ref byteIndex, out hasError);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                this.ParseRDB_DataElements(ref byteIndex, hasError, elementCount);
            }
        }
		
		/// <summary>
		/// The request has only security, count and names. The response holds one logical byte per
		/// element.
		/// </summary>
		private void ParseRDB_ReadLogicalByName()
		{
            int byteIndex, elementCount;
            if (this.isRequest)
			{
				byteIndex = 1;
				this.ParseRDB_SEC(ref byteIndex);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					ParseRDB_Name(ref byteIndex, i + 1);
				}
			}
			else
			{
				byteIndex = 0;
				bool hasError;
				this.ParseRDB_RER(ref byteIndex, out hasError);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Logical(ref byteIndex, i + 1);
				}
			}
		}

        /// <summary>
        /// List-selected read. The request names a list and, in one variant, a starting entry; it
        /// carries no element count. The response adds the list number and next entry number before
        /// the elements.
        /// </summary>
        private void ParseRDB_ReadSignalByList()
        {
            int byteIndex, elementCount;
            if (this.isRequest)
            {
                byteIndex = 1;
                this.ParseRDB_FSS(ref byteIndex);
                this.ParseRDB_VER(ref byteIndex);
                this.ParseRDB_SEC(ref byteIndex);
                this.ParseRDB_LST(ref byteIndex);
                // Only the "A0 | 0D" variant carries a list entry number; the other list variants
                // end after the list number.
                if (this.Type.Code == "A0 | 0D")
                {
                    this.ParseRDB_ListEntryNumber(ref byteIndex);
                }
            }
            else
            {
                byteIndex = 0;
                bool hasError;
                this.ParseRDB_RER(ref byteIndex, out hasError);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                this.ParseRDB_LST(ref byteIndex);
                this.ParseRDB_NextListEntryNumber(ref byteIndex);
                this.ParseRDB_DataElements(ref byteIndex, hasError, elementCount);
            }
        }
		
		private void ParseRDB_ReadLogicalByList()
		{
            int byteIndex;
            if (this.isRequest)
			{
				byteIndex = 1;
				this.ParseRDB_VER(ref byteIndex);
				this.ParseRDB_SEC(ref byteIndex);
				this.ParseRDB_LST(ref byteIndex);
				// Only the "A0 | 0F" variant carries a list entry number; the others end after the
				// list number.
				if (this.Type.Code == "A0 | 0F")
				{
					this.ParseRDB_ListEntryNumber(ref byteIndex);
				}
			}
			else
			{
				byteIndex = 0;
				int elementCount;
				bool hasError;
				this.ParseRDB_RER(ref byteIndex, out hasError);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				this.ParseRDB_LST(ref byteIndex);
				this.ParseRDB_NextListEntryNumber(ref byteIndex);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Logical(ref byteIndex, i + 1);
				}
			}
		}
		
		/// <summary>
		/// Each request element is a two-byte address followed by its write field descriptor and
		/// data. The response carries element error codes only when the request error code has its
		/// error bit set.
		/// </summary>
		private void ParseRDB_WriteSignalByAddress()
		{
            int byteIndex, elementCount;
            if (this.isRequest)
			{
				byteIndex = 1;
				this.ParseRDB_VER(ref byteIndex);
				this.ParseRDB_SEC(ref byteIndex);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				for (int i = 0; i < elementCount; i++)
				{
					this.ParseRDB_Address(ref byteIndex, i + 1);
					this.ParseRDB_WFD(ref byteIndex, i + 1);
				}
			}
			else
			{
				byteIndex = 0;
				bool hasError;
				this.ParseRDB_RER(ref byteIndex, out hasError);
				this.ParseRDB_NME(ref byteIndex, out elementCount);
				if (hasError)
				{
					for (int i = 0; i < elementCount; i++)
					{
						this.ParseRDB_EER(ref byteIndex, i + 1);
					}
				}
			}
		}

        /// <summary>
        /// Same as the address form, but each element is selected by a null-terminated name and
        /// there is no version number.
        /// </summary>
        private void ParseRDB_WriteSignalByName()
        {
            int byteIndex, elementCount;
            if (this.isRequest)
            {
                byteIndex = 1;
                this.ParseRDB_SEC(ref byteIndex);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                for (int i = 0; i < elementCount; i++)
                {
                    this.ParseRDB_Name(ref byteIndex, i + 1);
                    this.ParseRDB_WFD(ref byteIndex, i + 1);
                }
            }
            else
            {
                byteIndex = 0;
                bool hasError;
                this.ParseRDB_RER(ref byteIndex, out hasError);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                if (hasError)
                {
                    for (int i = 0; i < elementCount; i++)
                    {
                        this.ParseRDB_EER(ref byteIndex, i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// The list write request always holds exactly three write field descriptors, numbered 1 to
        /// 3, each followed by the data its code implies.
        /// </summary>
        private void ParseRDB_WriteSignalByList()
        {
            int byteIndex, elementCount;
            if (this.isRequest)
            {
                byteIndex = 1;
                this.ParseRDB_VER(ref byteIndex);
                this.ParseRDB_SEC(ref byteIndex);
                this.ParseRDB_LST(ref byteIndex);
                // Only the "A0 | 8D" variant carries a list entry number before the write field
                // descriptors.
                if (this.type.Code == "A0 | 8D")
                {
                    this.ParseRDB_ListEntryNumber(ref byteIndex);
                }
                this.ParseRDB_WFD(ref byteIndex, 1);
                this.ParseRDB_WFD(ref byteIndex, 2);
                this.ParseRDB_WFD(ref byteIndex, 3);
            }
            else
            {
                byteIndex = 0;
                bool hasError;
                this.ParseRDB_RER(ref byteIndex, out hasError);
                this.ParseRDB_NME(ref byteIndex, out elementCount);
                if (hasError)
                {
                    for (int i = 0; i < elementCount; i++)
                    {
                        this.ParseRDB_EER(ref byteIndex, i + 1);
                    }
                }
            }
        }

        #endregion
        
		/// <summary>
		/// This method is used to parse the content of the message.
		/// For memory performance reasons, the content is parsed after the
		/// message has been determined to need parsing based on the user's selections. 
		/// </summary>
		public Exception ParseContent()
		{
			// A message whose content is already parsed is left alone, so a second call, such as
			// the one ParseRDB_DataElements makes for a request, does nothing.
			if (this.IsContentParsed)
			{
				return null;
			}

			try
			{
				// Dispatches on the type's abbreviation. A type not named here adds no fields but
				// is still marked parsed afterwards.
				switch (this.Type.Abbreviation)
				{
					case "ACK" :
					case "DOWN-ACK" :
					case "ACK-NODATA" :
					case "NAK" :
						this.ParseACK();
						break;
					case "POLL" :
						this.ParsePOLL();
						break;
					case "TS/NRT" :
						this.ParseTS_NRT();
						break;
					case "UP-ACK" :
						this.ParseUP_ACK();
						break;
					case "RDB" :
						this.ParseRDB();
						break;
					case "READ SIGNAL BY ADDRESS" :
						this.ParseRDB_ReadSignalByAddress();
						break;
					case "READ LOGICAL BY ADDRESS" :
						this.ParseRDB_ReadLogicalByAddress();
						break;
					case "READ SIGNAL BY NAME" :
						this.ParseRDB_ReadSignalByName();
						break;
					case "READ LOGICAL BY NAME" :
						this.ParseRDB_ReadLogicalByName();
						break;
					case "READ SIGNAL BY LIST" :
						this.ParseRDB_ReadSignalByList();
						break;
					case "READ LOGICAL BY LIST" :
						this.ParseRDB_ReadLogicalByList();
						break;
					case "WRITE SIGNAL BY ADDRESS" :
						this.ParseRDB_WriteSignalByAddress();
						break;
					case "WRITE SIGNAL BY NAME" :
						this.ParseRDB_WriteSignalByName();
						break;
					case "WRITE SIGNAL BY LIST" :
						this.ParseRDB_WriteSignalByList();
						break;
					case "STATUS" :
						this.ParseStatus();
						break;
					case "INDETERMINABLE" :
						this.ParseIndeterminable();
						break;
					case "UNKNOWN" :
						this.ParseUnknown();
						break;
				}

				// Content has been parsed; cease any other parsing
				this.contentSegment = null;
			}
			catch (Exception ex)
			{
				// A failed parse removes every content field, including the Function Code stored
				// at construction. It leaves contentSegment in place, so the message still reads
				// as unparsed and a later call tries again.
				this.contentFields.Clear();
				return new Exception("The content of this message was unable to be parsed.", ex);
			}

			return null;
		}

        private void ParseACK()
        {
            // Three one-byte fields at bytes 0, 1 and 2: the slave's local address, a node status
            // byte with its help text, and the buffer count.
            this.ContentFields["Local address of slave"] = new MessageField(GetSubSequence(this.contentSegment, 0, 1), "Local address of slave");
            this.ContentFields["Node Status Byte"] = new MessageField(GetSubSequence(this.contentSegment, 1, 1), "Node Status Byte", null, GetNSBHelp(GetSubSequence(this.contentSegment, 1, 1)));
            this.ContentFields["Number of buffers in use"] = new MessageField(GetSubSequence(this.contentSegment, 2, 1), "Number of buffers in use");
        }

        private void ParsePOLL()
        {
            // The whole remaining text becomes one field, with a help text giving the two priority
            // values.
            this.ContentFields["Priority of requested data"] = new MessageField(this.contentSegment, "Priority of requested data", null, "0x00 : alarms or data can be accepted\n0x10 : alarms cannot be accepted");
        }

        private void ParseTS_NRT()
        {
            // Fixed layout: a 7-byte date/time at byte 0, a 5-byte Julian date at byte 7, version
            // at 12, a two-byte global address at 13, a two-byte mask at 15 and the level number
            // at 17.
            this.ContentFields["Date/Time"] = new MessageField(GetSubSequence(this.contentSegment, 0, 7), "Date/Time", HexToDateTime(GetSubSequence(this.contentSegment, 0, 7)).ToString());
            this.ContentFields["Julian Date"] = new MessageField(GetSubSequence(this.contentSegment, 7, 5), "Julian Date", HexToJulianDate(GetSubSequence(this.contentSegment, 7, 5)).ToString(), "Julian day #1 is assumed to be 2443144.5");
            this.ContentFields["Version Number"] = new MessageField(GetSubSequence(this.contentSegment, 12, 1), "Version Number");
            this.ContentFields["Global Address"] = new MessageField(GetSubSequence(this.contentSegment, 13, 2), "Global Address");
            this.ContentFields["UP/DOWN Mask"] = new MessageField(GetSubSequence(this.contentSegment, 15, 2), "UP/DOWN Mask");
            this.ContentFields["Current Level Number"] = new MessageField(GetSubSequence(this.contentSegment, 17, 1), "Current Level Number");
            for (int i = 0; i < 7; i++)
            {
                // Seven shift-count and bit-mask pairs follow at bytes 18 + 2i and 19 + 2i, ending
                // at bytes 30 and 31, so the content must hold at least 32 bytes.
                this.ContentFields["Level Shift Count " + i] = new MessageField(GetSubSequence(this.contentSegment, 18 + 2 * i, 1), "Level Shift Count " + i);
                this.ContentFields["Level Bit Mask " + i] = new MessageField(GetSubSequence(this.contentSegment, 19 + 2 * i, 1), "Level Bit Mask " + i);
            }
        }
		
		private void ParseUP_ACK()
		{
			// The whole remaining text is kept as the serial number being acknowledged.
			this.ContentFields["Serial number of message ACK'd"] = new MessageField(this.contentSegment, "Serial number of message ACK'd");
		}

		private void ParseStatus()
		{
			this.contentFields["Raw Data"] = new MessageField(this.contentSegment, "Raw Data", "(see below)");
		}
		
		private void ParseIndeterminable()
		{
			this.contentFields["Content"] = new MessageField(this.contentSegment, "Content", "(see below)", "The content of this message was unable to be parsed.\nThe message type of this response could not be determined.");
		}
		
		private void ParseUnknown()
		{
			this.contentFields["Content"] = new MessageField(this.contentSegment, "Content", "(see below)", "The content of this message was unable to be parsed.\nThe message type was not recognized.");
		}
		
		/// <summary>
		/// Reads messages into messageList until it holds maximumMessageCount, starting at line
		/// filePosition (1-based). The first line read decides the log kind, and the matching
		/// separator consumes lines until the list is full or the file ends. filePosition advances
		/// as lines are consumed, so a caller can call again to resume. Errors are returned rather
		/// than thrown; null means success or end of file.
		/// </summary>
		public static Exception ReadLogFile(FileInfo logFile, ref List<BsapMessage> messageList, ref int filePosition, int maximumMessageCount, out bool isMoreMessages, out bool isIPLogFile)
		{

			// Assume that there are no more messages and that the file is a serial log file
			isMoreMessages = false;
			isIPLogFile = false;

			// File position reset specifics
			if (filePosition == 1)
			{
				lastPacketIndex = 0; lastSequenceNumber = -1; lastAddress = "";
			}

			// Report an error in the event that no more messages can be added to the message list
			if (messageList.Count >= maximumMessageCount)
			{
				return new Exception("No more messages can be added to the message list.");
			}
			
			// Instantiate a line of input
			StreamReader inputStream;
			string firstLine;
			
			// Open the file and reset the stream position
			try
			{
				inputStream = new StreamReader(logFile.FullName);
				// The reader always opens at the start of the file, so earlier lines are skipped
				// one by one to reach filePosition.
				for (int i = 1; i < filePosition; i++)
				{
					inputStream.ReadLine();
				}
			}
			catch (Exception ex)
			{
				return new Exception("The log file cannot be read.", ex);
			}
			
			// Parse the message and add to the list of messages
			try
			{

				// Extracts the first useable message string prefix
				try
				{
					// At end of file ReadLine returns null and Trim throws; the catch treats this
					// as nothing left to read and returns success.
					firstLine = inputStream.ReadLine().Trim();
				}
				catch
				{
					inputStream.Close();
					return null;
				}
				// filePosition now counts the first line, which is passed to the separator instead
				// of being read again.
				filePosition++;
				// Parse a serial log file
				if (Regex.IsMatch(firstLine, "[A-Za-z]{3} [A-Za-z]{3} \\d\\d \\d\\d:\\d\\d:\\d\\d \\d\\d\\d\\d: \\d+ chars Write|Read"))
				{
					BsapMessage.SeparateMessagesSerial(inputStream, ref messageList, ref filePosition, maximumMessageCount, firstLine);
				}
				// Parse an IP log file
				else if (Regex.IsMatch(firstLine, "[A-Za-z]{3} [A-Za-z]{3} \\d\\d \\d\\d:\\d\\d:\\d\\d \\d\\d\\d\\d: IBP message sent|read to|from IP: \\d+.\\d+.\\d+.\\d+"))
				{
					BsapMessage.SeparateMessagesIP(inputStream, ref messageList, ref filePosition, maximumMessageCount, firstLine);
					// isIPLogFile is set only after the IP separator returns, so it stays false if
					// that parsing throws.
					isIPLogFile = true;
				}
				// No other log files are accepted
				else
				{
					// An unrecognised first line becomes the error returned below, which reports
					// the line reached.
					throw new Exception();
				}
			}
			catch (Exception ex)
			{
				inputStream.Close();
				return new Exception("The selected log file cannot be parsed any further.\nThe file may be invalid or corrupt around line " + filePosition + ".", ex);
			}

			// Adjust the isMoreMessages member
			if (messageList.Count >= maximumMessageCount && inputStream.Peek() > -1)
			{
				// Peek returns -1 at end of stream, so more messages are reported only when the
				// list is full and unread text remains.
				isMoreMessages = true;
			}

			// Close the stream and return an indication of success
			inputStream.Close();
			return null;
			
		}
		
		/// <summary>
		/// Groups serial log lines into messages. Header lines start or extend the text, and
		/// following lines that do not begin with an upper-case letter are appended as byte data. A
		/// message is built once the text holds a start marker ("10 01" or "10 02") followed by a
		/// "10 03" end marker. Each message gets the list so far, which serial responses search for
		/// their request.
		/// </summary>
		private static void SeparateMessagesSerial(StreamReader inputStream, ref List<BsapMessage> messageList, ref int filePosition, int maximumMessageCount, string firstLine)
		{
			string messageBuilder = "";
			string line = null;
			while (messageList.Count < maximumMessageCount)
			{
				// Extracts the first useable message string body
				if (line == null)
				{
					// The first line was already read and counted by ReadLogFile.
					line = firstLine;
				}
				else
				{
					line = inputStream.ReadLine();
					if (line == null)
					{
						return;
					}
					filePosition++;
				}

				if (messageBuilder.Length > 0)
				{
					// While a message is still incomplete, a line without "Write", such as a Read
					// header, is added to it. A Write line discards the incomplete text and starts
					// a new message.
					if (line.IndexOf("Write") == -1)
					{
						messageBuilder += "\n" + line + "\n";
					}
					else
					{
						messageBuilder = line + "\n";
					}
				}
				else
				{
					messageBuilder = line + "\n";
				}
	
				// Peek checks the next line's first character without consuming it. An upper-case
				// letter marks the next header line; anything else is data appended without a
				// newline, which keeps the header as the text's only first line for
				// ParseMessageHeaderSerial.
				while (!(inputStream.Peek() == -1 || Regex.IsMatch(((char)inputStream.Peek()).ToString(), "[A-Z]")))
				{
					messageBuilder += inputStream.ReadLine();
					filePosition++;
				}
				int startIndex;
				// If the message sequence does not contain an EBSAP or BSAP start sequence
				// it is invalid anyway.
				if ((startIndex = messageBuilder.IndexOf("10 01")) == -1)
				{
					if ((startIndex = messageBuilder.IndexOf("10 02")) == -1)
					{
						// Text with neither start marker cannot become a message, so it is
						// dropped.
						messageBuilder = "";
						continue;
					}
				}
				// If the message sequence does not contain an EBSAP or BSAP end sequence,
				// it is invalid possibly because the isMoreMessages message was seen.
				// Continue extracting lines until the problem resolves.
				if (messageBuilder.LastIndexOf("10 03") < startIndex)
				{
					// The text is kept, so the next pass appends the following line until an end
					// marker appears after the start.
					continue;
				}

				messageList.Add(new BsapMessage(messageBuilder, false, messageList));
				messageBuilder = "";
			}
		}

		/// <summary>
		/// Groups IP log lines into one message per sub-packet. A packet is two lines, the second
		/// holding its "Sub Packs" count. Each sub-packet adds two lines of its own, the second
		/// holding its Size, then data lines until that many bytes are read. Every sub-packet
		/// message repeats its packet's lines, so all of them parse the same sequence and
		/// acknowledgment numbers.
		/// </summary>
		private static void SeparateMessagesIP(StreamReader inputStream, ref List<BsapMessage> messageList, ref int filePosition, int maximumMessageCount, string firstLine)
		{
			BsapMessage message;
			string dataLineString;
			string rawMessage = "";
			string packetMessage = null;
			while (messageList.Count < maximumMessageCount)
			{
				
				// Extracts the first useable message string prefix
				if (packetMessage == null)
				{
					packetMessage = firstLine + "\n";
                }
				else {
					try
					{	
					// At end of file ReadLine returns null, Trim throws NullReferenceException,
					// and the loop ends normally.
					packetMessage = inputStream.ReadLine().Trim() + "\n"; // Headers
					}
					catch (NullReferenceException)
					{
						break;
					}
					filePosition++; 
				}
				packetMessage += inputStream.ReadLine().Trim () + "\n"; // Packet Length | Packet Type/flags
				filePosition++; 
				int subPackCount, size, subSize;
				Regex regex = new Regex("Sub Packs: (?<SubPacks>\\d+)");
                Match match = regex.Match(packetMessage);
				// Convert.ToInt32 throws on an empty group, so a second packet line without "Sub
				// Packs" aborts the read with an error.
				subPackCount = Convert.ToInt32(match.Groups["SubPacks"].Value);

				// Build a message for every subpacket, or for the packet itself if it has none
				for (int i = 0; i < ((subPackCount == 0)? 1 : subPackCount); i++)
				{

				// A count of zero still runs the loop once. That message holds only the packet's
				// two lines, which ParseMessageHeaderIP treats as an empty packet.
				if (subPackCount > 0)
				{
					rawMessage = packetMessage + inputStream.ReadLine().Trim() + "\n";
					rawMessage += inputStream.ReadLine().Trim () + "\n"; // Packet Length | Packet Type/flags
					filePosition += 2;
					regex = new Regex("Size: (?<Size>\\d+)");
	                match = regex.Match(rawMessage);
					size = Convert.ToInt32(match.Groups["Size"].Value);
					subSize = 0;
				
				// Data lines are counted in bytes: each trimmed line plus one space is a whole
				// number of three-character bytes, so "10 02 A0" becomes nine characters, three
				// bytes. Lines are read until the count reaches Size, so the last line may go past
				// it.
				while (subSize < size)
				{
					dataLineString = inputStream.ReadLine().Trim() + " "; // DATA line(s) 
					rawMessage += dataLineString;
					subSize += dataLineString.Length / byteLength;
					filePosition++;
				}
				}
				else
				{
					rawMessage = packetMessage;
				} 
				message = new BsapMessage(rawMessage, true, messageList);
				messageList.Add(message);
				// Sub-packets of one packet share its sequence number and address, so they keep
				// the same index. A new index starts when either value changes from the previous
				// message, and the static counters carry this across calls. From a fresh start,
				// sequence numbers 5, 5, 6 from one address give indexes 1, 1, 2.
				if (message.PacketSequenceNumber != lastSequenceNumber)
				{
					lastPacketIndex++;
				}
				else if (message.Address != lastAddress)
				{
					lastPacketIndex++;
				}
				lastSequenceNumber = message.PacketSequenceNumber;
				lastAddress = message.Address;
				message.packetIndex = lastPacketIndex;
                }
			}
		
		}

	}
}
