/*
 * Checks the bytes that commpacket builds for the serial frame, the network packet and the write
 * packet, and the date string it returns.
 */
using System;
using System.Linq;
using System.Text;
using netConfig;
using Xunit;

namespace Tests
{
    public class PacketTests
    {
        [Fact]
        public void SerialFrameWrapsUnlockPacket()
        {
            byte[] sub = new byte[8];
            byte[] frame = new byte[16];
            int sublen = commpacket.createUnlockPacket(ref sub);

            // The frame is sublen + 7 bytes long, so the 2 unlock bytes give 9.
            int len = commpacket.createCommPacket(ref frame, 0x01, 0x10, sub, sublen);

            //xor of 01 00 07 aa 10 6c c6 is 16
            Assert.Equal(new byte[] { 0xfe, 0x01, 0x00, 0x07, 0xaa, 0x10, 0x6c, 0xc6, 0x16 }, frame.Take(len));
        }

        [Fact]
        public void NetPacketHoldsEachSubPacket()
        {
            byte[] dst = new byte[64];
            commpacket.createNetCommPacket(ref dst, 0x21, 0x04030201);
            commpacket.addsubCommPacket(ref dst, new byte[] { 0x4f }, 1);

            // Each add puts the ff ff end after the new sub-packet, so the end left by the first
            // add is overwritten.
            int len = commpacket.addsubCommPacket(ref dst, new byte[] { 0xaa, 0xbb }, 2);

            // 26 = 4 start + 4 length + 1 type + 4 id + (4 + 1) + (4 + 2) + 2 end, with numbers
            // written little-endian.
            Assert.Equal(26, len);
            Assert.Equal(new byte[] { 0xfe, 0x5c, 0x4b, 0x89, 26, 0, 0, 0, 0x21, 1, 2, 3, 4,
                                      1, 0, 0, 0, 0x4f, 2, 0, 0, 0, 0xaa, 0xbb, 0xff, 0xff }, dst.Take(len));
        }

        [Fact]
        public void WritePacketPutsOffsetBeforeData()
        {
            byte[] dst = new byte[16];

            // Only the first 3 data bytes go in, and the offset follows 0xe0 as 4 little-endian
            // bytes.
            int len = commpacket.createWritePacket(ref dst, 0x12345, new byte[] { 1, 2, 3, 9 }, 3);

            Assert.Equal(new byte[] { 0xe0, 0x45, 0x23, 0x01, 0x00, 1, 2, 3 }, dst.Take(len));
        }

        [Fact]
        public void DateTimeIsTheClockWithDayOfWeek()
        {
            string s = Encoding.ASCII.GetString(commpacket.get_date_time());

            Assert.Equal(16, s.Length);
            // The string is yyyyMMdd, a two-digit day of week, then HHmmss, so dropping the day
            // leaves a parseable time.
            DateTime t = DateTime.ParseExact(s.Remove(8, 2), "yyyyMMddHHmmss", null);
            Assert.InRange((DateTime.Now - t).TotalSeconds, 0, 5);
            Assert.Equal("0" + (int)t.DayOfWeek, s.Substring(8, 2));
        }
    }
}
