// Stand-in for the PMD 85 emulator ePMD85 (and eX85): a headless Intel 8080 with the debug link that dePMD85.Debugger drives over stdin/stdout.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ePMD85
{
    /// <summary>
    /// Only the 8080 and its memory are emulated, with no display, keyboard, tape or sound, unlike
    /// ePMD85, which emulates the whole PMD 85 computer.
    /// </summary>
    static class Program
    {
        const int CY = 1, PF = 4, AC = 0x10, ZF = 0x40, SF = 0x80;
        static byte[] mem = new byte[0x10000];
        static int[] r = new int[8]; // B C D E H L (M) A
        static int pc, sp, f = 2, wbp = -1, overTarget = -1;
        static bool ei, halted, wbpHit;
        static uint cycles, elapsed;
        static bool[] bp = new bool[0x10000];
        static string mode; // null = paused, "run", "step"
        static BlockingCollection<string> cmds = new BlockingCollection<string>();

        static int Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Every other command-line argument is skipped without effect, unlike the
                // emulator, which accepts further options.
                if (args[i] != "-memory:" && args[i] != "-mgf:") continue;
                string file = args[++i];
                byte[] d = File.ReadAllBytes(file);
                if (args[i - 1] == "-memory:") { Array.Copy(d, mem, Math.Min(d.Length, 0x10000)); pc = 0; continue; }
                if (Path.GetExtension(file).ToLower() == ".ptp")
                {
                    // PTP records (16-bit length, low byte first) joined give the PMD layout.
                    var flat = new List<byte>();
                    for (int p = 0; p + 2 <= d.Length; p += 2 + (d[p] | d[p + 1] << 8)) flat.AddRange(d.Skip(p + 2).Take(d[p] | d[p + 1] << 8));
                    d = flat.ToArray();
                }
                // 48 lead-in bytes, then number, prompt, start, length - 1, name (8), CRC; data from 63.
                pc = d[50] | d[51] << 8;
                Array.Copy(d, 63, mem, pc, Math.Min((d[52] | d[53] << 8) + 1, d.Length - 63));
            }
            var o = new StreamWriter(Console.OpenStandardOutput(), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
            Console.SetOut(o);
            o.WriteLine("rom 8000 8FFF");
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) cmds.Add(l); cmds.CompleteAdding(); }) { IsBackground = true }.Start();
            bool first = false;
            for (int n = 0; ; n++)
            {
                if (mode == null || (n & 1023) == 0)
                {
                    string c;
                    if (cmds.TryTake(out c, mode == null ? -1 : 0))
                    {
                        if (!command(c, ref first)) break;
                        continue;
                    }
                    if (cmds.IsCompleted) break;
                }
                if (!first && (bp[pc] || pc == overTarget)) { pause(); continue; }
                first = halted = wbpHit = false;
                uint t = (uint)exec();
                cycles += t;
                elapsed += t;
                if (mode == "step" || halted || wbpHit) pause();
            }
            try { o.WriteLine("exit"); } catch (IOException) { } // the IDE may be gone already
            return 0;
        }

        static int hex(string s) { return s.StartsWith("-") ? -1 : Convert.ToInt32(s, 16); }

        static bool command(string c, ref bool first)
        {
            var p = c.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) return true;
            switch (p[0])
            {
                case "quit": return false;
                case "bp":
                    Array.Clear(bp, 0, bp.Length);
                    foreach (var a in p.Skip(1)) bp[hex(a) & 0xffff] = true;
                    break;
                case "wbp": wbp = hex(p[1]); break;
                case "poke": mem[hex(p[1]) & 0xffff] = (byte)hex(p[2]); break;
                case "set":
                    if (mode != null) break;
                    pc = hex(p[1]) & 0xffff; sp = hex(p[2]) & 0xffff;
                    setRp(0, hex(p[3])); setRp(1, hex(p[4])); setRp(2, hex(p[5]));
                    r[7] = hex(p[6]) & 0xff; f = hex(p[7]) & 0xd7 | 2; ei = p[8] == "1";
                    break;
                case "run":
                case "step":
                case "over":
                    if (mode != null) break;
                    mode = p[0] == "run" ? "run" : "step";
                    int op = mem[pc];
                    if (p[0] == "over" && ((op & 0xcf) == 0xcd || (op & 0xc7) == 0xc4 || (op & 0xc7) == 0xc7))
                    {
                        mode = "run";
                        overTarget = (pc + ((op & 0xc7) == 0xc7 ? 1 : 3)) & 0xffff;
                    }
                    first = true;
                    elapsed = 0;
                    Console.WriteLine("run");
                    break;
            }
            return true;
        }

        static void pause()
        {
            mode = null;
            overTarget = -1;
            Console.WriteLine("pause {0:X4} {1:X4} {2:X4} {3:X4} {4:X4} {5:X2} {6:X2} {7} {8} {9}", pc, sp, rp(0), rp(1), rp(2), r[7], f, ei ? 1 : 0, cycles, elapsed);
            var sb = new StringBuilder("mem ", 4 + 0x20000);
            foreach (byte b in mem) sb.Append(b.ToString("X2"));
            Console.WriteLine(sb.ToString());
        }

        static int rd(int a) { return mem[a & 0xffff]; }
        static void wr(int a, int v)
        {
            a &= 0xffff;
            if (a == wbp) wbpHit = true;
            // Writes into 8000–8FFF are dropped as ROM, but nothing ever loads that range, so it
            // reads as zeros unless a loaded image fills it, unlike the emulator, which holds the
            // PMD 85 monitor there.
            if (a < 0x8000 || a > 0x8fff) mem[a] = (byte)v;
        }
        static int fetch() { int v = mem[pc]; pc = (pc + 1) & 0xffff; return v; }
        static int fetch16() { int v = fetch(); return v | fetch() << 8; }
        static int get(int i) { return i == 6 ? rd(rp(2)) : r[i]; }
        static void set(int i, int v) { if (i == 6) wr(rp(2), v); else r[i] = v & 0xff; }
        static int rp(int i) { return i == 3 ? sp : r[i * 2] << 8 | r[i * 2 + 1]; }
        static void setRp(int i, int v)
        {
            v &= 0xffff;
            if (i == 3) sp = v; else { r[i * 2] = v >> 8; r[i * 2 + 1] = v & 0xff; }
        }
        static void push(int v) { sp = (sp - 2) & 0xffff; wr(sp + 1, v >> 8); wr(sp, v); }
        static int pop() { int v = rd(sp) | rd(sp + 1) << 8; sp = (sp + 2) & 0xffff; return v; }

        static int szp(int v)
        {
            v &= 0xff;
            int p = v ^ v >> 4; p ^= p >> 2; p ^= p >> 1;
            return (v & SF) | (v == 0 ? ZF : 0) | ((p & 1) == 0 ? PF : 0) | 2;
        }

        /// <summary>ADD ADC SUB SBB ANA XRA ORA CMP; subtraction adds the complement, so AC is the carry out of bit 3 and CY the borrow.</summary>
        static void alu(int op, int b)
        {
            int a = r[7], c = op == 1 || op == 3 ? f & CY : 0, res;
            switch (op)
            {
                case 0: case 1:
                    res = a + b + c;
                    f = szp(res) | res >> 8 | ((a & 15) + (b & 15) + c > 15 ? AC : 0);
                    break;
                case 4: res = a & b; f = szp(res) | ((a | b) & 8) << 1; break;
                case 5: res = a ^ b; f = szp(res); break;
                case 6: res = a | b; f = szp(res); break;
                default:
                    res = a - b - c;
                    f = szp(res) | (res < 0 ? CY : 0) | ((a & 15) + (~b & 15) + 1 - c > 15 ? AC : 0);
                    break;
            }
            if (op != 7) r[7] = res & 0xff;
        }

        static bool cond(int cc)
        {
            int mask = new[] { ZF, CY, PF, SF }[cc >> 1];
            return ((f & mask) != 0) == ((cc & 1) != 0);
        }

        /// <summary>Executes one instruction and returns its clock cycles.</summary>
        static int exec()
        {
            int op = fetch(), d = op >> 3 & 7, s = op & 7, p = op >> 4 & 3, t, v;
            if (op == 0x76) { pc = (pc - 1) & 0xffff; halted = true; return 7; }
            switch (op >> 6)
            {
                case 1: set(d, get(s)); return d == 6 || s == 6 ? 7 : 5;
                case 2: alu(d, get(s)); return s == 6 ? 7 : 4;
                case 0:
                    switch (s)
                    {
                        case 0: return 4;
                        case 1:
                            if ((op & 8) == 0) { setRp(p, fetch16()); return 10; }
                            v = rp(2) + rp(p);
                            f = f & ~CY | v >> 16;
                            setRp(2, v);
                            return 10;
                        case 2:
                            switch (d)
                            {
                                case 0: case 2: wr(rp(p), r[7]); return 7;
                                case 1: case 3: r[7] = rd(rp(p)); return 7;
                                case 4: t = fetch16(); wr(t, r[5]); wr(t + 1, r[4]); return 16;
                                case 5: t = fetch16(); r[5] = rd(t); r[4] = rd(t + 1); return 16;
                                case 6: wr(fetch16(), r[7]); return 13;
                                default: r[7] = rd(fetch16()); return 13;
                            }
                        case 3: setRp(p, rp(p) + ((op & 8) == 0 ? 1 : -1)); return 5;
                        case 4:
                            v = (get(d) + 1) & 0xff; set(d, v);
                            f = f & CY | szp(v) | ((v & 15) == 0 ? AC : 0);
                            return d == 6 ? 10 : 5;
                        case 5:
                            v = (get(d) - 1) & 0xff; set(d, v);
                            f = f & CY | szp(v) | ((v & 15) != 15 ? AC : 0);
                            return d == 6 ? 10 : 5;
                        case 6: set(d, fetch()); return d == 6 ? 10 : 7;
                        default:
                            int a = r[7];
                            switch (d)
                            {
                                case 0: r[7] = (a << 1 | a >> 7) & 0xff; f = f & ~CY | a >> 7; break;
                                case 1: r[7] = (a >> 1 | a << 7) & 0xff; f = f & ~CY | a & 1; break;
                                case 2: r[7] = (a << 1 | f & CY) & 0xff; f = f & ~CY | a >> 7; break;
                                case 3: r[7] = a >> 1 | (f & CY) << 7; f = f & ~CY | a & 1; break;
                                case 4:
                                    int add = 0, c = f & CY;
                                    if ((f & AC) != 0 || (a & 15) > 9) add = 6;
                                    if (c != 0 || a >> 4 > 9 || (a >> 4 >= 9 && (a & 15) > 9)) { add |= 0x60; c = 1; }
                                    alu(0, add);
                                    f = f & ~CY | c;
                                    break;
                                case 5: r[7] = a ^ 0xff; break;
                                case 6: f |= CY; break;
                                default: f ^= CY; break;
                            }
                            return 4;
                    }
                default:
                    switch (s)
                    {
                        case 0: if (cond(d)) { pc = pop(); return 11; } return 5;
                        case 1:
                            if ((op & 8) == 0)
                            {
                                v = pop();
                                if (p == 3) { r[7] = v >> 8; f = v & 0xd7 | 2; } else setRp(p, v);
                                return 10;
                            }
                            if (p < 2) { pc = pop(); return 10; }
                            if (p == 2) pc = rp(2); else sp = rp(2);
                            return 5;
                        case 2: t = fetch16(); if (cond(d)) pc = t; return 10;
                        case 3:
                            switch (d)
                            {
                                case 0: case 1: pc = fetch16(); return 10;
                                // OUT only skips its port byte, and IN below gives 0xFF for every
                                // port, unlike the emulator, whose ports reach the emulated
                                // keyboard and other devices.
                                case 2: fetch(); return 10;
                                case 3: fetch(); r[7] = 0xff; return 10;
                                case 4: v = pop(); push(rp(2)); setRp(2, v); return 18;
                                case 5: v = rp(1); setRp(1, rp(2)); setRp(2, v); return 4;
                                default: ei = d == 7; return 4;
                            }
                        case 4: t = fetch16(); if (cond(d)) { push(pc); pc = t; return 17; } return 11;
                        case 5:
                            if ((op & 8) == 0) { push(p == 3 ? r[7] << 8 | f : rp(p)); return 11; }
                            t = fetch16(); push(pc); pc = t; return 17;
                        case 6: alu(d, fetch()); return 7;
                        default: push(pc); pc = op & 0x38; return 11;
                    }
            }
        }
    }
}
