using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HMCS
{
    /// <summary>
    /// Utility class... Some of these procedures may be convenience
    /// procedures that haven't been used yet, but they could be used
    /// at a later time.  Strictly reading and writing files in binary
    /// format is done here, where other explicit file formats are
    /// handled by their appropriate file access classes.
    /// </summary>
    internal class FileIOBinary
    {
        /// <summary>
        /// Holds the filestream object.
        /// </summary>
        private FileStream m_fsObj;

        /// <summary>
        /// Holds the binary reader object.
        /// </summary>
        private BinaryReader m_brObj;

        /// <summary>
        /// Holds the binary writer object.
        /// </summary>
        private BinaryWriter m_bwObj;

        /// <summary>
        /// Creates the parameterized archive.
        /// </summary>
        /// <param name="zFilespec">Specifies the file to be created.</param>
        /// <param name="e">Specifies the type of text encoding to be used for writing.</param>
        /// <returns>True if the file is created, otherwise false.</returns>
        public bool CreateFile(string zFilespec, Encoding e)
        {
            try
            {
                // FileMode.Create truncates an existing file.
                m_fsObj = File.Open(zFilespec, FileMode.Create);
                m_bwObj = new BinaryWriter(m_fsObj, e);

                return true;
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileCreateFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Opens the parameterized archive.
        /// </summary>
        /// <param name="zFilespec">Specifies the file to be opened.</param>
        /// <returns>True if the file is opened, otherwise false.</returns>
        public bool OpenFile(string zFilespec)
        {
            try
            {
                // Read-only access with shared read, the same mode GetProperties uses.
                m_fsObj = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_brObj = new BinaryReader(m_fsObj);

                return true;
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Closes the reader portion of this class.
        /// </summary>
        /// <returns>True if reader closed, false if reader couldn't be closed.</returns>
        public bool CloseReader()
        {
            // If OpenFile never succeeded, the null fields throw and this returns false.
            try
            {
                // Close all archives

                m_brObj.Close();
                m_fsObj.Close();
                m_fsObj.Dispose();
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Closes the writer portion of this class.
        /// </summary>
        /// <returns>True if writer closed, false if writer couldn't be closed.</returns>
        public bool CloseWriter()
        {
            try
            {
                m_bwObj.Flush();
                m_bwObj.Close();
                m_fsObj.Close();
                m_fsObj.Dispose();
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Loads the parameterized heightmap.
        /// </summary>
        /// <param name="usArray">Specifies the array to receive the heightmap.</param>
        /// <param name="iIntegerCount">Specifies the number of integers to be loaded.</param>
        /// <param name="fAutoScale">Specifies if the value should be auto-scaled.</param>
        /// <param name="iByteOrder">Specifies if byte order should be little or big endian.</param>
        /// <param name="iIntegerSize">Specifies byte, int or float.</param>
        /// <param name="iIntegerSign">Specifies signed or unsigned.</param>
        /// <param name="iFloatRange">Specifies 0 to 1 or 0 to 65535.</param>
        /// <returns>True if loaded successfully, otherwise false.</returns>
        public bool LoadHeightmap(ushort[] usArray, int iIntegerCount, bool fAutoScale, int iByteOrder, int iIntegerSize, int iIntegerSign, int iFloatRange)
        {
            // Fills usArray[0] to usArray[iIntegerCount - 1], so the array must be at least that
            // long. An iIntegerSize outside 0 to 2 reads nothing and leaves elements unchanged.
            // The finally closes the reader on every exit, so OpenFile is needed again before
            // another read.
            try
            {
                int i = 0;
                while (i < iIntegerCount)
                {
                    int iValue;
                    float fValue;

                    switch (iIntegerSize)
                    {
                        // Copy in a byte and multiply by 256 if required
                        case (int)Document.IntegerSizes.Bits8:
                            iValue = m_brObj.ReadByte();
                            // Auto-scale spreads bytes over the 16-bit range, e.g. 255 becomes
                            // 65280.
                            if (fAutoScale)
                            { iValue *= 256; }

                            usArray[i] = (ushort)iValue;
                            break;

                        // Copy in an ushort, swap to MSB as required,
                        // and invert sign bit if required; don't
                        // auto-scale ushort values since correct
                        // scaling (already) applied to value

                        case (int)Document.IntegerSizes.Bits16:
                            if (iByteOrder == (int)Document.ByteOrders.LittleEndian)
                            {
                                if (iIntegerSign == (int)Document.IntegerSigns.Unsigned)
                                {
                                    iValue = m_brObj.ReadUInt16();
                                }
                                else
                                {
                                    iValue = m_brObj.ReadInt16();
                                    // Signed input is shifted up by 32768: -32768 becomes 0, 0
                                    // becomes 32768, and 32767 becomes 65535.
                                    iValue += 32768;
                                }
                            }
                            else
                            {
                                iValue = m_brObj.ReadUInt16();
                                iValue = Conversion.SwapUShortBytes((ushort)iValue);

                                // Big-endian input is read unsigned, so adding 32768 can reach
                                // 65536 and the ushort cast wraps it. The raw pattern 0x8000
                                // (-32768) ends as 0 and 0x7FFF ends as 65535.
                                if (iIntegerSign == (int)Document.IntegerSigns.Signed)
                                { iValue += 32768; }
                            }
                            usArray[i] = (ushort)iValue;
                            break;

                        // Copy in a float, swap if required, add to 0 if required,
                        // scale if required; clamp value within 0 to 65535 range

                        case (int)Document.IntegerSizes.Bits32:
                            fValue = m_brObj.ReadSingle();
                            if (iByteOrder == (int)Document.ByteOrders.BigEndian)
                            { fValue = Conversion.SwapEndianFloat(fValue); }

                            // Range 1 multiplies by 65535, so 1.0 becomes 65535, the value that
                            // SaveHeightmap divides by.
                            if (iFloatRange == (int)Document.FloatRanges.Scaled)
                            { fValue *= 65535.0f; }

                            if (fValue < 0.0f)
                            { fValue = 0.0f; }

                            if (fValue > 65535.0f)
                            { fValue = 65535.0f; }

                            // The cast truncates toward zero, e.g. 100.9 becomes 100.
                            usArray[i] = (ushort)fValue;
                            break;
                    }
                    ++i;
                }
                return true;
            }
            catch (IOException e)
            {
                // EndOfStreamException is an IOException, so a file holding fewer values than
                // requested returns false here.
                MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n"
                      + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                m_brObj.Close();

                m_fsObj.Close();
                m_fsObj.Dispose();
            }
        }

        /// <summary>
        /// Save the parameterized heightmap.
        /// </summary>
        /// <param name="usArray">Specifies the heightmap to save.</param>
        /// <param name="iIntegerCount">Specifies the number of integers to be saved.</param>
        /// <param name="fOptimized">Specifies if the heightmap should be optimized (contract high and low values).</param>
        /// <param name="iByteOrder">Specifies if byte order should be little or big endian.</param>
        /// <param name="iIntegerSize">Specifies if byte, int or float should be used.</param>
        /// <param name="iIntegerSign">Specifies if signed or unsigned.</param>
        /// <param name="iFloatRange">Specifies if range should be 0 to 1 or 0 to 65535.</param>
        /// <returns>True if saved successfully, otherwise false.</returns>
        public bool SaveHeightmap(ushort[] usArray, int iIntegerCount, bool fOptimized, int iByteOrder, int iIntegerSize, int iIntegerSign, int iFloatRange)
        {
            // Uses the same size, sign and order codes as LoadHeightmap. An unknown iIntegerSize
            // writes nothing. The writer is left open for the caller.
            int i, iValue;
            float fValue;

            ushort usHighest = 0;
            ushort usLowest = 65535;

            double dScale = 0;

            /* ********************************************** *
             * Calculate min and max if using byte integers   *
             * - The max value is in the denominator because  *
             *   doing so allows multiplication to occur in   *
             *   the while loops instead of division, which   *
             *   is much faster than division                 *
             * ********************************************** */

            if (iIntegerSize == (int)Document.IntegerSizes.Bits8)
            {
                i = 0;
                while (i < iIntegerCount)
                {
                    if (usArray[i] > usHighest)
                    { usHighest = usArray[i]; }

                    if (usArray[i] < usLowest)
                    { usLowest = usArray[i]; }

                    ++i;
                }
                // Maps the used span onto 256 byte steps. The ushort operands are subtracted as
                // int, so nothing wraps. Values 1000 to 1255 give 256 / 256 = 1.0, and 0 to 65535
                // gives 256 / 65536. A single distinct value gives a span of 1, and every value
                // writes 0.
                dScale = 256.0 / (usHighest - usLowest + 1);
            }

            // Start saving data

            try
            {
                i = 0;
                while (i < iIntegerCount)
                {
                    switch (iIntegerSize)
                    {
                        // Save optimized byte integer
                        // Save limited byte integer

                        case (int)Document.IntegerSizes.Bits8:
                            iValue = (int)usArray[i];
                            if (!fOptimized)
                            {
                                // Save possible detail loss byte values

                                iValue /= 256;
                                m_bwObj.Write((byte)iValue);
                            }
                            else
                            {
                                // Save whole detail based on min-max ranged
                                // byte values

                                iValue -= usLowest;
                                // Offsetting by the smallest value means the largest value scales
                                // to (span - 1) * 256 / span, which is always below 256. With 1000
                                // to 1255, the value 1255 writes 255.
                                iValue = (int)(iValue * dScale);
                                m_bwObj.Write((byte)iValue);
                            }
                            break;

                        // Save 16-bit unsigned integer in MSB or LSB order
                        // Save 16-bit signed integer in MSB or LSB order

                        case (int)Document.IntegerSizes.Bits16:
                            iValue = (int)usArray[i];

                            if (iIntegerSign == (int)Document.IntegerSigns.Unsigned)
                            {
                                if (iByteOrder == (int)Document.ByteOrders.LittleEndian)
                                { m_bwObj.Write((UInt16)iValue); }
                                else
                                { m_bwObj.Write(Conversion.SwapEndianUShort((UInt16)iValue)); }
                            }
                            else
                            {
                                // Maps 0 to 65535 onto -32768 to 32767, so the Int16 cast never
                                // wraps. LoadHeightmap adds 32768 back.
                                iValue -= 32768;

                                if (iByteOrder == (int)Document.ByteOrders.LittleEndian)
                                { m_bwObj.Write((Int16)iValue); }
                                else
                                { m_bwObj.Write(Conversion.SwapEndianShort((Int16)iValue)); }
                            }
                            break;

                        // Save single-precision floats in MSB or LSB order

                        case (int)Document.IntegerSizes.Bits32:
                            fValue = (float)usArray[i];

                            // Range 1 divides by 65535, so 65535 is written as 1.0.
                            if (iFloatRange == (int)Document.FloatRanges.Scaled)
                            { fValue /= 65535.0f; }

                            if (iByteOrder == (int)Document.ByteOrders.BigEndian)
                            { fValue = Conversion.SwapEndianFloat(fValue); }

                            m_bwObj.Write(fValue);
                            break;
                    }

                    ++i;
                }
                // Flushed here because this method does not close the writer.
                m_bwObj.Flush();
                return true;
            }
            catch (IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileSaveError + "\n"
                       + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Sets the reader's file pointer.
        /// </summary>
        /// <param name="lPosition">Specifies the position to set the pointer to in the file.</param>
        /// <returns>True if successful, otherwise false.</returns>
        public bool SetReaderPosition(Int64 lPosition)
        {
            try
            {
                // Returns false instead of throwing when OpenFile has not succeeded or the
                // position is negative.
                m_brObj.BaseStream.Position = lPosition;
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Sets the writer's file pointer.
        /// </summary>
        /// <param name="lPosition">Specifies the position to set the pointer to in the file.</param>
        /// <returns>True if successful, otherwise false.</returns>
        public bool SetWriterPosition(Int64 lPosition)
        {
            try
            {
                m_bwObj.BaseStream.Position = lPosition;
                return true;
            }
            catch
            { return false; }
        }

        /// <summary>
        /// Pads a file's length to be a multiple of 4.  This ONLY works if
        /// the writer is positioned at the end of the file to be padded!
        /// This requirement is typically required for file compatibility
        /// issues.
        /// </summary>
        public void PadFileLenDword()
        {
            int i;

            // Get the length modulated by 4

            Int64 iValue = m_bwObj.BaseStream.Position % 4;
            if (iValue != 0)
            {
                // Write 0's to the end until the file length is a multiple of 4
                // Use integer because byte values may be expanded binary encodings

                i = 0;
                while (i < (4 - iValue))
                {
                    m_bwObj.Write((byte)0);
                    ++i;
                }
            }
        }

        /// <summary>
        /// Writes the parameterized byte to the file.
        /// </summary>
        /// <param name="b">Specifies the byte to write.</param>
        public void WriteByte(byte b)
        { m_bwObj.Write(b); }

        /// <summary>
        /// Writes the parameterized 16-bit signed integer to the file.
        /// </summary>
        /// <param name="s">Specifies the value to write.</param>
        public void WriteInt16(Int16 s)
        { m_bwObj.Write(s); }

        /// <summary>
        /// Writes the parameterized 16-bit unsigned integer to the file.
        /// </summary>
        /// <param name="us">Specifies the value to write.</param>
        public void WriteUInt16(UInt16 us)
        { m_bwObj.Write(us); }

        /// <summary>
        /// Writes the parameterized 32-bit signed integer to the file.
        /// </summary>
        /// <param name="i">Specifies the value to write.</param>
        public void WriteInt32(Int32 i)
        { m_bwObj.Write(i); }

        /// <summary>
        /// Writes the parameterized 32-bit unsigned integer to the file.
        /// </summary>
        /// <param name="ui">Specifies the value to write.</param>
        public void WriteUInt32(UInt32 ui)
        { m_bwObj.Write(ui); }

        /// <summary>
        /// Writes the parameterized 64-bit signed integer to the file.
        /// </summary>
        /// <param name="l">Specifies the value to write.</param>
        public void WriteInt64(Int64 l)
        { m_bwObj.Write(l); }

        /// <summary>
        /// Writes the parameterized 64-bit unsigned integer to the file.
        /// </summary>
        /// <param name="ul">Specifies the value to write.</param>
        public void WriteUInt64(UInt64 ul)
        { m_bwObj.Write(ul); }

        /// <summary>
        /// Writes the parameterized float to the file.
        /// </summary>
        /// <param name="f">Specifies the value to write.</param>
        public void WriteFloat(float f)
        { m_bwObj.Write(f); }

        /// <summary>
        /// Writes the parameterized double to the file.
        /// </summary>
        /// <param name="d">Specifies the value to write.</param>
        public void WriteDouble(double d)
        { m_bwObj.Write(d); }

        /// <summary>
        /// Writes the CR-LF terminated text line to the file.
        /// All ASCII text must use this format for most
        /// Windows viewing programs to display it properly.
        /// </summary>
        /// <param name="zText">Specifies the text to write.</param>
        /// <returns>True if written successfully, otherwise false.</returns>
        public bool WriteTextLine(string zText)
        {
            try
            {
                // Encoding.ASCII replaces characters above 127 with '?'. Write(byte[]) adds no
                // length prefix, so only the raw bytes and CR LF reach the file.
                Byte[] bBytes = System.Text.Encoding.ASCII.GetBytes(zText);
                m_bwObj.Write(bBytes);
                m_bwObj.Write((byte)13);
                m_bwObj.Write((byte)10);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Writes the parameterized integer as a text string to the file.
        /// Use this to write integers to a text file.
        /// </summary>
        /// <param name="iInteger">Specifies the integer to write as a string.</param>
        /// <returns>True if written successfully, otherwise false.</returns>
        public bool WriteTextLineInt(int iInteger)
        { return WriteTextLine(Convert.ToString(iInteger)); }
    }
}
