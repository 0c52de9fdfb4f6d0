// Stand-in for asw of the Macroassembler AS: a two-pass Intel 8080 assembler for the AS syntax that DevX85 projects use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace asw
{
    /// <summary>
    /// Runs exactly two passes and assembles Intel 8080 code only, unlike AS, which repeats passes
    /// while symbol values keep changing and supports many processors.
    /// </summary>
    class AsmError : Exception { public AsmError(string m) : base(m) { } }

    class Program
    {
        // Instruction kinds: 0 none, 1 reg<<3, 2 reg, 3 MOV, 4 MVI, 5 imm8, 6 imm16, 7 LXI, 8 pair, 9 PUSH/POP, 10 LDAX/STAX, 11 RST.
        static readonly string[] table = {
            "NOP:00 RLC:07 RRC:0F RAL:17 RAR:1F DAA:27 CMA:2F STC:37 CMC:3F HLT:76 RNZ:C0 RZ:C8 RNC:D0 RC:D8 RPO:E0 RPE:E8 RP:F0 RM:F8 RET:C9 XTHL:E3 PCHL:E9 XCHG:EB SPHL:F9 DI:F3 EI:FB",
            "INR:04 DCR:05", "ADD:80 ADC:88 SUB:90 SBB:98 ANA:A0 XRA:A8 ORA:B0 CMP:B8", "MOV:40", "MVI:06",
            "ADI:C6 ACI:CE SUI:D6 SBI:DE ANI:E6 XRI:EE ORI:F6 CPI:FE IN:DB OUT:D3",
            "LDA:3A STA:32 LHLD:2A SHLD:22 JMP:C3 JNZ:C2 JZ:CA JNC:D2 JC:DA JPO:E2 JPE:EA JP:F2 JM:FA CALL:CD CNZ:C4 CZ:CC CNC:D4 CC:DC CPO:E4 CPE:EC CP:F4 CM:FC",
            "LXI:01", "DAD:09 INX:03 DCX:0B", "PUSH:C5 POP:C1", "LDAX:0A STAX:02", "RST:C7" };
        static readonly int[] operands = { 0, 1, 1, 2, 2, 1, 1, 2, 1, 1, 1, 1 };
        static Dictionary<string, int[]> ops = new Dictionary<string, int[]>();

        static Dictionary<string, int> sym = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> defined = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static byte[] mem;
        static bool[] used;
        static int pc, lineStart, firstAddr, pass, errors;
        static bool ended;
        static List<string> incDirs = new List<string>();
        static List<KeyValuePair<string, List<int[]>>> map = new List<KeyValuePair<string, List<int[]>>>();

        static int Main(string[] args)
        {
            for (int k = 0; k < table.Length; k++)
                foreach (string e in table[k].Split(' '))
                    ops[e.Substring(0, e.IndexOf(':'))] = new[] { Convert.ToInt32(e.Substring(e.IndexOf(':') + 1), 16), k };
            string src = null, outp = null;
            bool g = false;
            var defs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "-o": outp = args[++i]; break;
                    case "-i": incDirs.Add(args[++i]); break;
                    // The processor name after -cpu is skipped and has no effect, unlike asw,
                    // which selects the target processor from it.
                    case "-cpu": i++; break;
                    case "-d": defs.AddRange(args[++i].Split(',')); break;
                    case "-g": g = true; break;
                    default: if (!args[i].StartsWith("-")) src = args[i]; break;
                }
            }
            if (src == null || !File.Exists(src))
            {
                Console.Error.WriteLine("soubor nenalezen: " + src);
                return 1;
            }
            if (outp == null) outp = Path.ChangeExtension(src, ".p");
            for (pass = 1; pass <= 2; pass++)
            {
                pc = 0; ended = false; mem = new byte[65536]; used = new bool[65536];
                defined.Clear();
                foreach (string d in defs)
                {
                    int e = d.IndexOf('=');
                    define(e < 0 ? d : d.Substring(0, e), e < 0 ? 1 : eval(d.Substring(e + 1)), true);
                }
                assembleFile(src, src);
            }
            if (errors > 0) return 1;

            // The .p file written below is a bare list of (start, length, bytes) records, unlike
            // the code file of AS, which begins with a magic word and gives each record a header
            // with processor, segment and granularity fields.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outp)));
            // .p file: records of (int start, int length, bytes), one per run of used addresses.
            using (var w = new BinaryWriter(File.Create(outp)))
                for (int a = 0; a < 65536; a++)
                {
                    if (!used[a]) continue;
                    int b = a;
                    while (b < 65536 && used[b]) b++;
                    w.Write(a); w.Write(b - a); w.Write(mem, a, b - a);
                    a = b;
                }
            if (g)
            {
                var sb = new StringBuilder("Segment CODE\n");
                foreach (var f in map)
                {
                    sb.Append("File " + f.Key + "\n");
                    for (int k = 0; k < f.Value.Count; k++)
                        sb.AppendFormat("{0,6}:{1:X4}{2}", f.Value[k][0], f.Value[k][1], k % 5 == 4 || k == f.Value.Count - 1 ? "\n" : "");
                }
                File.WriteAllText(Path.ChangeExtension(outp, ".map"), sb.ToString());
            }
            return 0;
        }

        static void report(string file, int line, string text)
        {
            if (pass < 2) return;
            errors++;
            Console.Error.WriteLine("> > >{0}({1}): error: {2}", file, line, text);
        }

        static void assembleFile(string path, string name)
        {
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length && !ended; i++)
            {
                firstAddr = -1;
                lineStart = pc;
                try { line(lines[i], path); }
                catch (AsmError e) { report(name, i + 1, e.Message); }
                if (pass == 2 && firstAddr >= 0)
                {
                    var f = map.FirstOrDefault(m => m.Key == name);
                    if (f.Key == null) map.Add(f = new KeyValuePair<string, List<int[]>>(name, new List<int[]>()));
                    f.Value.Add(new[] { i + 1, firstAddr });
                }
            }
        }

        // First word of s (up to white space, or a colon included); s keeps the trimmed rest.
        static string head(ref string s)
        {
            int k = 0;
            while (k < s.Length && !char.IsWhiteSpace(s[k]) && s[k] != ':') k++;
            if (k < s.Length && s[k] == ':') k++;
            string w = s.Substring(0, k);
            s = s.Substring(k).Trim();
            return w;
        }

        // Splits at commas (or finds the comment when stopAtComment) outside quotes.
        static List<string> split(string s, bool stopAtComment = false)
        {
            var r = new List<string>();
            var sb = new StringBuilder();
            char q = '\0';
            foreach (char c in s)
            {
                if (q != '\0') { if (c == q) q = '\0'; }
                else if (c == '"' || c == '\'') q = c;
                else if (c == ';' && stopAtComment) break;
                else if (c == ',' && !stopAtComment) { r.Add(sb.ToString().Trim()); sb.Clear(); continue; }
                sb.Append(c);
            }
            r.Add(stopAtComment ? sb.ToString() : sb.ToString().Trim());
            return r;
        }

        static void line(string s, string path)
        {
            s = split(s, true)[0].TrimEnd();
            string t = s.TrimStart();
            if (t.Length == 0) return;
            string w = head(ref t), label = null;
            if (w.EndsWith(":") || !char.IsWhiteSpace(s[0]))
            {
                label = w.TrimEnd(':');
                w = head(ref t);
            }
            else
            {
                string t2 = t, w2 = head(ref t2).ToUpperInvariant();
                if (w2 == "EQU" || w2 == "SET") { label = w; w = w2; t = t2; }
            }
            string op = w.ToUpperInvariant();
            if (op == "EQU" || op == "SET")
            {
                if (label == null) throw new AsmError("chybí jméno symbolu");
                define(label, eval(t), op == "SET");
                return;
            }
            if (label != null) define(label, pc, false);
            var a = t.Length == 0 ? new List<string>() : split(t);
            switch (op)
            {
                case "": return;
                // The CPU directive is accepted and ignored, unlike AS, which switches the
                // instruction set with it.
                case "CPU": return;
                case "END": ended = true; return;
                case "ORG": pc = eval(t); return;
                case "DS": pc += eval(t); return;
                case "DB":
                    foreach (string x in a)
                        if (x.Length >= 2 && (x[0] == '"' || x[0] == '\'') && x[x.Length - 1] == x[0] && x.IndexOf(x[0], 1) == x.Length - 1)
                            foreach (char c in x.Substring(1, x.Length - 2)) emit(c);
                        else emit(val8(x));
                    return;
                case "DW":
                    foreach (string x in a) emit16(x);
                    return;
                case "INCLUDE":
                    string inc = find(unquote(t), path);
                    assembleFile(inc, rel(inc));
                    firstAddr = -1;
                    return;
                case "BINCLUDE":
                    byte[] data = File.ReadAllBytes(find(unquote(a[0]), path));
                    int off = a.Count > 1 ? eval(a[1]) : 0;
                    int len = a.Count > 2 ? eval(a[2]) : data.Length - off;
                    for (int k = 0; k < len; k++) emit(data[off + k]);
                    return;
            }
            int[] o;
            // Any mnemonic missing from the table, including AS directives such as IF, MACRO or
            // ALIGN, ends up here as an unknown instruction, unlike AS, which supports conditional
            // assembly and macros.
            if (!ops.TryGetValue(op, out o)) throw new AsmError("neznámá instrukce: " + w);
            int kind = o[1];
            if (a.Count != operands[kind]) throw new AsmError("chybný počet operandů: " + w);
            switch (kind)
            {
                case 0: emit(o[0]); break;
                case 1: emit(o[0] + reg(a[0]) * 8); break;
                case 2: emit(o[0] + reg(a[0])); break;
                case 3:
                    int d = reg(a[0]), r = reg(a[1]);
                    if (d == 6 && r == 6) throw new AsmError("MOV M,M není povoleno");
                    emit(0x40 + d * 8 + r);
                    break;
                case 4: emit(o[0] + reg(a[0]) * 8); emit(val8(a[1])); break;
                case 5: emit(o[0]); emit(val8(a[0])); break;
                case 6: emit(o[0]); emit16(a[0]); break;
                case 7: emit(o[0] + pair(a[0], "B D H SP")); emit16(a[1]); break;
                case 8: emit(o[0] + pair(a[0], "B D H SP")); break;
                case 9: emit(o[0] + pair(a[0], "B D H PSW")); break;
                case 10: emit(o[0] + pair(a[0], "B D")); break;
                case 11:
                    int n = eval(a[0]);
                    if (n < 0 || n > 7) throw new AsmError("RST musí být 0 až 7");
                    emit(o[0] + n * 8);
                    break;
            }
        }

        static int reg(string x)
        {
            int r = Array.IndexOf(new[] { "B", "C", "D", "E", "H", "L", "M", "A" }, x.ToUpperInvariant());
            if (r < 0) throw new AsmError("očekáván registr: " + x);
            return r;
        }

        static int pair(string x, string names)
        {
            int r = Array.IndexOf(names.Split(' '), x.ToUpperInvariant());
            if (r < 0) throw new AsmError("očekáván registrový pár: " + x);
            return r * 16;
        }

        static string unquote(string x)
        {
            x = x.Trim();
            return x.Length >= 2 && (x[0] == '"' || x[0] == '\'') ? x.Substring(1, x.Length - 2) : x;
        }

        // An included file is looked up as given, beside the including file and in the -i folders.
        static string find(string f, string from)
        {
            foreach (string d in new[] { "", Path.GetDirectoryName(from) }.Concat(incDirs))
                if (File.Exists(Path.Combine(d, f))) return Path.Combine(d, f);
            throw new AsmError("soubor nenalezen: " + f);
        }

        // The name printed in messages and the map: relative to the working directory when inside it.
        static string rel(string p)
        {
            string cwd = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
            p = Path.GetFullPath(p);
            return p.StartsWith(cwd) ? p.Substring(cwd.Length) : p;
        }

        static void define(string n, int v, bool set)
        {
            if (!set && defined.Contains(n)) throw new AsmError("symbol definován vícekrát: " + n);
            defined.Add(n);
            sym[n] = v;
        }

        static void emit(int b)
        {
            if (firstAddr < 0) firstAddr = pc & 0xFFFF;
            mem[pc & 0xFFFF] = (byte)b;
            used[pc & 0xFFFF] = true;
            pc++;
        }

        static int val8(string x)
        {
            int v = eval(x);
            if (v < -128 || v > 255) throw new AsmError("hodnota mimo rozsah: " + x);
            return v;
        }

        static void emit16(string x)
        {
            int v = eval(x);
            if (v < -32768 || v > 65535) throw new AsmError("hodnota mimo rozsah: " + x);
            emit(v); emit(v >> 8);
        }

        // Expressions: + - * / ( ), unary -, numbers 12 0FFh 0xFF $FF 'A', symbols and $.
        static string ex;
        static int ep;

        static int eval(string s)
        {
            ex = s; ep = 0;
            int v = sum();
            skip();
            if (ep < ex.Length) throw new AsmError("chybný výraz: " + s);
            return v;
        }

        static void skip() { while (ep < ex.Length && char.IsWhiteSpace(ex[ep])) ep++; }
        static bool at(char c) { skip(); if (ep < ex.Length && ex[ep] == c) { ep++; return true; } return false; }

        static int sum()
        {
            int v = prod();
            while (true)
                if (at('+')) v += prod();
                else if (at('-')) v -= prod();
                else return v;
        }

        static int prod()
        {
            int v = unary();
            while (true)
                if (at('*')) v *= unary();
                else if (at('/'))
                {
                    int d = unary();
                    if (d == 0) throw new AsmError("dělení nulou");
                    v /= d;
                }
                else return v;
        }

        static int unary()
        {
            if (at('-')) return -unary();
            if (at('+')) return unary();
            if (at('('))
            {
                int v = sum();
                if (!at(')')) throw new AsmError("chybí ): " + ex);
                return v;
            }
            skip();
            if (ep >= ex.Length) throw new AsmError("chybný výraz: " + ex);
            char c = ex[ep];
            if (c == '\'' || c == '"')
            {
                int end = ex.IndexOf(c, ep + 1);
                if (end <= ep + 1) throw new AsmError("chybný znak: " + ex);
                int v = 0;
                foreach (char ch in ex.Substring(ep + 1, end - ep - 1)) v = v * 256 + (byte)ch;
                ep = end + 1;
                return v;
            }
            int st = ep;
            if (c == '$') ep++;
            while (ep < ex.Length && (char.IsLetterOrDigit(ex[ep]) || "_.@?".IndexOf(ex[ep]) >= 0)) ep++;
            string tok = ex.Substring(st, ep - st).ToUpperInvariant();
            if (tok == "$") return lineStart;
            int n;
            bool hex = tok.StartsWith("$") || tok.StartsWith("0X") || (char.IsDigit(c) && tok.EndsWith("H"));
            string digits = tok.StartsWith("$") ? tok.Substring(1) : tok.StartsWith("0X") ? tok.Substring(2) : hex ? tok.Substring(0, tok.Length - 1) : tok;
            if (c == '$' || char.IsDigit(c))
            {
                if (!int.TryParse(digits, hex ? System.Globalization.NumberStyles.AllowHexSpecifier : System.Globalization.NumberStyles.None, null, out n))
                    throw new AsmError("chybné číslo: " + tok);
                return n;
            }
            if (tok.Length == 0) throw new AsmError("chybný výraz: " + ex);
            if (sym.TryGetValue(tok, out n)) return n;
            if (pass == 2) throw new AsmError("nedefinovaný symbol: " + ex.Substring(st, ep - st));
            return 0;
        }
    }
}
