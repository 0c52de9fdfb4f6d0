// Stand-in for p2bin of the Macroassembler AS: turns the .p file of the asw stand-in into a binary image.
using System;
using System.IO;

namespace p2bin
{
    class Program
    {
        // p2bin "<in.p>" "<out.bin>" -l <fill> -r $-$ : bytes from the lowest to the highest address used, gaps filled.
        static int Main(string[] args)
        {
            string inp = null, outp = null;
            int fill = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-l") fill = num(args[++i]);
                else if (args[i] == "-r") i++;
                else if (inp == null) inp = args[i];
                else outp = args[i];
            }
            if (outp == null) outp = Path.ChangeExtension(inp, ".bin");
            byte[] mem = new byte[65536];
            for (int i = 0; i < mem.Length; i++) mem[i] = (byte)fill;
            int lo = 65536, hi = 0;
            using (var r = new BinaryReader(File.OpenRead(inp)))
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    int start = r.ReadInt32(), len = r.ReadInt32();
                    r.ReadBytes(len).CopyTo(mem, start);
                    lo = Math.Min(lo, start);
                    hi = Math.Max(hi, start + len);
                }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outp)));
            using (var w = File.Create(outp))
                if (hi > lo) w.Write(mem, lo, hi - lo);
            return 0;
        }

        static int num(string s)
        {
            if (s.StartsWith("$")) return Convert.ToInt32(s.Substring(1), 16);
            if (s.StartsWith("0x") || s.StartsWith("0X")) return Convert.ToInt32(s.Substring(2), 16);
            return int.Parse(s);
        }
    }
}
