using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace dePMD85 {
    /// <summary>
    /// Registers of the emulated 8080 at the last pause. The CPU panel edits them and the next
    /// resume sends them back to the emulator.
    /// </summary>
    public class CpuState {
        public int PC, SP, BC, DE, HL, A, PSW;
        public bool EI;
    }

    public class DebugOptions {
        /// <summary>Total T-states since the emulator started.</summary>
        public uint cycles;
    }

    /// <summary>
    /// Copy of the emulator's memory from the last pause. The index wraps to 16 bits.
    /// </summary>
    public class RAM {
        internal readonly byte[] data = new byte[0x10000];
        public byte this[int address] { get { return data[address & 0xffff]; } }
    }

    public class NoEPMDException : Exception { }

    /// <summary>
    /// Front end to the emulator (ePMD85 or eX85) started with -debug. Commands go to its
    /// standard input line by line; a reader thread parses its output (rom, pause + mem, run,
    /// exit) and calls the subscriber on that thread.
    /// </summary>
    public class Debugger {
        public IDbgEvent subscriber;
        public bool[] breakPoints = new bool[0x10000];
        public int writeBreakPoint = -1;
        public CpuState cpu = new CpuState();
        public RAM ram = new RAM();
        public DebugOptions options = new DebugOptions();
        public uint elapsedCycles;
        public bool Active { get; private set; }

        readonly string exe;
        readonly List<int[]> roms = new List<int[]>();
        Process process;
        bool paused;

        public Debugger(IDbgEvent subscriber, string emulatorExe) {
            this.subscriber = subscriber;
            exe = emulatorExe;
        }

        /// <summary>
        /// The emulator starts paused; the breakpoints are sent and then it is let run.
        /// </summary>
        public void start(string args) {
            if (!File.Exists(exe)) throw new NoEPMDException();
            process = Process.Start(new ProcessStartInfo(exe, args + " -debug") {
                UseShellExecute = false, CreateNoWindow = true,
                RedirectStandardInput = true, RedirectStandardOutput = true
            });
            process.StandardInput.AutoFlush = true;
            Active = true;
            new Thread(read) { IsBackground = true }.Start();
            ResendBP();
            send("run");
        }

        /// <summary>
        /// May be called again after the emulator has exited.
        /// </summary>
        public void stop() {
            send("quit");
        }

        public void run() { resume("run"); }
        public void step() { resume("step"); }
        public void stepOver() { resume("over"); }

        public void clearBreakPoints() {
            Array.Clear(breakPoints, 0, breakPoints.Length);
        }

        public void ResendBP() {
            send("bp" + string.Concat(Enumerable.Range(0, 0x10000).Where(a => breakPoints[a]).Select(a => " " + a.ToString("X4"))));
            send("wbp " + (writeBreakPoint < 0 ? "-1" : writeBreakPoint.ToString("X4")));
        }

        public byte readMemory(int address) {
            return ram[address];
        }

        public void writeToMemory(int address, byte value) {
            ram.data[address & 0xffff] = value;
            send(string.Format("poke {0:X4} {1:X2}", address & 0xffff, value));
        }

        public bool isRom(int address) {
            address &= 0xffff;
            return roms.Any(r => address >= r[0] && address <= r[1]);
        }

        /// <summary>
        /// The registers are sent only while paused; before the first pause the emulator keeps its
        /// own start state.
        /// </summary>
        void resume(string command) {
            ResendBP();
            if (!paused) return;
            paused = false;
            send(string.Format("set {0:X4} {1:X4} {2:X4} {3:X4} {4:X4} {5:X2} {6:X2} {7}", cpu.PC & 0xffff, cpu.SP & 0xffff,
                cpu.BC & 0xffff, cpu.DE & 0xffff, cpu.HL & 0xffff, cpu.A & 0xff, cpu.PSW & 0xff, cpu.EI ? 1 : 0));
            send(command);
        }

        void send(string line) {
            try {
                if (process != null && Active) process.StandardInput.WriteLine(line);
            } catch (IOException) { }
        }

        static int hex(string s) { return Convert.ToInt32(s, 16); }

        void read() {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && line != "exit") {
                string[] p = line.Split(' ');
                IDbgEvent s = subscriber;
                switch (p[0]) {
                    case "rom":
                        roms.Add(new[] { hex(p[1]), hex(p[2]) });
                        break;
                    case "pause":
                        cpu.PC = hex(p[1]); cpu.SP = hex(p[2]); cpu.BC = hex(p[3]); cpu.DE = hex(p[4]);
                        cpu.HL = hex(p[5]); cpu.A = hex(p[6]); cpu.PSW = hex(p[7]); cpu.EI = p[8] == "1";
                        options.cycles = uint.Parse(p[9]);
                        elapsedCycles = uint.Parse(p[10]);
                        break;
                    case "mem":
                        for (int i = 0; i < 0x10000; i++) ram.data[i] = (byte)hex(p[1].Substring(i * 2, 2));
                        paused = true;
                        if (s != null) s.OnDebugPause();
                        break;
                    case "run":
                        paused = false;
                        if (s != null) s.OnDebugRun();
                        break;
                }
            }
            Active = false;
            paused = false;
            process.WaitForExit();
            process.Dispose();
            IDbgEvent sub = subscriber;
            if (sub != null) sub.OnDebugExit();
        }
    }
}
