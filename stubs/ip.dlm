Mon Dec 14 10:12:00 2026: IBP message sent to IP: 127.0.0.2
Seq: 101, ACK: 55, Flags: 0x18, Sub Packs: 1
Size: 16, Type: 2
Dest Mex: a0, Src Mex: 03, GLAD: 0000
00 00 00 00 00 00 00 02 00 00 00 02 01 20 02 20
Mon Dec 14 10:12:00 2026: IBP message read from IP: 127.0.0.2
Seq: 56, ACK: 101, Flags: 0x18, Sub Packs: 1
Size: 9, Type: 2
Dest Mex: 03, Src Mex: a0, GLAD: 0000
00 00 00 00 00 00 02 80 00
Mon Dec 14 10:12:01 2026: IBP message sent to IP: 127.0.0.2
Seq: 102, ACK: 56, Flags: 0x18, Sub Packs: 2
Size: 19, Type: 2
Dest Mex: a0, Src Mex: 03, GLAD: 0000
00 00 00 00 00 00 00 80 00 00 00 01 03 20 0b 00
00 20 41
Size: 17, Type: 2
Dest Mex: a0, Src Mex: 03, GLAD: 0000
00 00 00 00 00 00 00 04 01 c0 00 01 46 4c 4f 57
00
Mon Dec 14 10:12:01 2026: IBP message read from IP: 127.0.0.2
Seq: 57, ACK: 102, Flags: 0x18, Sub Packs: 1
Size: 12, Type: 2
Dest Mex: 03, Src Mex: a0, GLAD: 0000
00 00 00 00 00 00 01 02 00 00 80 3f
Mon Dec 14 10:12:02 2026: IBP message read from IP: 127.0.0.2
Seq: 58, ACK: 102, Flags: 0x18, Sub Packs: 1
Size: 4, Type: 1
Mode = Run
01 02 03 04
Mon Dec 14 10:12:03 2026: IBP message sent to IP: 127.0.0.2
Seq: 103, ACK: 58, Flags: 0x18, Sub Packs: 0
