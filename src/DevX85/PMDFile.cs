/*
 * Builds a tape image in a memory buffer and writes it to disk only in close. writeHeader emits 48
 * sync bytes, then a 14-byte block with an 8-bit additive checksum byte. writeFile appends file
 * data while summing it into the same checksum, which is appended only when writeCRC is called.
 * Calling open again first writes out the image already being built.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DevX85
{
    class PMDFile
    {
        private PMDFile() { }
        public PMDFile(string filename)
        {
            opened = false;
            open(filename);
        }

        public void open(string filename)
        {
            // Flushes any image in progress to its old file name before switching to the new one.
            close();
            fname = filename;
            stream = new MemoryStream();
            writer = new StreamWriter(stream);
            opened = true;
        }

        public void close()
        {
            // The opened flag stops a second close, or a failed writeFile, from writing the file.
            if (!opened) return;
            File.WriteAllBytes(fname, stream.ToArray());
            opened = false;
        }

        public void clearCRC()
        {
            CRC = 0;
        }

        public void writeByte(int b)
        {
            stream.WriteByte((byte)(b & 0xFF));
        }

        public void writeByteCRC(int b)
        {
            writeByte(b);
            // The checksum is the byte sum modulo 256: 0xF0 followed by 0x20 gives 0x10.
            CRC = (byte)((CRC + b) & 0xFF);
        }

        public void writeCRC()
        {
            writeByte(CRC);
            clearCRC();
        }

        public void writeHeader(int num, char prompt, int startadr, int length, string name)
        {
            // Hlavička souboru je 16 x 0xff, 16 x 0x00, 16 x 0x55.
            for (int i = 0; i < 16; i++)
                writeByte(0xFF);
            for (int i = 0; i < 16; i++)
                writeByte(0x00);
            for (int i = 0; i < 16; i++)
                writeByte(0x55);
            clearCRC();
            writeByteCRC(num); 
            writeByteCRC(prompt);
            // Address and length are little-endian. Start 0x9000 with length 0x0100 gives 00 90 FF
            // 00, because the stored value is length - 1.
            writeByteCRC((startadr) & 0xFF);  //Filestart
            writeByteCRC((startadr >> 8) & 0xFF);
            length = length - 1;
            writeByteCRC((length) & 0xFF);   //Filestop je ve skutečnosti dvojbajt délky souboru
            writeByteCRC((length >> 8) & 0xff);
            // Padding then taking 8 characters turns "HELLO" into "HELLO   " and cuts longer names
            // to their first 8 characters.
            name += "        "; // doplnění jmena na 8 bytů
            for (int i = 0; i < 8; i++)
                writeByteCRC((byte)name[i]);
            writeCRC();
        }

        public void writeFile(string filename)
        {

            try
            {
                clearCRC();
                byte[] data = File.ReadAllBytes(filename);
                for (int i = 0; i < data.Length; i++)
                    writeByteCRC(data[i]);
            }
            catch (Exception e)
            {
                // Without its data the image would be broken, so close does not write it.
                opened = false;
                MessageBox.Show(e.Message);
            }
        }
        MemoryStream stream;
        StreamWriter writer;

        string fname;

        bool opened;

        byte CRC;
    }




}
