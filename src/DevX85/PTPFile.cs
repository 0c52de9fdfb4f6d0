/*
 * Builds the same tape image as the header-and-data writer, but groups the bytes into records.
 * Each record reaches the output buffer prefixed with its 16-bit little-endian length. Bytes go
 * into recstream, and writeByte opens a record on demand. closeRecord moves the finished record to
 * the main stream, and writeHeader closes its own record so the header stands alone. Nothing is
 * written to disk until close.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DevX85
{
    class PTPFile
    {
        private PTPFile() { }
        public PTPFile(string filename)
        {
            opened = false;
            open(filename);
        }

        public void open(string filename)
        {
            close();
            fname = filename;
            stream = new MemoryStream();
            writer = new StreamWriter(stream);
            recstream = new MemoryStream();
            recwriter = new StreamWriter(stream);
            opened = true;
            nrec = false;
        }

        public void close()
        {
            if (!opened) return;
            // A record still being filled is flushed first, or its bytes would be lost.
            closeRecord();
            File.WriteAllBytes(fname, stream.ToArray());
            opened = false;
        }

        public void createRecord()
        {
            // Starting a record ends the previous one and resets the checksum, so checksums never
            // span records.
            closeRecord();
            nrec = true;
            clearCRC();
        }

        public void closeRecord()
        {
            if (nrec)
            {
                // The length is kept to 16 bits. A header record of 48 sync bytes plus 15 block
                // bytes gets the prefix 3F 00.
                UInt16 l = (UInt16)recstream.Length;
                stream.WriteByte((Byte)(l & 0xFF));
                stream.WriteByte((Byte)((l >> 8) & 0xFF));
                recstream.WriteTo(stream);
                // The record buffer is emptied and reused for the next record.
                recstream.SetLength(0);
                nrec = false;
            }
        }

        public void clearCRC()
        {
            CRC = 0;
        }

        public void writeByte(int b)
        {
            // Any byte written outside a record starts a new one, so callers never need to call
            // createRecord.
            if (!nrec)
                createRecord();
            recstream.WriteByte((byte)(b & 0xFF));
        }

        public void writeByteCRC(int b)
        {
            writeByte(b);
            CRC = (byte)((CRC + b) & 0xFF);
        }

        public void writeCRC()
        {
            writeByte(CRC);
            clearCRC();
        }

        public void writeHeader(int num, char prompt, int startadr, int length, string name)
        {
            for (int i = 0; i < 16; i++)
                writeByte(0xFF);
            for (int i = 0; i < 16; i++)
                writeByte(0x00);
            for (int i = 0; i < 16; i++)
                writeByte(0x55);
            clearCRC();
            writeByteCRC(num);
            writeByteCRC(prompt);
            writeByteCRC((startadr) & 0xFF);  //Filestart je 2 bajty!!!
            writeByteCRC((startadr >> 8) & 0xFF);
            length = length - 1;
            writeByteCRC((length) & 0xFF);   //Filestop je 2 bajty!!!
            writeByteCRC((length >> 8) & 0xff);
            name += "        "; // doplnění jmena na 8 bytů
            for (int i = 0; i < 8; i++)
                writeByteCRC((byte)name[i]);
            writeCRC();
            closeRecord(); // hlavička je samostatný záznam
        }

        public void writeFile(string filename)
        {

            try
            {
                // The checksum continues from its current value, which writeHeader leaves at zero,
                // and the data stays in one record until closeRecord or close.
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

        MemoryStream recstream;
        StreamWriter recwriter;

        string fname;

        bool opened;

        bool nrec;

        byte CRC;
    }




}
