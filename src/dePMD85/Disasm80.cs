/*
 * Turns one Intel 8080 opcode and the two bytes after it into assembler text, and reports how many
 * bytes the instruction takes. Opcodes 0–63 and 192–255 come from lookup tables. A prefix on each
 * table entry says which operand bytes to append. Opcodes 64–127 and 128–191 are built from the
 * register and ALU name tables, using bit fields of the opcode.
 */
using System;
namespace dePMD85
{
    class Disasm80
    {
        /// <summary>
        /// Writes high, then low, as two hex digits each, so (0x12, 0x34) gives "1234". Both parts
        /// must be 0..255, or the nibble lookup runs past the 16-entry table.
        /// </summary>
        public static string toHex(int high, int low)
        {
            string s = "";
            s += hex[high >> 4];
            s += hex[high & 15];
            s += hex[low >> 4];
            s += hex[low & 15];
            return s;
        }
        /// <summary>
        /// Two-digit form of the same conversion; b must be 0..255.
        /// </summary>
        public static string toHex(int b)
        {
            string s = "";
            s += hex[b >> 4];
            s += hex[b & 15];
            return s;
        }
        /// <summary>
        /// ins is the opcode, and b1 and b2 are the next two bytes. length ends as 1, 2 or 3, so a
        /// caller can step to the next instruction. HLT (118) is tested before the MOV range
        /// because it sits where MOV M,M would be.
        /// </summary>
        public static string getInstructionName(int ins, int b1, int b2, out int length)
        {
            length = 1;
            string s;
            if ((ins < 64) || (ins >= 192))
            {
                if (ins < 64)
                {
                    s = iname64[ins];
                }
                else
                {
                    s = iname192[ins - 192];
                }

                // A leading '#' marks an 8-bit immediate. The marker is stripped and b1 appended,
                // so 0x06 with b1 = 0x3F gives "MVI  B,3F" and length 2.
                if (s.StartsWith("#"))
                {
                    s = s.Substring(1);
                    s += toHex(b1);
                    length = 2;
                };
                // A leading '$' marks a 16-bit operand stored low byte first, so b2 is printed
                // before b1. 0xC3 with b1 = 0x00 and b2 = 0x80 gives "JMP  8000" and length 3.
                if (s.StartsWith("$"))
                {
                    s = s.Substring(1);
                    s += toHex(b2, b1);
                    length = 3;
                };
                return s;
            };
            if (ins == 118) return "HLT";

            if ((ins > 63) && (ins < 128))
            { //MOV
                return "MOV  " + reg[(ins >> 3) & 7] + "," + reg[ins & 7];
            };
            if (ins < 192)
            {
                // For 128..191, bits 5–3 choose the ALU operation and bits 2–0 the register
                // operand. So 0x80 gives "ADD  B" and 0xBF gives "CMP  A".
                s = ialu[(ins >> 3) & 7];
                return s + reg[ins & 7];
            };

            return "Co???";
        }

        /// <summary>
        /// Names for opcodes 0..63 in opcode order. A '#' or '$' prefix marks a one- or two-byte
        /// operand, and opcodes with no instruction show as "???".
        /// </summary>
        private static string[] iname64 ={"NOP"  ,      "$LXI  B,",   "STAX B"   ,   "INX  B" ,  "INR  B",   "DCR  B", "#MVI  B,",   "RLC"            ,     "??? 0x08",
                                       "DAD  B",   "LDAX B"   ,   "DCX  B" ,  "INR  C",   "DCR  C", "#MVI  C,",   "RRC",
                                     "??? 0x10",   "$LXI  D," ,   "STAX D"   ,   "INX  D" ,  "INR  D",   "DCR  D", "#MVI  D,",   "RAL",
                                     "??? 0x18",   "DAD  D",      "LDAX D"   ,   "DCX  D" ,  "INR  E",   "DCR  E", "#MVI  E,",   "RAR",
                                     "??? 0x20",   "$LXI  H,",    "$SHLD "   ,   "INX  H" ,  "INR  H",   "DCR  H", "#MVI  H,",   "DAA",
                                     "??? 0x28",   "DAD  H",      "$LHLD "   ,   "DCX  H" ,  "INR  L",   "DCR  L", "#MVI  L,",   "CMA",
                                     "??? 0x30",   "$LXI  SP,",   "$STA  "   ,   "INX  SP" , "INR  M",   "DCR  M", "#MVI  M,",   "STC",
                                     "??? 0x38",   "DAD  SP",     "$LDA  "   ,  "DCX  SP" ,  "INR  A",   "DCR  A", "#MVI  A,",   "CMC" };

        /// <summary>
        /// Names for opcodes 192..255, indexed by opcode − 192, with the same prefix convention.
        /// </summary>
        static string[] iname192 = {"RNZ" , "POP  B",   "$JNZ  " , "$JMP  ", "$CNZ  " , "PUSH B" ,    "#ADI  ",    "RST  0",
                                       "RZ" , "RET"     ,   "$JZ   " , "??? 0xCB", "$CZ  " , "$CALL ",    "#ACI  ",    "RST  1",
                                       "RNC", "POP  D",   "$JNC  " , "#OUT  " , "$CNC " , "PUSH D" ,    "#SUI  ",    "RST  2",
                                       "RC" , "??? 0xD9", "$JC   " , "#IN   " , "$CC  " , "??? 0xDD",   "#SBI  ",    "RST  3",
                                       "RPO", "POP  H",   "$JPO  " , "XTHL"    , "$CPO " , "PUSH H" ,    "#ANI  ",    "RST  4",
                                       "RPE", "PCHL"     ,   "$JPE " , "XCHG"    ,   "$CPE " , "??? 0xED",   "#XRI  ",    "RST  5",
                                       "RP" , "POP  PSW" , "$JP   " , "DI"      ,   "$CP   ", "PUSH PSW",   "#ORI  ",    "RST  6",
                                       "RM" , "SPHL"     ,   "$JM   " , "EI"      ,   "$CM " , "??? 0xFD" ,   "#CPI  ",    "RST  7"};

        static string[] ialu ={"ADD  ","ADC  ","SUB  ","SBB  ","ANA  ","XRA  ","ORA  ","CMP  "};

        /// <summary>
        /// Register order matches the 3-bit register field of the opcode; index 6 is M, the memory
        /// operand.
        /// </summary>
        static char[] reg = { 'B', 'C', 'D', 'E', 'H', 'L', 'M', 'A' };
        static char[] hex = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
    }
}
