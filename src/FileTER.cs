using System;
using System.IO;
using System.Windows.Forms;

namespace HMCS
{
    /// <summary>
    /// Utility class which may load and save Terragen heightfield files.
    /// </summary>
    public class FileTER
    {
        #region Constants

        /// <summary>
        /// The size, in bytes, of the file's header when it is saved.
        /// </summary>
        private const int SIZEOF_HEADER = 16;

        /// <summary>
        /// The size, in bytes, of the file's end section when it is saved.
        /// </summary>
        private const int SIZEOF_EOFCHUNK = 4;

        /// <summary>
        /// The file's header ID.
        /// </summary>
        private const UInt64 HEADER_ID = 5639992454230984020;

        /// <summary>
        /// The file's header type.
        /// </summary>
        private const UInt64 HEADER_TYPE = 2327878602299950420;

        /// <summary>
        /// The chunk ID value of the Size chunk.
        /// </summary>
        private const UInt32 SIZE_ID = 1163544915;

        /// <summary>
        /// The chunk ID value of the XPoints chunk.
        /// </summary>
        private const UInt32 XPTS_ID = 1398034520;

        /// <summary>
        /// The chunk ID value of the YPoints chunk.
        /// </summary>
        private const UInt32 YPTS_ID = 1398034521;

        /// <summary>
        /// The chunk ID value of the Scale chunk.
        /// </summary>
        private const UInt32 SCAL_ID = 1279345491;

        /// <summary>
        /// The chunk ID value of the Curvature Radius chunk.
        /// </summary>
        private const UInt32 CRAD_ID = 1145131587;

        /// <summary>
        /// The chunk ID value of the Curvature Type chunk.
        /// </summary>
        private const UInt32 CRVM_ID = 1297502787;

        /// <summary>
        /// The chunk ID value of the Data chunk.
        /// </summary>
        private const UInt32 ALTW_ID = 1465142337;

        /// <summary>
        /// The chunk ID value of the EOF chunk.
        /// </summary>
        private const UInt32 EOF_ID = 541478725;

        /// <summary>
        /// The value flagging a flat Terragen Terrain.
        /// </summary>
        private const UInt16 CRVM_FLAT = 0;

        /// <summary>
        /// The value flagging a curved Terragen Terrain.
        /// This is not currently supported by HMCS.
        /// </summary>
        private const UInt16 CRVM_CURVE = 1;
        #endregion

        #region Variables

        /// <summary>
        /// DON'T USE THIS!
        /// Holds the height/width of the terrain if it is a square.
        /// </summary>
        private UInt16 m_usTerSize = 0;

        /// <summary>
        /// Holds the terrain's width.
        /// </summary>
        private UInt16 m_usTerXPts = 0;

        /// <summary>
        /// Holds the terrain's height.
        /// </summary>
        private UInt16 m_usTerYPts = 0;

        // IGNORED

        /// <summary>
        /// Holds the terrain's width scale (horizontal).
        /// </summary>
        private float m_fTerScaleX = 0;

        /// <summary>
        /// Holds the terrain's height scale (vertical).
        /// </summary>
        private float m_fTerScaleY = 0;

        /// <summary>
        /// Holds the terrain's length scale (horizontal).
        /// </summary>
        private float m_fTerScaleZ = 0;

        // IGNORED

        /// <summary>
        /// Holds the terrain's curve radius.
        /// </summary>
        private float m_fTerCRad = 0;

        // IGNORED

        /// <summary>
        /// Holds the terrain's curve type.
        /// </summary>
        private UInt16 m_usTerCRvm = 0;

        // IGNORED

        /// <summary>
        /// Holds the terrain's data height scale.
        /// </summary>
        private Int16 m_sTerAltwHs = 0;

        /// <summary>
        /// Holds the terrain's data baseheight scale.
        /// </summary>
        private Int16 m_sTerAltwBh = 0;

        // IGNORED

        /// <summary>
        /// Holds the position in the file where the heightmap data starts.
        /// </summary>
        private Int64 m_lTerDataOffset = 0;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public FileTER()
        { }

        /// <summary>
        /// Gets or sets the loaded Terragen terrain's width.
        /// </summary>
        public int Width
        {
            // Returns the stored width, which is 0 until GetProperties reads XPTS or derives it
            // from SIZE.
            get
            { return (int)m_usTerXPts; }
            // The (UInt16) cast keeps only the low 16 bits in an unchecked context, so 70000 would
            // become 4464.
            set
            { m_usTerXPts = (UInt16)value; }
        }

