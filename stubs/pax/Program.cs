// Stand-in for the PAX serial loader device of the PMD 85: talks on stdin/stdout, joined to a pty by socat.
using System;
using System.IO;

namespace pax
{
    class Program
    {
        static Stream inp = Console.OpenStandardInput(), outp = Console.OpenStandardOutput();

        static int Get()
        {
            int b = inp.ReadByte();
            if (b < 0) Environment.Exit(0);
            return b;
        }

        static void Put(params byte[] b)
        {
            outp.Write(b, 0, b.Length);
            outp.Flush();
        }

        // pax.exe <file>: "#I" -> "#IPAX2"; "#L" 0 0 lo hi data chk -> ack after every 128 data bytes, own XOR;
        // "#J" 0 0 -> the received program is written to <file>
        static void Main(string[] args)
        {
            byte[] prog = new byte[0];
            while (true)
            {
                if (Get() != '#') continue;
                int c = Get();
                if (c == 'I')
                    Put((byte)'#', (byte)'I', (byte)'P', (byte)'A', (byte)'X', (byte)'2');
                else if (c == 'L')
                {
                    Get(); Get();
                    int len = Get();
                    len |= Get() << 8;
                    prog = new byte[len];
                    int x = 0;
                    for (int i = 0; i < len; ++i)
                    {
                        x ^= prog[i] = (byte)Get();
                        if ((i + 1) % 128 == 0) Put(6);
                    }
                    Get();
                    Put((byte)x);
                }
                else if (c == 'J')
                {
                    Get(); Get();
                    File.WriteAllBytes(args[0], prog);
                }
            }
        }
    }
}
