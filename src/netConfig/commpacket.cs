/*
 * Builds command packets in caller-supplied buffers and returns the byte count written. None of
 * the builders check bounds, so dst must be large enough. createNetCommPacket writes a framed
 * header that addsubCommPacket later extends. createCommPacket wraps a payload with a big-endian
 * length and an XOR check. The remaining builders write fixed command bytes or a firmware chunk,
 * and get_date_time supplies a timestamp as bytes.
 */
using System;
using System.Text;


namespace netConfig
{
    public class commpacket
    {
        public static int createNetCommPacket(ref byte[] dst, byte Command, UInt32 fid)
        {

            UInt32 d;
            d = 0;

            dst[d++] = 0xfe;
            dst[d++] = 0x5c;

            dst[d++] = 0x4b;
            dst[d++] = 0x89;

            // Bytes 4 to 7 hold the packet's total length, low byte first; 0x0f is the 15 bytes
            // this header occupies, and addsubCommPacket reads and rewrites this field.
            dst[d++] = 0x0f;
            dst[d++] = 0x00;
            dst[d++] = 0x00;
            dst[d++] = 0x00;

            dst[d++] = Command;
            dst[d++] = (Byte)(fid);
            dst[d++] = (Byte)(fid >> 8);
            dst[d++] = (Byte)(fid >> 16);
            dst[d++] = (Byte)(fid >> 24);

            // The two 0xff bytes end the packet; addsubCommPacket writes over them when it
            // appends.
            dst[d++] = 0xff;
            dst[d++] = 0xff;


            return (int)d;
        }


        public static int addsubCommPacket(ref byte[] dst, byte[] sub_buf, int len)
        {
            UInt32 d, n;

            // Must follow createNetCommPacket. From a length of 15, d backs up to 13, where the
            // trailer starts. Adding 3 bytes puts the 4-byte length at 13 to 16, the data at 17 to
            // 19 and the trailer at 20 to 21, and stores 22 as the new length.
            d = (uint)(dst[4] + (dst[5] << 8) + (dst[6] << 16) + (dst[7] << 24));

            d = d - 2;

            dst[d++] = (Byte)len;
            dst[d++] = (Byte)(len >> 8);
            dst[d++] = (Byte)(len >> 16);
            dst[d++] = (Byte)(len >> 24);

            for (n = 0; n < len; n++)
            {
                dst[d++] = sub_buf[n];
            }

            dst[d++] = 0xff;
            dst[d++] = 0xff;

            dst[4] = (Byte)(d);
            dst[5] = (Byte)(d >> 8);
            dst[6] = (Byte)(d >> 16);
            dst[7] = (Byte)(d >> 24);

            return (int)d;
        }

        /// <summary>
        /// Each fixed command writes its bytes at the start of dst and returns how many it wrote.
        /// </summary>
        public static int createReadVersionPacket(ref byte[] dst)
        {
            dst[0] = 0x4f;

            return 1;
        }
        //========================
        //unlock packet
        public static int createUnlockPacket(ref byte[] dst)
        {
            dst[0] = 0x6c;
            dst[1] = 0xc6;
            
            
            return 2;
        }
        //======================
        public static int createErasePacket(ref byte[] dst)
        {
            dst[0] = 0xff;
            dst[1] = 0x55;
            dst[2] = 0xaa;
            dst[3] = 0xff;
            return 4;
        }

        public static int createRebootPacket(ref byte[] dst)
        {
            dst[0] = 0xfe;
            dst[1] = 0x55;
            dst[2] = 0xaa;
            dst[3] = 0xfe;
            return 4;
        }


        /// <summary>
        /// XOR of the first len bytes; returns 0 when len is 0.
        /// </summary>
        public static byte cal_xor(byte[] src, int len)
        {
            int n;
            byte sum = 0;
            for (n = 0; n < len; ++n)
            {
                sum ^= src[n];
            }
            return sum;
        }


        /// <summary>
        /// Covers indices offset up to but not including end.
        /// </summary>
        public static byte cal_xor(byte[] src, int offset, int end)
        {
            int n;
            byte sum = 0;
            for (n = offset; n < end; ++n)
            {
                sum ^= src[n];
            }
            return sum;
        }


        public static int createCommPacket(ref byte[] dst, byte daddr, byte Command, byte[] sub, int sublen)
        {
            int n;
            UInt16 len16;
            int d = 0;

            dst[d++] = 0xfe;//sync chars
            dst[d++] = daddr;//destination address
            // The length stays zero until the payload is copied, then is written high byte first,
            // unlike the little-endian fields in createNetCommPacket.
            dst[d++] = 0;//length
            dst[d++] = 0;//length
            dst[d++] = 0xaa;
            dst[d++] = Command;

            //add other data
            for (n = 0; n < sublen; ++n)
            {
                dst[d++] = sub[n];
            }
            // d - 1 counts every byte after the sync byte: with 2 sub bytes, d is 8 and the length
            // is 7. The checksum goes at index d. Because dst[d++] is evaluated before its
            // arguments, end is the old d, so the XOR spans indices 1 to 7, lands at 8, and 9 is
            // returned.
            len16 = (UInt16)(d - 1);
            dst[2] = (byte)(len16 >> 8);
            dst[3] = (byte)(len16);
            //begin xor check from dest addr
            dst[d++] = cal_xor(dst, 1, d - 1);

            return d;
        }


        public static int createWritePacket(ref byte[] dst, int app_offset, byte[] fwbuf, int fwlen)
        {
            int i;
            int d = 0;
            dst[d++] = 0xe0;
            // The offset is stored low byte first, and the result is 5 + fwlen.
            dst[d++] = (byte)(app_offset);
            dst[d++] = (byte)(app_offset >> 8);
            dst[d++] = (byte)(app_offset >> 16);
            dst[d++] = (byte)(app_offset >> 24);

            for (i = 0; i < fwlen; ++i)
            {
                dst[d++] = fwbuf[i];
            }


            return d;
        }


        public static byte[] get_date_time()
        {
            string yyyymmdd;
            System.DateTime currentTime = System.DateTime.Now;
            // Digits in a custom DateTime format are copied literally. The text is yyyyMMdd, then
            // "0" and the DayOfWeek digit (Sunday 0 to Saturday 6), then HHmmss, 16 characters in
            // all; a Wednesday at 14:05:09 ends in "03140509".
            yyyymmdd = currentTime.ToString("yyyyMMdd0" + Convert.ToString((int)System.DateTime.Now.DayOfWeek) + "HHmmss");

            // Each ASCII digit encodes as one byte in gb2312, which gives 16 bytes.
            byte[] date = System.Text.Encoding.GetEncoding("gb2312").GetBytes(yyyymmdd);

            return date;
        }
    }
}
