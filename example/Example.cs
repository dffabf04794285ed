using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fwupgrate;
using netConfig;

namespace Example
{
    //Example.exe FIRMWARE FOLDER: runs each job of the library once
    class Example
    {
        //wraps a sub-packet in a serial frame to device address 1 and prints it
        static void Frame(string name, byte[] sub, int sublen)
        {
            // Six header bytes plus a checksum, so a two-byte sub-packet gives a nine-byte frame.
            byte[] frame = new byte[sublen + 7];
            int len = commpacket.createCommPacket(ref frame, 0x01, 0x31, sub, sublen);
            Console.WriteLine("{0}: {1}", name, BitConverter.ToString(frame, 0, len));
        }

        static void Main(string[] args)
        {
            //the serial ports
            ComboBox combox = new ComboBox();
            int num = basic.checkComPorts(combox);
            Console.WriteLine("{0} ports: {1}, selected {2}", num, string.Join(" ", combox.Items.Cast<object>()), combox.SelectedItem);

            //the serial frames of a firmware upgrade, 128 bytes a block
            byte[] fw = File.ReadAllBytes(args[0]);
            // Sized for a write, the largest sub-packet: one command byte, four offset bytes and
            // 128 data bytes.
            byte[] sub = new byte[133];
            Frame("read version", sub, commpacket.createReadVersionPacket(ref sub));
            Frame("unlock", sub, commpacket.createUnlockPacket(ref sub));
            Frame("erase", sub, commpacket.createErasePacket(ref sub));
            // The last block may be shorter than 128 bytes, and an empty file gives no write
            // frames.
            for (int offset = 0; offset < fw.Length; offset += 128)
            {
                byte[] block = fw.Skip(offset).Take(128).ToArray();
                Frame("write " + offset, sub, commpacket.createWritePacket(ref sub, offset, block, block.Length));
            }
            Frame("reboot", sub, commpacket.createRebootPacket(ref sub));

            //a network packet holding the date and time
            byte[] date = commpacket.get_date_time();
            // The date needs 35 of the 64 bytes: 13 header, 4 length, 16 date and 2 trailer bytes.
            byte[] net = new byte[64];
            commpacket.createNetCommPacket(ref net, 0x05, 1);
            int netlen = commpacket.addsubCommPacket(ref net, date, date.Length);
            Console.WriteLine("network packet: {0}", BitConverter.ToString(net, 0, netlen));

            //the working folder
            Cleaner.delete(args[1], "bin");
            // Clean removes the folder itself, so the next line prints False.
            Cleaner.Clean(args[1]);
            Console.WriteLine("{0} exists: {1}", args[1], Directory.Exists(args[1]));
        }
    }
}
