/*
 * Builds test inputs by hand. BitWriter packs values least significant bit first, mirroring
 * BitStreamReader. ItemNbt makes raw NBT bytes, GZip and GUnzip wrap and unwrap them, and
 * QuestLineFile writes a whole quest line field by field in the order and widths that
 * HQMQuestLineReader reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace HQMFileConverter.Tests
{
    /// <summary>
    /// Writes bits as the HQM format packs them: least significant bit first.
    /// </summary>
    internal sealed class BitWriter
    {
        private readonly List<byte> bytes = new List<byte>();
        private int bitCount;

        public BitWriter WriteInt32(int value, int bits)
        {
            for (var i = 0; i < bits; ++i, ++this.bitCount)
            {
                // A fresh zero byte starts at every eighth bit, so only the 1 bits need setting.
                if (this.bitCount % 8 == 0)
                    this.bytes.Add(0);
                // Takes bit i of the value's two's complement, so -7 written in 32 bits gives
                // 0xFFFFFFF9.
                if ((value >> i & 1) != 0)
                    this.bytes[this.bytes.Count - 1] |= (byte)(1 << this.bitCount % 8);
            }
            return this;
        }

        public BitWriter WriteBoolean(bool value) => this.WriteInt32(value ? 1 : 0, 1);

        public BitWriter WriteString(string value, int bits)
        {
            // Null and empty both give length 0, which the reader turns into null; each char is
            // written in 8 bits, so only codes below 256 survive.
            this.WriteInt32(value?.Length ?? 0, bits);
            foreach (var c in value ?? string.Empty)
                this.WriteInt32(c, 8);
            return this;
        }

        public BitWriter WriteNBT(byte[] gzipData)
        {
            this.WriteBoolean(gzipData != null);
            if (gzipData != null)
            {
                this.WriteInt32(gzipData.Length, 15);
                foreach (var b in gzipData)
                    this.WriteInt32(b, 8);
            }
            return this;
        }

        public byte[] ToArray() => this.bytes.ToArray();
    }

    internal static class TestData
    {
        /// <summary>
        /// An NBT compound with a tag of every type (the list holds a compound) and display.Name set to the given name.
        /// </summary>
        public static byte[] ItemNbt(string name)
        {
            // The last piece is name.Length as four hex digits, the two-byte big-endian prefix
            // that comes before the name's bytes.
            var hex = "0a0000" + "0100016205" + "02000173fffe" + "030001690000012c" + "0400016c0000000000000009" + "050001663f800000"
                + "060001643ff0000000000000" + "070001610000000201ff" + "0900014c0a000000010800017800017900" + "0b00016e0000000100000007"
                + "0a0007" + "646973706c6179" + "0800044e616d65" + name.Length.ToString("x4");
            var nbt = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16));
            // After the name, two end bytes close the display compound and the root.
            return nbt.Concat(Encoding.ASCII.GetBytes(name)).Concat(new byte[] { 0, 0 }).ToArray();
        }

        public static byte[] GZip(byte[] data)
        {
            var output = new MemoryStream();
            // The GZipStream must be disposed before ToArray so that the gzip trailer is flushed;
            // MemoryStream.ToArray still works after the stream is closed.
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
                gzip.Write(data, 0, data.Length);
            return output.ToArray();
        }

        public static byte[] GUnzip(byte[] data)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                gzip.CopyTo(output);
            return output.ToArray();
        }

        /// <summary>
        /// An HQM quest line of version 22 with every section and every task type; quest 1 is deleted.
        /// </summary>
        public static byte[] QuestLineFile()
        {
            var w = new BitWriter();
            // Version 22 in 8 bits, then the pass code with a 7-bit length and the description
            // with a 16-bit one.
            w.WriteInt32(22, 8).WriteString("pass", 7).WriteString("A quest line", 16);
            w.WriteInt32(1, 5).WriteString("Set", 5).WriteString(null, 16).WriteInt32(1, 8).WriteInt32(-7, 32);
            // One reputation; the tests read Neutral as marker 0's name and 100 as marker 1's
            // value.
            w.WriteInt32(1, 8).WriteInt32(3, 8).WriteString("Rep", 5).WriteString("Neutral", 5)
                .WriteInt32(1, 5).WriteString("Friend", 5).WriteInt32(100, 32);

            // Two quest slots in 10 bits; the true flag makes quest 0 present.
            w.WriteInt32(2, 10).WriteBoolean(true).WriteString("Quest", 5).WriteString("Do it", 16)
                .WriteInt32(300, 9).WriteInt32(50, 8).WriteBoolean(true).WriteInt32(0, 5);
            w.WriteBoolean(true).WriteString("minecraft:apple", 16).WriteInt32(0, 16).WriteNBT(GZip(ItemNbt("Golden")));
            // One required quest id, 1, and the false flag leaves OptionLinks null.
            w.WriteBoolean(true).WriteInt32(1, 10).WriteInt32(1, 10).WriteBoolean(false);
            w.WriteInt32((int)RepeatType.Interval, 2).WriteInt32(24, 32);
            // TriggerType TaskCount with a count of 3, then a true flag and a modified parent
            // requirement count of 2.
            w.WriteInt32((int)TriggerType.TaskCount, 2).WriteInt32(3, 4).WriteBoolean(true).WriteInt32(2, 10);

            // Nine tasks, each starting with its 4-bit type value, from 0 to 8 in order.
            w.WriteInt32(9, 4);
            // Two item requirements: a stone stack with precision ORE_DICTIONARY, whose length
            // takes 30 bits, then, after a false flag, only NBT named Water.
            w.WriteInt32(0, 4).WriteString("Consume", 5).WriteString(null, 16).WriteInt32(2, 6)
                .WriteBoolean(true).WriteString("minecraft:stone", 16).WriteInt32(1, 16).WriteNBT(null)
                .WriteInt32(64, 32).WriteString("ORE_DICTIONARY", 30)
                .WriteBoolean(false).WriteNBT(GZip(ItemNbt("Water")));
            w.WriteInt32(1, 4).WriteString("Craft", 5).WriteString(null, 16).WriteInt32(0, 6);
            w.WriteInt32(2, 4).WriteString("Location", 5).WriteString(null, 16).WriteInt32(1, 3)
                .WriteBoolean(false).WriteString("Home", 5).WriteInt32(-100, 32).WriteInt32(64, 32)
                .WriteInt32(200, 32).WriteInt32(5, 32).WriteInt32((int)Visibility.ShowLocation, 2).WriteInt32(-1, 32);
            w.WriteInt32(3, 4).WriteString("QDS", 5).WriteString(null, 16).WriteInt32(0, 6);
            w.WriteInt32(4, 4).WriteString("Detection", 5).WriteString(null, 16).WriteInt32(0, 6);
            w.WriteInt32(5, 4).WriteString("KillMobs", 5).WriteString(null, 16).WriteInt32(1, 3)
                .WriteBoolean(false).WriteString("Zombie", 5).WriteString("zombie", 10).WriteInt32(10, 16).WriteBoolean(true);
            w.WriteInt32(6, 4).WriteString("Deaths", 5).WriteString(null, 16).WriteInt32(5, 12);
            w.WriteInt32(7, 4).WriteString("Reputation", 5).WriteString(null, 16).WriteInt32(1, 3)
                .WriteInt32(3, 8).WriteBoolean(true).WriteInt32(1, 5).WriteBoolean(false).WriteBoolean(false);
            w.WriteInt32(8, 4).WriteString("KillReputation", 5).WriteString(null, 16).WriteInt32(0, 3).WriteInt32(7, 12);

            w.WriteBoolean(true).WriteInt32(1, 3).WriteString("minecraft:diamond", 16).WriteInt32(2, 16).WriteInt32(0, 16).WriteNBT(null);
            w.WriteBoolean(false).WriteInt32(1, 3).WriteInt32(3, 8).WriteInt32(10, 32);
            // Quest 1's slot, where the false flag marks it as deleted.
            w.WriteBoolean(false);

            // One tier, Common, in Lime, with five 19-bit weights from 1 to 5.
            w.WriteInt32(1, 7).WriteString("Common", 5).WriteInt32((int)Color.Lime, 4)
                .WriteInt32(1, 19).WriteInt32(2, 19).WriteInt32(3, 19).WriteInt32(4, 19).WriteInt32(5, 19);
            // One bag with one emerald reward; the true flag adds a limit of 4.
            w.WriteInt32(1, 10).WriteInt32(0, 10).WriteString("Bag", 5).WriteInt32(0, 7).WriteInt32(1, 6)
                .WriteString("minecraft:emerald", 16).WriteInt32(1, 16).WriteInt32(0, 16).WriteNBT(null)
                .WriteBoolean(true).WriteInt32(4, 10);
            return w.ToArray();
        }
    }
}
