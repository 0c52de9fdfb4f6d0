/*
 * Talks to a device over a serial port. A port is accepted only when the device answers the "#I"
 * command with the identifier PAX1 or PAX2. That answer also decides the transfer mode for byte
 * arrays. open first retries the last working port, which is static and shared by all instances,
 * then probes every port the system lists. Any send or read error other than a read timeout closes
 * the port, and later calls then return false or -1 without touching the hardware.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace DevX85
{
    class PAX
    {
        SerialPort sp;
        public static String lastPort = "";
        bool wait = false;
        int version = 0;
        bool isopen=false;
        public String PortName {
            get { return lastPort; }
            set { lastPort = value; }
        }
        public bool isOpen
        {
            get { return isopen;  }
        }
        public PAX()
        {
            // The port is only configured here; tryToOpen sets the real name and baud rate before
            // opening.
            sp = new SerialPort("COM1", Globals.project.Baudrate, Parity.None, 8, StopBits.One);
        }
        public bool tryToOpen(String PortName)
        {
            close(); //otevřený port při testování připojení zavřu
            try
            {
                // Reset first so that a failed probe never leaves the previous device version in
                // place.
                version = -1;
                sp.PortName=PortName;
                sp.BaudRate = Globals.project.Baudrate;
                // With a 100 ms timeout, a port with no device throws TimeoutException in
                // ReadChar, and the catch closes it.
                sp.ReadTimeout = 100;
                sp.Open();  // vypadne, když nejde otevřít

                sp.Write("#I");
                // The device first echoes the two command characters, which are discarded before
                // the four identifier characters are read.
                sp.ReadChar();
                sp.ReadChar(); // vrátí vyslané znaky #I

                char[] c = new char[4];
                for (int i = 0; i < 4; ++i)
                    c[i] = (char)sp.ReadChar();
 
                String s = new String(c);
                if (s.CompareTo("PAX1") == 0)
                {
                    lastPort = PortName;
                    isopen = true;
                    version = 1;
                }
                else if (s.CompareTo("PAX2") == 0)
                {
                    lastPort = PortName;
                    isopen = true;
                    version = 2;
                }
                else
                    close();
            }
            catch (Exception e)
            {
                close();
            }
            return isopen;
        }
        public bool open()
        {
            // The remembered port is tried first. Only if it fails are the system ports probed in
            // order, and the first one that answers is kept.
            if (!tryToOpen(lastPort))
            {
                foreach (String p in SerialPort.GetPortNames())
                if (tryToOpen(p))
                {
                    lastPort = p;
                    break;
                }
            }
            return isopen;
        }
        public void close()
        {
            // The flag is cleared even when Close throws, so the object never reports an open port
            // after this call.
            if (isopen || sp.IsOpen)
            {
                try
                {
                    sp.Close();
                }
                catch (Exception e) {}
            }
            isopen = false;
        }
        public bool send(Byte b)
        {
            bool ok = true;
            if (isopen)
                try
                {
                    // A write that stalls for 5 s throws and closes the port, so every later send
                    // returns false at once.
                    sp.WriteTimeout = 5000;
                    // vypadne, když se během operace ztratí kontakt
                    sp.Write(new byte[]{b}, 0, 1); 
                }
                catch (Exception e)
                {
                    ok = false;
                    close();
                }
            else
                ok = false;

            return ok;
        }
        public bool send(String s)
        {
            bool ok = true;
            
            if (isopen)
            {
                // Each character is sent as its low byte only. The result is false when any byte
                // failed.
                for(int i = 0; i < s.Length; ++i)
                {
                    char b = s[i];
                    ok &= send((Byte)b);
                }
                // When wait is set, up to 500 ms is spent reading one byte, and the value is
                // discarded.
                if (wait)
                    getByte(500);
                wait = false;
            } 
            else
                ok = false;
            return ok;
        }
        // čtení jednoho bytu s timeoutem
        // při neúspěchu vrací -1
        public int getByte(int timeOut)
        {
            // Timeouts below 50 ms are raised, so getByte(10) waits 50 ms.
            if (timeOut < 50)
                timeOut = 50;
            sp.ReadTimeout = timeOut;
            int b = -1;
            if (isopen)
                try
                {
                    b = sp.ReadByte(); // vypadne, když se během operace ztratí kontakt
                }
                catch (TimeoutException t) { b = -1; }
                
                catch (Exception e) { close(); b = -1; }
            return b;
        }
        public bool send(Byte[] data)
        {
            bool ok = true;
            if (isopen)
            {
                if (version == 1)
                {
                    foreach (byte b in data)
                    {
                        ok &= send(b);
                        Application.DoEvents();  // musí, aby stíhal USB a COM vyvolávat přijímanou obsluhu (jinak se rozsype)
                    }
                    if (wait)
                        getByte(500);
                    wait = false;
                }
                else if (version == 2)
                {
                    int i=0;
                    foreach (byte b in data)
                    {
                        ok &= send(b);
                        Application.DoEvents();  // musí, aby stíhal USB a COM vyvolávat přijímanou obsluhu (jinak se rozsype)
                        ++i;
                        // Version 2 waits up to 500 ms for one byte after every 128 bytes and
                        // ignores its value. A 300-byte array pauses after bytes 128 and 256, not
                        // after the last 44.
                        if (i == 128)
                        {
                            getByte(500);
                            i = 0;
                        }
                    }
                }
            }
            else
            {
                ok = false;

            }

            return ok;
        }
       
        public bool sendTape(byte[] data)
        {
            return true;
        }
        public bool jump(UInt16 address)
        {
            return true;
        }
        /// <summary>
        /// Replaces the combo box items with the port names the system reports now.
        /// </summary>
        public static bool fill(ComboBox cb)
        {
            String[] ports = SerialPort.GetPortNames();
            bool found = false;

            cb.Items.Clear();
            foreach (String s in ports)
                cb.Items.Add(s);

            return found;
        }
    }
}