        /// <summary>
        /// Gets or sets the loaded Terragen terrain's height.
        /// </summary>
        public int Height
        {
            get
            { return (int)m_usTerYPts; }
            // Same 16-bit truncation as Width.
            set
            { m_usTerYPts = (UInt16)value; }
        }

        /// <summary>
        /// Gets the properties of the passed in Terragen Terrain file.  This
        /// procedure will verify the file is a valid file, and it will verify
        /// the file's size against the recorded terragen terrain size.
        /// </summary>
        /// <param name="zFilespec">Specifies the file's complete filespec.</param>
        /// <param name="iMaxSize">Specifies what the maximum size of the terrain may be.</param>
        /// <returns>True if the file is valid, false if not.</returns>
        public bool GetProperties(string zFilespec, int iMaxSize)
        {
            UInt32 uiID;
            UInt64 uiHeader;
            Int16 sValue;
            UInt16 usValue;
            float fValue;
            bool fError = false;

            Int64 iFileLen;
            Int64 iEndChunk;

            FileStream fsObj;
            BinaryReader brObj;

            // Open the file and create one filestream and one binary reader

            try
            {
                // Opened read-only with shared read access. Any failure returns here, before the
                // try/finally below, which closes both streams on every later exit, including the
                // early returns.
                fsObj = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                brObj = new BinaryReader(fsObj);
                iFileLen = fsObj.Length;
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Read heightmap properties

            try
            {
                // Check first, to make sure file is at least the size
                // of the terragen terrain header

                if (iFileLen < SIZEOF_HEADER)
                {
                    MessageBox.Show("Invalid Terragen file or the file is corrupt.\nThe file's length is too small.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Check Terragen Header

                // Check for: TERRAGENTERRAINHEIGHTFIELD (bad spelling was intentional by Planetside Technologies)

                uiHeader = brObj.ReadUInt64();
                // Both 8-byte header words must match exactly. The length check above guarantees
                // these 16 bytes exist.
                if (uiHeader != HEADER_ID)
                {
                    MessageBox.Show("Invalid Terragen file or the file is corrupt.\nThe Header ID value is incorrect.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                uiHeader = brObj.ReadUInt64();
                if (uiHeader != HEADER_TYPE)
                {
                    MessageBox.Show("Invalid Terragen file or the file is corrupt.\nThe Header Type value is incorrect.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Start reading the header

                while (!fError)
                {
                    // Each recognised chunk consumes a fixed payload, which keeps the reader
                    // aligned on the next ID: 4 bytes for SIZE, XPTS, YPTS and CRVM (value plus 2
                    // padding), 12 for SCAL, 4 for CRAD, and 4 for ALTW before the data. The loop
                    // only ends through ALTW or a return. A file that runs out first throws
                    // EndOfStreamException, which is an IOException and is handled below.
                    uiID = brObj.ReadUInt32();

                    switch (uiID)
                    {
                        case SIZE_ID:
                        {
                            // If square, remove one from size
                            // (The data size is whole size minus one)
                            // (DON'T USE SIZE ANYWHERE EXCEPT HERE)
                            usValue = brObj.ReadUInt16();
                            // SIZE holds one less than the side length, so the accepted limit is
                            // iMaxSize - 1, e.g. 8191 for an iMaxSize of 8192. It is only used
                            // below when no XPTS chunk was read.
                            if (usValue > (iMaxSize - 1))
                            {
                                MessageBox.Show("Invalid Terragen Size value.\nSupported Size is from 0 to 8191.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            // Its such a small value we'll just use it to recover
                            // the XPoints value of the terrain
                            // But we can't do YPoints since it may not be present
                            m_usTerSize = usValue;

                            // Unused extra byte
                            usValue = brObj.ReadUInt16();
                        }
                        break;

                        case XPTS_ID:
                        {
                            usValue = brObj.ReadUInt16();
                            // Zero must be rejected because the check after the loop treats an
                            // XPoints of 0 as "no XPTS chunk".
                            if ((usValue < 1) || (usValue > iMaxSize))
                            {
                                MessageBox.Show("Invalid Terragen XPoints value.\nSupported XPoints is from 1 to 8192.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            m_usTerXPts = usValue;

                            // Unused extra byte
                            usValue = brObj.ReadUInt16();
                        }
                        break;

                        case YPTS_ID:
                        {
                            usValue = brObj.ReadUInt16();
                            // Same 1 to iMaxSize range as XPoints.
                            if ((usValue < 1) || (usValue > iMaxSize))
                            {
                                MessageBox.Show("Invalid Terragen YPoints value.\nSupported YPoints is from 1 to 8192.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            m_usTerYPts = usValue;

                            // Unused extra byte
                            usValue = brObj.ReadUInt16();
                        }
                        break;

                        case SCAL_ID:
                        {
                            fValue = brObj.ReadSingle();
                            m_fTerScaleX = fValue;

                            fValue = brObj.ReadSingle();
                            m_fTerScaleY = fValue;

                            fValue = brObj.ReadSingle();
                            m_fTerScaleZ = fValue;
                        }
                        break;

                        case CRAD_ID:
                        {
                            fValue = brObj.ReadSingle();
                            m_fTerCRad = fValue;
                        }
                        break;

                        case CRVM_ID:
                        {
                            usValue = brObj.ReadUInt16();
                            // Only flat terrain (CRVM 0) is accepted. Any other value ends
                            // validation.
                            if (usValue != CRVM_FLAT)
                            {
                                MessageBox.Show("Unsupported Terragen CRVM value.\nThe terrain type must be Flat.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            m_usTerCRvm = usValue;

                            // Unused extra byte
                            usValue = brObj.ReadUInt16();
                        }
                        break;

                        case ALTW_ID:
                        {
                            sValue = brObj.ReadInt16();
                            m_sTerAltwHs = sValue;

                            sValue = brObj.ReadInt16();
                            m_sTerAltwBh = sValue;

                            // The height data starts right after the two ALTW values.
                            m_lTerDataOffset = brObj.BaseStream.Position;

                            // Since this is the last data chunk that HMCS will
                            // recognize, pass the "fError" status to end this loop
                            fError = true;
                        }
                        break;

                        // An EOF chunk before ALTW means there are no heights to load.
                        case EOF_ID:
                        {
                            MessageBox.Show("Unexpected End of File encountered.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            fError = true;
                            return false;
                        }

                        // An unknown chunk cannot be skipped because its payload size is unknown,
                        // so any other ID fails.
                        default:
                        {
                            MessageBox.Show("Unsupported Chunk ID or corrupt Terragen Terrain file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            fError = true;
                            return false;
                        }
                    }
                }

                // Now, move to the end of file and find the EOF_ID
                // The last 4 bytes should be the EOF ID value

                iEndChunk = iFileLen - SIZEOF_EOFCHUNK;
                // Seek to the last 4 bytes. The 16-byte header check guarantees this position is
                // not negative.
                brObj.BaseStream.Position = iEndChunk;

                uiID = brObj.ReadUInt32();
                if (uiID != EOF_ID)
                {
                    MessageBox.Show("No EOF chunk in the file.\nThe file may be corrupt.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                iEndChunk = iFileLen - m_lTerDataOffset - SIZEOF_EOFCHUNK;

                // Find heightmap size and omit 4 bytes for the EOF and another
                // two bytes for the unused extra byte at the end of the file

                if (m_usTerXPts != 0)
                {
                    // Either the exact data size or 2 extra bytes is accepted. SaveHeightmap
                    // starts data at offset 80 and pads to a 4-byte multiple, so an odd point
                    // count gains 2 padding bytes: 3x3 gives 18 data bytes plus 2. The ushort
                    // product is computed as int, and 8192 * 8192 * 2 = 134217728 fits.
                    if ((m_usTerXPts * m_usTerYPts * 2) != iEndChunk)
                    {
                        if ((m_usTerXPts * m_usTerYPts * 2) != (iEndChunk - 2))
                        {
                            MessageBox.Show("Terragen Terrain X*Y does not equal the heightmap data count.\nThe file may be corrupt.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
                else
                {
                    // This value could be 8 and each value could be 2
                    // bytes wide, therefore the value can be 17, 16
                    // and if the last unused extra byte wasn't used,
                    // 15

                    m_usTerXPts = m_usTerSize;
                    // Without XPTS, the width is SIZE + 1 and the height comes from the byte
                    // count. Integer division drops 2 padding bytes: SIZE 256 gives width 257,
                    // and 132098 or 132100 bytes both give 257 rows.
                    m_usTerXPts++;

                    m_usTerYPts = (UInt16)(iEndChunk / 2 / m_usTerXPts);
                }
                return true;
            }
            catch (IOException e)
            {
                // Only IOException is caught. Other exception types propagate after the finally
                // has closed the streams.
                MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n"
                      + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                brObj.Close();

                fsObj.Close();
                fsObj.Dispose();
            }
        }

        /// <summary>
        /// Loads the parameterized terragen-format heightmap.  Note that
        /// upon successful loading, the return value will be TRUE, otherwise
        /// FALSE.
        /// </summary>
        /// <param name="zFilespec">Specifies the complete filespec of the heightmap to load.</param>
        /// <param name="hmHmap">Specifies the heightmap object to load the data in.</param>
        /// <returns>True if the file is loaded successfully, otherwise false.</returns>
        public bool LoadHeightmap(string zFilespec, Heightmap hmHmap)
        {
            FileIOBinary fbLoad = new FileIOBinary();

            if (fbLoad.OpenFile(zFilespec))
            {
                // m_lTerDataOffset is only set by GetProperties, so that call must have succeeded
                // on this same instance first. Otherwise the offset is 0 and the header bytes
                // would be read as heights.
                if (fbLoad.SetReaderPosition(m_lTerDataOffset))
                {
                    // Reads hmHmap.Size little-endian signed 16-bit values and shifts each by
                    // 32768 into the ushort range. FileIOBinary.LoadHeightmap closes the reader on
                    // every exit.
                    return fbLoad.LoadHeightmap(hmHmap.Array,
                                                hmHmap.Size,
                                                false,
                                                (int)Document.ByteOrders.LittleEndian,
                                                (int)Document.IntegerSizes.Bits16,
                                                (int)Document.IntegerSigns.Signed,
                                                (int)Document.FloatRanges.Real);
                }
                else
                { return false; }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a Terragen Heightmap file, and loads the file
        /// with the parameterized heightmap data.  All heightmap
        /// properties are defaults as defined by HMCS.
        /// </summary>
        /// <param name="zFilespec">Specifies the name of the file to save.</param>
        /// <param name="hmHmap">Specifies the heightmap object to save in the file.</param>
        /// <returns>True if the file is saved successfully, otherwise false.</returns>
        public bool SaveHeightmap(string zFilespec, Heightmap hmHmap)
        {
            FileIOBinary fbSave = new FileIOBinary();

            // The encoding only affects char and string writes, and everything written here is
            // numeric. The chunk order matters, because GetProperties expects ALTW last with the
            // data directly after it.
            if (fbSave.CreateFile(zFilespec, System.Text.Encoding.UTF8))
            {
                fbSave.WriteUInt64(HEADER_ID);
                fbSave.WriteUInt64(HEADER_TYPE);

                // Save "Size" item as the smaller of Width and Length
                fbSave.WriteUInt32(SIZE_ID);

                // SIZE gets the smaller dimension minus one. GetProperties only uses SIZE when
                // XPTS is absent, and XPTS is always written here.
                if (hmHmap.Width > hmHmap.Length)
                { fbSave.WriteUInt16((UInt16)(hmHmap.Length - 1)); }
                else
                { fbSave.WriteUInt16((UInt16)(hmHmap.Width - 1)); }

                // Each 2-byte value chunk is followed by 2 zero bytes, which GetProperties reads
                // and discards.
                fbSave.WriteUInt16(0);

                fbSave.WriteUInt32(XPTS_ID);
                fbSave.WriteUInt16((UInt16)hmHmap.Width);
                fbSave.WriteUInt16(0);

                fbSave.WriteUInt32(YPTS_ID);
                fbSave.WriteUInt16((UInt16)hmHmap.Length);
                fbSave.WriteUInt16(0);

                // Save defaults for the Terragen property values

                fbSave.WriteUInt32(SCAL_ID);
                // Fixed values. GetProperties stores SCAL and CRAD without range checks.
                fbSave.WriteFloat(30);
                fbSave.WriteFloat(30);
                fbSave.WriteFloat(30);

                fbSave.WriteUInt32(CRAD_ID);
                fbSave.WriteFloat(6370);

                fbSave.WriteUInt32(CRVM_ID);
                // CRVM 0 marks flat terrain, the only type GetProperties accepts.
                fbSave.WriteUInt16(0);
                fbSave.WriteUInt16(0);

                // And now, save the heights multipled and offset
                // by the amounts that were just written to this file

                fbSave.WriteUInt32(ALTW_ID);
                // The ALTW pair is fixed. The heights follow as little-endian signed 16-bit values
                // (stored value minus 32768), the layout LoadHeightmap reads back.
                fbSave.WriteInt16(32);
                fbSave.WriteInt16(0);

                // Save the terrain and the padding

                if (fbSave.SaveHeightmap(hmHmap.Array,
                                          hmHmap.Size, false,
                                          (int)Document.ByteOrders.LittleEndian,
                                          (int)Document.IntegerSizes.Bits16,
                                          (int)Document.IntegerSigns.Signed,
                                          (int)Document.FloatRanges.Real))
                {
                    // Padding goes between the data and the EOF ID so the file length is a
                    // multiple of 4. With data starting at offset 80, this adds 0 or 2 bytes.
                    fbSave.PadFileLenDword();
                    fbSave.WriteUInt32(EOF_ID);
                    fbSave.CloseWriter();
                    return true;
                }
                else
                { return false; }
            }
            else
            { return false; }
        }
    }
}
