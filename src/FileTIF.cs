using System;
using System.IO;
using System.Windows.Forms;

namespace HMCS
{
    public class FileTIF
    {
        //  TIFF class specific constants
        private const uint TIFF_SIZEOF_HEADER = 8;             // TIFF file header size in bytes
        private const ushort TIFF_BYTEORDER_II = 0x4949;       // Intel (little-endian) byte order flag
        private const ushort TIFF_BYTEORDER_MM = 0x4D4D;       // Mac (Motorola big-endian) byte order flag
        private const ushort TIFF_MAGIC_II = 42;               // TIFF Intel (little-endian) magic number
        private const ushort TIFF_MAGIC_MM = (42 * 256);       // TIFF Mac (Motorola big-endian) magic number
        private const uint TIFF_SIZEOF_IFDCOUNT = 2;           // TIFF IFD Count field in bytes
        private const uint TIFF_SIZEOF_IFDENTRY = 12;          // TIFF IFD Entry field in bytes
        private const uint TIFF_SIZEOF_IFDEND = 4;             // TIFF Offset to the next IFD in bytes
        private const ushort TIFF_TAG_NULL = 0;                // TIFF IFD invalid Reserved tag
        private const ushort TIFF_TAG_WIDTH = 256;             // TIFF IFD width tag
        private const ushort TIFF_TAG_LENGTH = 257;            // TIFF IFD length (height) tag
        private const ushort TIFF_TAG_BITSSAMPLE = 258;        // TIFF IFD bits per sample tag
        private const ushort TIFF_TAG_COMPRESSION = 259;       // TIFF IFD compression tag
        private const ushort TIFF_TAG_PMI = 262;               // TIFF IFD photometric interpretation tag
        private const ushort TIFF_TAG_CELLENGTH = 265;         // TIFF IFD CCITT cell lengh tag
        private const ushort TIFF_TAG_FILLORDER = 266;         // TIFF IFD fill order tag
        private const ushort TIFF_TAG_IMAGEDESC = 270;         // TIFF IFD image description tag
        private const ushort TIFF_TAG_STRIPOFFS = 273;         // TIFF IFD strip offsets tag
        private const ushort TIFF_TAG_ORIENTATION = 274;       // TIFF IFD Orientation tag
        private const ushort TIFF_TAG_SAMPLEPIXEL = 277;       // TIFF IFD samples per pixel tag
        private const ushort TIFF_TAG_ROWSSTRIP = 278;         // TIFF IFD rows per strip tag
        private const ushort TIFF_TAG_STRIPBYTES = 279;        // TIFF IFD strip byte count tag
        private const ushort TIFF_TAG_XRES = 282;              // TIFF IFD x resolution tag
        private const ushort TIFF_TAG_YRES = 283;              // TIFF IFD y resolution tag
        private const ushort TIFF_TAG_RESUNIT = 296;           // TIFF IFD X and Y units for the Resolution tags
        private const ushort TIFF_TAG_SOFTWARE = 305;          // TIFF IFD software tag
        private const ushort TIFF_TAG_DATETIME = 306;          // TIFF IFD file creation date/time
        private const ushort TIFF_TAG_ARTIST = 315;            // TIFF IFD artist
        private const ushort TIFF_TAG_COLORMAP = 320;          // TIFF IFD color map tag
        private const ushort TIFF_TYP_BYTE = 1;                // TIFF IFD 8-bit byte
        private const ushort TIFF_TYP_ASCII = 2;               // TIFF IFD string
        private const ushort TIFF_TYP_SHORT = 3;               // TIFF IFD 16-bit short
        private const ushort TIFF_TYP_LONG = 4;                // TIFF IFD 32-bit long
        private const ushort TIFF_TYP_RATIONAL = 5;            // TIFF IFD 32-bit rational = two longs: numerator and denominator
        private const ushort TIFF_TYP_SBYTE = 6;               // TIFF IFD signed 8-bit integer
        private const ushort TIFF_TYP_UNDEFINED = 7;           // TIFF IFD 8-bit byte value
        private const ushort TIFF_TYP_SSHORT = 8;              // TIFF IFD signed 16-bit integer
        private const ushort TIFF_TYP_SLONG = 9;               // TIFF IFD signed 32-bit integer
        private const ushort TIFF_TYP_SRATIONAL = 10;          // TIFF IFD 32-bit signed rational = two longs: numerator and denominator
        private const ushort TIFF_TYP_FLOAT = 11;              // TIFF IFD float (32-bit float)
        private const ushort TIFF_TYP_DOUBLE = 12;             // TIFF IFD double (64-bit float)
        private const uint TIFF_SIZEOF_RATIONAL = 8;           // TIFF file rational in bytes
        private const ushort TIFF_COMPR_NONE = 1;              // TIFF IFD Compression tag value for no compression
        private const ushort TIFF_COMPR_HUFFMAN = 2;           // TIFF IFD Compression tag value for 1D Modified Huffman compression
        private const ushort TIFF_COMPR_T4 = 3;                // TIFF IFD Compression tag value for Group 3 Fax T.4 bi-level compression
        private const ushort TIFF_COMPR_T6 = 4;                // TIFF IFD Compression tag value for Group 4 Fax T.6 bi-level compression
        private const ushort TIFF_COMPR_LZW = 5;               // TIFF IFD Compression tag for LZW Lempel-Ziv & Welch compression
        private const ushort TIFF_COMPR_JPG = 6;               // TIFF IFD Compression tag for JPeg DCT compression
        private const ushort TIFF_COMPR_PACKBIT = 0x8005;      // TIFF IFD Compression tag for PackBits run-length compression
        private const ushort TIFF_PMI_WHITEZERO = 0;           // TIFF IFD Photometric Interpretation Tag value for White = 0
        private const ushort TIFF_PMI_BLACKZERO = 1;           // TIFF IFD Photometric Interpretation Tag value for Black = 0
        private const ushort TIFF_PMI_RGB = 2;                 // TIFF IFD Photometric Interpretation Tag value for RGB Color
        private const ushort TIFF_PMI_PALETTE = 3;             // TIFF IFD Photometric Interpretation Tag value for RGB Indexed
        private const ushort TIFF_PMI_MASK = 4;                // TIFF IFD Photometric Interpretation Tag value for transparency Mask
        private const ushort TIFF_FILL_NORM = 1;               // TIFF normal bit order - MSB first
        private const ushort TIFF_FILL_WRONG = 2;              // TIFF EOW bits user wrong-endian bit order (LSB first)
        private const ushort TIFF_ORIENT_TOP_LEFT = 1;         // TIFF Orientation 1: no transformation is necessary
        private const ushort TIFF_ORIENT_TOP_RIGHT = 2;        // TIFF Orientation 2: must be flipped horizontally
        private const ushort TIFF_ORIENT_BOTTOM_RIGHT = 3;     // TIFF Orientation 3: must be rotated 180 degrees
        private const ushort TIFF_ORIENT_BOTTOM_LEFT = 4;      // TIFF Orientation 4: must be flipped vertically
        private const ushort TIFF_ORIENT_LEFT_TOP = 5;         // TIFF Orientation 5: must be swapped horizontal and vertical axes
        private const ushort TIFF_ORIENT_RIGHT_TOP = 6;        // TIFF Orientation 6: must be rotated 270 degrees (90 CW)
        private const ushort TIFF_ORIENT_RIGHT_BOTTOM = 7;     // TIFF Orientation 7: must be swapped horizontal and vertical axes
        private const ushort TIFF_ORIENT_LEFT_BOTTOM = 8;      // TIFF Orientation 8: must be rotated 90 degrees (270 CW)
        private const ushort TIFF_RESUNIT_NONE = 0;            // TIFF No absolute unit of measurement
        private const ushort TIFF_RESUNIT_INCH = 1;            // TIFF Inch
        private const ushort TIFF_RESUNIT_CM = 2;              // TIFF Centimeter

        //  TIFF header structure
        public struct uTIFFHEADER
        {
            public ushort usByteOrder;
            public ushort usMagic;
            public uint uiIFDOffset;
        }

        //  TIFF image file directory (IFD) description structure
        public struct uTIFFIFDENTRY
        {
            public ushort usTag;
            public ushort usType;
            public uint uiCount;
            public uint uiValue;
        }

        //  TIFF rational type
        //  two longs: the numerator and the denominator, x = a/b
        public struct uTIFFRATIONAL
        {
            public uint uiNumerator;
            public uint uiDenominator;
        }

        public enum Formats
        {
            Unknown = 0,
            Gray8 = 1,                      //  8-bit grayscale = 1 sample per pixel, 8 bits per sample
            Palette8 = 2,                   //  8-bit paletted = 1 sample per pixel, 8 bits per sample, color value from look-up table
            Gray16 = 3,                     //  16-bit grayscale = 1 sample per pixel, 16 bits per sample
            RGB24 = 4                       //  24-bit truecolor = 3 samples per pixel, 8 bits each
        }

        public static string[] ExportFormatsList =
        {
            "8-bit Grayscale",              //  8-bit grayscale = 1 sample per pixel, 8 bits per sample
            "16-bit Grayscale",             //  16-bit grayscale = 1 sample per pixel, 16 bits per sample
            "8-bit 256 Color",              //  8-bit paletted = 1 sample per pixel, 8 bits per sample, color value from look-up table
            "24-bit RGB Color"              //  24-bit truecolor = 3 samples per pixel, 8 bits each
        };


        //
        //  variables:  privates
        //
        private bool m_fAutoScale;                       //  sets automatic height scaling in import format
        private bool m_fOptimized;                       //  optimized preferred format if true
        private int m_iFormat;                           //  heightmap data format
        private int m_iWidth;                            //  of new heightmap
        private int m_iHeight;                           //  of new heightmap
        private int m_iBitsPerSampleCount = 0;           //  TIFF Image IFD Tag 258 BitsPerSample count
        private uint m_uiBitsPerSample = 0;              //  TIFF Image IFD Tag 258 BitsPerSample value or offset
        private int m_iCompression = 0;                  //  TIFF Image IFD Tag 259 Compression number
        private int m_iPhotometric = 0;                  //  TIFF Image IFD Tag 262 Photometric Interpretation
        private int m_iStripOffsetsCount = 0;            //  TIFF Image IFD Tag 273 StripOffsets count
        private uint m_uiStripOffsets = 0;               //  TIFF Image IFD Tag 273 StripOffsets value or pointer to table
        private int m_iOrientation = 0;                  //  TIFF Image IFD Tag 274 Orientation value
        private int m_iSamplesPerPixel = 0;              //  TIFF Image IFD Tag 277 SamplesPerPixel number
        private int m_iRowsPerStrip = 0;                 //  TIFF Image IFD Tag 278 RowsPerStrip value
        private int m_iStripBytesCount = 0;              //  TIFF Image IFD Tag 279 StripBytesCount count
        private int m_iStripBytes = 0;                   //  TIFF Image IFD Tag 279 StripBytesCount number of bytes
        private uint m_uiColorMap = 0;                   //  TIFF Image IFD Tag 320 ColorMap offset to offset
        private bool m_fTIFFIntel = true;                //  TIFF Image IFD Byte Order flag

        //
        //  constructors
        //
        public FileTIF()
        {
            m_iFormat = (int)Formats.Unknown;           //  by default
            m_iWidth = 0;                               //  by default
            m_iHeight = 0;                              //  by default
            m_iCompression = 0;                         //  by default
            m_fAutoScale = true;                        //  always scale height values on import
            m_fOptimized = true;                        //  by defaul, use preferred heightmap format on export
        }

        //
        //  properties
        //
        public int Format
        {
            get
            {
                return m_iFormat;
            }
            set
            {
                m_iFormat = value;
            }
        }

        public int Width
        {
            get
            {
                return m_iWidth;
            }
            set
            {
                m_iWidth = value;
            }
        }

        public int Height
        {
            get
            {
                return m_iHeight;
            }
            set
            {
                m_iHeight= value;
            }
        }


        //
        //  method:  GetProperties()
        //
        //  read the selected file, check it's TIFF tags, retrieve/check tag values
        //  the TIFF format is complex, with many tags and many options, so we only check the basics
        //
        public bool GetProperties(string zFilespec)
        {
            int i;
            FileStream fs;                          //  the file
            BinaryReader br;                        //  image reader
            uTIFFHEADER th = new uTIFFHEADER();     //  TIFF header
            uTIFFIFDENTRY te = new uTIFFIFDENTRY(); //  TIFF image file directory (ifd) table entry
            ushort usCount;
            bool fFail = false;

            //  open the file if exists, create the file binary reader
            try
            {
                fs = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(fs);
            }
            catch (Exception e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenError + "\n" + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }

            try
            {
                //  check the file for a valid tiff header (offset set in next if)
                br.BaseStream.Position = 0;
                th.usByteOrder = br.ReadUInt16();
                th.usMagic = br.ReadUInt16();
                th.uiIFDOffset = br.ReadUInt32();

                // The header values are checked before anything is seeked, so a bad offset never
                // moves the stream.
                if (PropCheckHeader(fs, br, th) == false) fFail = true;

                //  now check the tiff file ifd table
                if (!fFail)
                {
                    // Past this point every read assumes the first IFD only; the next-IFD link
                    // after the entries is never followed.
                    br.BaseStream.Position = (long)th.uiIFDOffset;     //  seek to start of ifd
                    usCount = br.ReadUInt16();
                    if (PropCheckIFDTable(fs, th, usCount) == false) fFail = true;

                    //  validate each entry in the table
                    if (!fFail)
                    {
                        for (i = 0; i < usCount; i++)
                        {
                            te.usTag = br.ReadUInt16();
                            te.usType = br.ReadUInt16();
                            te.uiCount = br.ReadUInt32();
                            // For values that fit in 4 bytes this is the value itself, and for
                            // SHORT it is the low half in a little-endian file. For larger arrays
                            // it is a file offset, so count decides how the field is used.
                            te.uiValue = br.ReadUInt32();      //  can be the offset, not value, set below

                            switch (te.usTag)
                            {
                                // A zero tag usually means the count overran the real entries and
                                // the loop is reading other data.
                                case TIFF_TAG_NULL:        //  invalid tag
                                    MessageBox.Show("Invalid TIFF IFD Entry tag of 0.\nThe TIFF IFD Table is invalid or the IFD Entry Count is incorrect.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    fFail = true;
                                    break;
                                case TIFF_TAG_WIDTH:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                        case TIFF_TYP_LONG:
                                            if (te.uiCount == 1) m_iWidth = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Width Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_LENGTH:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                        case TIFF_TYP_LONG:
                                            if (te.uiCount == 1) m_iHeight = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Length Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_BITSSAMPLE:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            m_iBitsPerSampleCount = (int)te.uiCount;
                                            // With a count of 1 this is the bit depth itself. With
                                            // a count of 3 it is an offset to three shorts, which
                                            // PropSupportedFormat reads.
                                            m_uiBitsPerSample = te.uiValue;     //  offset or immediate 8,8,8 values, etc
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Bits Per Sample Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_COMPRESSION:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            if (te.uiCount == 1) m_iCompression = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Compression Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_PMI:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            if (te.uiCount == 1) m_iPhotometric = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Photometric Interpretation Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_STRIPOFFS:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                        case TIFF_TYP_LONG:
                                            m_iStripOffsetsCount = (int)te.uiCount;
                                            // With a count of 1 this is the offset of the only
                                            // strip. With more strips it points to a table of
                                            // strip offsets, which LoadHeightmap walks 4 bytes at
                                            // a time.
                                            m_uiStripOffsets = te.uiValue;  //  offset or immediate value
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Strip Offsets Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_ORIENTATION:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            if (te.uiCount == 1) m_iOrientation = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Orientation Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_SAMPLEPIXEL:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            if (te.uiCount == 1) m_iSamplesPerPixel = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Samples Per Pixel Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_ROWSSTRIP:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                        case TIFF_TYP_LONG:
                                            if (te.uiCount == 1) m_iRowsPerStrip = (int)te.uiValue;
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Rows Per Strip Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_STRIPBYTES:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                        case TIFF_TYP_LONG:
                                            m_iStripBytesCount = (int)te.uiCount;
                                            m_iStripBytes = (int)te.uiValue;    //  offset or immediate value
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD Strip Byte Count Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                case TIFF_TAG_COLORMAP:
                                    switch (te.usType)
                                    {
                                        case TIFF_TYP_SHORT:
                                            // Only a full 256-entry, three-channel map (768
                                            // shorts) is accepted, which is what the palette
                                            // loader reads.
                                            if (te.uiCount == 768) m_uiColorMap = te.uiValue;     //  offset to color table values
                                            else fFail = true;
                                            break;
                                        default:
                                            fFail = true;
                                            break;
                                    }
                                    if (fFail) MessageBox.Show("Invalid TIFF IFD ColorMap Entry.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                            }

                            // Stops at the first bad entry, so that entry's message is the only
                            // one shown.
                            if (fFail) break;

                        }
                    }

                    //  now check TIFF file image entries for format type
                    if (fFail == false)
                    {
                        // The checks run in a fixed order and stop at the first failure, so only
                        // one message is shown. Compression and orientation also substitute
                        // defaults when their tags are missing.
                        if (PropValidImageEntries() == true)
                        {
                            if (PropSupportedCompression() == true)
                            {
                                if (PropSupportedFormat(br) == true)
                                {
                                    if (PropSupportedOrientation() == true) fFail = false;
                                    else fFail = true;
                                }
                                else fFail = true;
                            }
                            else fFail = true;
                        }
                        else fFail = true;
                    }
                }

                //  completely done, no errors
                if (fFail == false) return (true);

                //  something in file not to our liking
                return (false);

            }
            catch (IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n" + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the try.
                br.Close();
                fs.Close();
                fs.Dispose();
            }

        }



        //
        //  method:  LoadHeightmap()
        //
        //  read the selected file and extract pixel (heightmap) data from it
        //  this assumes we have already verified the file types, etc.
        //
        public bool LoadHeightmap(string zFilespec, Heightmap hmHmap)
        {
            int x, y, i, iRow;
            uint uiNextOffset;
            int iNumRows;
            ushort usPixel;
            byte[] pcRed = new byte[256];               //  24-bit color palettes
            byte[] pcGrn = new byte[256];
            byte[] pcBlu = new byte[256];
            byte cR;                                    //  only uses index to access color palette is red color value
            byte cG;
            byte cB;

            FileStream fs;                              //  the file
            BinaryReader br;                            //  image reader

            //  open the file if exists, create the file binary reader
            try
            {
                fs = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(fs);
            }
            catch (IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileOpenError + "\n" + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }

            try
            {
                //  image dimensions must fit within the heightmap
                if ((m_iWidth < 0) || (m_iHeight < 0) || (m_iWidth > hmHmap.Width) || (m_iHeight > hmHmap.Length))
                {
                    MessageBox.Show("Invalid TIFF image dimensions.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (false);
                }

                //  package 1:  import 8-bit grayscale format = 1 sample per pixel, 1 segment (strip) of data
                if (m_iFormat == (int)Formats.Gray8)
                {
                    y = 0;
                    // For a single strip, RowsPerStrip can exceed the height. The y < m_iHeight
                    // bound in the row loop stops the read at the last image row.
                    iNumRows = m_iRowsPerStrip;

                    //  now get and convert the data
                    for (i = 0; i < m_iStripOffsetsCount; i++)
                    {
                        // m_uiStripOffsets has two meanings. With one strip it is the pixel data
                        // offset. With several it is the current slot in the offsets table, and it
                        // is advanced by 4 after each read.
                        br.BaseStream.Position = (long)m_uiStripOffsets;    //  to pixel data
                        if (m_iStripOffsetsCount > 1)                       //  if multiple segments (strips)
                        {
                            uiNextOffset = br.ReadUInt32();                 //  data offset
                            br.BaseStream.Position = (long)uiNextOffset;    //  seek to next pixel data strip
                            m_uiStripOffsets += 4;
                            // The last strip may be short. For example, a height of 100 with 32
                            // rows per strip gives strips 0..2 of 32 rows each, and strip 3 gets
                            // 100 - 96 = 4 rows.
                            if ((i + 1) * m_iRowsPerStrip <= m_iHeight) iNumRows = m_iRowsPerStrip;
                            else iNumRows = m_iHeight - i * m_iRowsPerStrip;    //  last strip
                        }

                        for (iRow = 0; iRow < iNumRows && y < m_iHeight; iRow++)
                        {
                            for (x = 0; x < m_iWidth; x++)
                            {
                                usPixel = (ushort)br.ReadByte();            //  pcm eight bits to sixteen
                                // 8-bit values are spread over the 16-bit range, so 255 becomes
                                // 65280. Without scaling, heights stay within 0..255.
                                if (m_fAutoScale) usPixel *= 256;           //  optionally scale value from eight to sixteen bits
                                hmHmap.Array[y * hmHmap.Width + x] = usPixel;  //  to heightmap data
                            }
                            y++;                                            //  next heightmap data row number
                        }
                    }
                }

                //  package 2:  import 16-bit grayscale format = 1 sample per pixel, 1 segment (strip) of data
                else if (m_iFormat == (int)Formats.Gray16)
                {
                    y = 0;
                    iNumRows = m_iRowsPerStrip;

                    //  now get and convert the data, u16 (-sized) grayscale to u16 grayscale
                    for (i = 0; i < m_iStripOffsetsCount; i++)
                    {
                        br.BaseStream.Position = (long)m_uiStripOffsets;    //  to pixel data
                        if (m_iStripOffsetsCount > 1)                       //  if multiple segments (strips)
                        {
                            uiNextOffset = br.ReadUInt32();                 //  data offset
                            br.BaseStream.Position = (long)uiNextOffset;    //  seek to next pixel data strip
                            m_uiStripOffsets += 4;                          //  update for next strip offset
                            if ((i + 1) * m_iRowsPerStrip <= m_iHeight) iNumRows = m_iRowsPerStrip;
                            else iNumRows = m_iHeight - i * m_iRowsPerStrip;    //  last strip
                        }

                        for (iRow = 0; iRow < iNumRows && y < m_iHeight; iRow++)
                        {
                            for (x = 0; x < m_iWidth; x++)
                            {
                                // The value is read little-endian, which matches the header check
                                // that only admits "II" files.
                                usPixel = br.ReadUInt16();
                                hmHmap.Array[y * hmHmap.Width + x] = usPixel;  //  to heightmap data
                            }
                            y++;
                        }
                    }
                }

                //  package 3:  import 8-bit paletted format = 1 sample per pixel, 1 segment (strip) of data
                else if (m_iFormat == (int)Formats.Palette8)
                {
                    //  set up position of (sometimes misaligned) color map data
                    pcRed = new byte[256];
                    pcGrn = new byte[256];
                    pcBlu = new byte[256];
                    // The map holds 256 red values, then 256 green, then 256 blue, each 16 bits.
                    // That is why three loops read in that order.
                    br.BaseStream.Position = (long)m_uiColorMap;

                    for (i = 0; i < 256; i++)
                    {
                        usPixel = br.ReadUInt16();
                        // The high byte is kept, so 0xFFFF becomes 255 and 0x8000 becomes 128.
                        pcRed[i] = (byte)(usPixel >> 8);     //  convert u16 to u8
                    }

                    for (i = 0; i < 256; i++)
                    {
                        usPixel = br.ReadUInt16();
                        pcGrn[i] = (byte)(usPixel >> 8);     //  convert u16 to u8
                    }

                    for (i = 0; i < 256; i++)
                    {
                        usPixel = br.ReadUInt16();
                        pcBlu[i] = (byte)(usPixel >> 8);     //  convert u16 to u8
                    }

                    //  we proceed with heightmap = 0.30R + 0.59G + 0.11B
                    for (i = 0; i < 256; i++)
                    {
                        // Reuses the red table as the gray lookup. The weights sum to 1.0, so the
                        // result never exceeds 255. For example, pure red (255, 0, 0) gives 76.5,
                        // which truncates to 76.
                        pcRed[i] = (byte)((pcRed[i] * 30 + pcGrn[i] * 59 + pcBlu[i] * 11) / 100);
                    }

                    y = 0;
                    iNumRows = m_iRowsPerStrip;

                    for (i = 0; i < m_iStripOffsetsCount; i++)
                    {
                        br.BaseStream.Position = (long)m_uiStripOffsets;
                        if (m_iStripOffsetsCount > 1)
                        {
                            uiNextOffset = br.ReadUInt32();
                            br.BaseStream.Position = (long)uiNextOffset;
                            m_uiStripOffsets += 4;
                            if ((i + 1) * m_iRowsPerStrip <= m_iHeight) iNumRows = m_iRowsPerStrip;
                            else iNumRows = m_iHeight - i * m_iRowsPerStrip;    //  last strip
                        }

                        for (iRow = 0; iRow < iNumRows && y < m_iHeight; iRow++)
                        {
                            for (x = 0; x < m_iWidth; x++)
                            {
                                cR = br.ReadByte();
                                // The pixel byte is a palette index, and the height comes from the
                                // gray value precomputed for that index.
                                usPixel = pcRed[cR];
                                if (m_fAutoScale) usPixel *= 256;           //  optionally scale value from eight to sixteen bits
                                hmHmap.Array[y * hmHmap.Width + x] = usPixel;  //  to heightmap data
                            }
                            y++;
                        }
                    }
                }

                //  package 4:  import 24-bit truecolor format = 3 samples (8 bits each) per pixel, 1 segment (strip) of data
                else if (m_iFormat == (int)Formats.RGB24)
                {
                    y = 0;
                    iNumRows = m_iRowsPerStrip;

                    for (i = 0; i < m_iStripOffsetsCount; i++)
                    {
                        br.BaseStream.Position = (long)m_uiStripOffsets;
                        if (m_iStripOffsetsCount > 1)
                        {
                            uiNextOffset = br.ReadUInt32();
                            br.BaseStream.Position = (long)uiNextOffset;
                            m_uiStripOffsets += 4;
                            if ((i + 1) * m_iRowsPerStrip <= m_iHeight) iNumRows = m_iRowsPerStrip;
                            else iNumRows = m_iHeight - i * m_iRowsPerStrip;    //  last strip
                        }

                        for (iRow = 0; iRow < iNumRows && y < m_iHeight; iRow++)
                        {
                            for (x = 0; x < m_iWidth; x++)
                            {
                                // Three interleaved bytes per pixel, in R, G, B order, as the
                                // 8,8,8 format requires.
                                cR = br.ReadByte();
                                cG = br.ReadByte();
                                cB = br.ReadByte();
                                // Same luma weights as the palette path. White (255, 255, 255)
                                // gives 255, or 65280 after scaling.
                                usPixel = (ushort)((cR * 30 + cG * 59 + cB * 11) / 100);   //  0.30R + 0.59G + 0.11B
                                if (m_fAutoScale) usPixel *= 256;           //  optionally scale value from eight to sixteen bits
                                hmHmap.Array[y * hmHmap.Width + x] = usPixel;  //  to heightmap data
                            }
                            y++;
                        }
                    }
                }

                return (true);
            }
            catch (IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n" + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            finally
            {
                // Closes the file on every path, including the dimension-check return.
                br.Close();
                fs.Close();
                fs.Dispose();
            }

        }

        //
        //  method:  SaveHeightmap()
        //
        //  write a saveable graphics file with the image data
        //  data scaled where needed to correct pixel format
        //  palette files use red channel only, others convert grayscale to RGB
        //
        public bool SaveHeightmap(string zFilespec, Heightmap hmHmap)
        {
            // The header and every multi-byte value below are emitted by BinaryWriter in
            // little-endian order. The header must therefore say "II" for readers to decode the
            // file correctly.
            m_fTIFFIntel = true;                            //  force little-endian data
            int x, y, iPixel;
            uint uiOffset;
            // Maps the altitude range onto 0..256 for 8-bit optimized export. With AltitudeLow 0
            // and AltitudeHigh 65535 the factor is 256 / 65536 = 1/256, so 65535 becomes 255.99
            // and truncates to 255. With AltitudeLow 1000 and AltitudeHigh 1255 the factor is 1.0,
            // so 1000..1255 maps straight onto 0..255.
            double dScale = 256.0 / (hmHmap.AltitudeHigh - hmHmap.AltitudeLow + 1);
            // The string is padded to exactly 15 characters. With the null written after it, it
            // fills the 16 bytes the entries and offsets assume.
            byte[] pcIdent = System.Text.Encoding.ASCII.GetBytes("HMCS Heightmap ");   //  ASCII Identification, 15 bytes + Null
            // Also 15 characters plus a null, giving 16 bytes. Changing its length would move the
            // date string and the pixel offset.
            byte[] pcSwVer = System.Text.Encoding.ASCII.GetBytes("HMCS 2.0       ");   //  ASCII Software version, 15 bytes + Null
            byte[] pcDateTime;                              //  ASCII DateTime, 19 bytes + Null
            FileStream fs;                                  //  the file
            BinaryWriter bw;                                //  image writer
            // A single DateTime.Now read keeps all date fields consistent, with no risk of a
            // minute or day rolling over between reads.
            DateTime dtNow = DateTime.Now;                  //  one time stamp for all date/time fields

            // Builds "YYYY:MM:DD HH:MM:SS", always 19 ASCII characters because each field is
            // zero-padded. The DateTime entry length of 20 depends on this.
            pcDateTime = System.Text.Encoding.ASCII.GetBytes((dtNow.Year).ToString("0000") + ":" +
                (dtNow.Month).ToString("00") + ":" + (dtNow.Day).ToString("00") + " " +
                (dtNow.Hour).ToString("00") + ":" + (dtNow.Minute).ToString("00") + ":" +
                (dtNow.Second).ToString("00"));


            try
            {
                // FileMode.Create replaces any existing file of that name.
                fs = File.Open(zFilespec, FileMode.Create);
                bw = new BinaryWriter(fs);
            }
            catch
            {
                MessageBox.Show(Properties.Resources.strmsgFileCreateFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }

            //  now write the heightmap as a TIFF format file
            try
            {
                byte[] pcSwap;

                //  write the TIFF header
                if (m_fTIFFIntel == true)                //  Intel
                {
                    bw.Write((ushort)TIFF_BYTEORDER_II);
                    bw.Write((ushort)TIFF_MAGIC_II);
                }
                else                                    //  Mac (not supported)
                {
                    bw.Write((ushort)TIFF_BYTEORDER_MM);
                    bw.Write((ushort)TIFF_MAGIC_MM);
                }

                //  IFD offset
                bw.Write((uint)(16));

                {
                    //  reserved bytes up to the IFD
                    bw.Write((uint)(0));
                    bw.Write((uint)0);

                    switch (m_iFormat)
                    {
                        case (int)Formats.Gray8:                //  type 1: 8-bit grayscale
                            {
                                // The Gray8 and Gray16 layout is: 8-byte header, 8 reserved bytes,
                                // and the IFD at 16. That IFD holds a 2-byte count, 16 entries of
                                // 12 bytes and a 4-byte next-IFD link, ending at 16 + 2 + 192 + 4
                                // = 214. Every hard-coded offset below follows from this, so
                                // adding or removing an entry shifts all of them.
                                bw.Write((ushort)(16));         //  number of Directory Entries (IFD Tags)
                                WriteIFDWidthLength(bw, hmHmap.Width, hmHmap.Length);
                                WriteIFDBitspersample(bw, 8);
                                WriteIFDCompression(bw);            //  no compression (default)
                                WriteIFDPhotometric(bw, TIFF_PMI_BLACKZERO);
                                // The description string starts at 230 and is 16 bytes long: 15
                                // characters plus the terminating null. It ends at 246, where the
                                // software string begins.
                                WriteIFDImagedescription(bw, 16, 230);
                                // Must equal the first byte after the date string (262 + 20 =
                                // 282). The reader seeks here for the pixels.
                                WriteIFDStripoffsets(bw, 282);
                                WriteIFDOrientation(bw);            //  top left    (default)
                                WriteIFDSamplesperpixel(bw, 1);
                                // One strip holds the whole image, so RowsPerStrip equals the
                                // image length and StripOffsets has a count of 1.
                                WriteIFDRowsperstrip(bw, hmHmap.Length);
                                // One byte per cell for 8-bit gray.
                                WriteIFDStripbytecount(bw, hmHmap.Size);
                                // The two resolution rationals occupy 214..229, each 8 bytes as
                                // numerator and denominator. They are written right after the
                                // next-IFD link below.
                                WriteIFDResolution(bw, 214);
                                // The software string takes 246..261 (16 bytes), and the date
                                // string starts at 262.
                                WriteIFDSoftware(bw, 16, 246);
                                // The date is 19 characters plus a null, so 20 bytes at 262..281.
                                // This makes the pixel data start at 282, the offset given to
                                // StripOffsets.
                                WriteIFDDatetime(bw, 20, 262);
                                bw.Write((uint)(0));                //  request for next IFD table # (0 = none)
                                bw.Write((uint)300);                //  x resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  x resolution denominator
                                bw.Write((uint)300);                //  y resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  y resolution denominator
                                bw.Write(pcIdent);
                                bw.Write((byte)0);
                                bw.Write(pcSwVer);
                                bw.Write((byte)0);
                                bw.Write(pcDateTime);
                                bw.Write((byte)0);

                                //  write a single table
                                for (y = 0; y < hmHmap.Length; y++)
                                {
                                    for (x = 0; x < hmHmap.Width; x++)
                                    {
                                        iPixel = hmHmap.Array[y * hmHmap.Width + x];      //  16-bit grayscale
                                        // When not optimized, the top 8 bits of the 16-bit height
                                        // are kept, so 0xABCD becomes 0xAB. When optimized, the
                                        // height is rebased to AltitudeLow and scaled by dScale
                                        // into 0..255.
                                        if (m_fOptimized == false) iPixel = iPixel >> 8;  //  export optimized (16-bit), otherwise 8-bit proper
                                        else
                                        {
                                            iPixel -= hmHmap.AltitudeLow;
                                            iPixel = (int)(iPixel * dScale);
                                        }

                                        // Only the low byte is written. With the optimized scale
                                        // the value stays at most 255 for heights within
                                        // AltitudeLow..AltitudeHigh.
                                        bw.Write((byte)iPixel);
                                    }
                                }
                                break;
                            }

                        case (int)Formats.Gray16:               //  type 3: 16-bit grayscale
                            {
                                bw.Write((ushort)(16));         //  number of Directory Entries (IFD Tags)
                                WriteIFDWidthLength(bw, hmHmap.Width, hmHmap.Length);
                                WriteIFDBitspersample(bw, 16);
                                WriteIFDCompression(bw);            //  no compression (default)
                                WriteIFDPhotometric(bw, TIFF_PMI_BLACKZERO);
                                WriteIFDImagedescription(bw, 16, 230);
                                WriteIFDStripoffsets(bw, 282);
                                WriteIFDOrientation(bw);            //  top left    (default)
                                WriteIFDSamplesperpixel(bw, 1);
                                WriteIFDRowsperstrip(bw, hmHmap.Length);
                                // Two bytes per cell for 16-bit gray.
                                WriteIFDStripbytecount(bw, hmHmap.Size * 2);
                                WriteIFDResolution(bw, 214);
                                WriteIFDSoftware(bw, 16, 246);
                                WriteIFDDatetime(bw, 20, 262);
                                bw.Write((uint)(0));                //  request for next IFD table # (0 = none)
                                bw.Write((uint)300);                //  x resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  x resolution denominator
                                bw.Write((uint)300);                //  y resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  y resolution denominator
                                bw.Write(pcIdent);
                                bw.Write((byte)0);
                                bw.Write(pcSwVer);
                                bw.Write((byte)0);
                                bw.Write(pcDateTime);
                                bw.Write((byte)0);

                                //  write a single table
                                for (y = 0; y < hmHmap.Length; y++)
                                {
                                    for (x = 0; x < hmHmap.Width; x++)
                                    {
                                        iPixel = hmHmap.Array[y * hmHmap.Width + x];      //  16-bit grayscale

                                        // m_fTIFFIntel is set to true at the top of this method,
                                        // so within this method the little-endian write is the
                                        // path taken. BinaryWriter writes ushort little-endian,
                                        // which matches the "II" header.
                                        if (m_fTIFFIntel == true) bw.Write((ushort)iPixel);
                                        else
                                        {
                                            pcSwap = BitConverter.GetBytes((ushort)iPixel);
                                            Array.Reverse(pcSwap);
                                            bw.Write(BitConverter.ToInt16(pcSwap, 0));
                                        }
                                    }
                                }
                                break;
                            }

                        case (int)Formats.Palette8:             //  type 2: 8-bit paletted, color map 16 bits per entry, red, green, blue respectively
                            {
                                // The palette layout has 17 entries, one more for ColorMap, so the
                                // IFD ends at 16 + 2 + 204 + 4 = 226. Resolution then sits at 226,
                                // the description at 242, software at 258, the date at 274, and
                                // the color map at 294.
                                bw.Write((ushort)(17));         //  number of Directory Entries (IFD Tags)
                                WriteIFDWidthLength(bw, hmHmap.Width, hmHmap.Length);
                                WriteIFDBitspersample(bw, 8);
                                WriteIFDCompression(bw);            //  no compression (default)
                                WriteIFDPhotometric(bw, TIFF_PMI_PALETTE);
                                WriteIFDImagedescription(bw, 16, 242);
                                // The pixels follow the color map: 294 + 3 * 256 entries * 2 bytes
                                // = 294 + 1536 = 1830.
                                WriteIFDStripoffsets(bw, 1830);
                                WriteIFDOrientation(bw);            //  top left    (default)
                                WriteIFDSamplesperpixel(bw, 1);
                                WriteIFDRowsperstrip(bw, hmHmap.Length);
                                WriteIFDStripbytecount(bw, hmHmap.Size);
                                WriteIFDResolution(bw, 226);
                                WriteIFDSoftware(bw, 16, 258);
                                WriteIFDDatetime(bw, 20, 274);
                                bw.Write((ushort)TIFF_TAG_COLORMAP);    //  color map tag for palette files
                                bw.Write((ushort)TIFF_TYP_SHORT);       //  type
                                bw.Write((uint)(768));          //  768 entries
                                // The color map begins right after the 20-byte date string at 274.
                                // The count 768 is 3 channels of 256 16-bit values, the only count
                                // the reader accepts.
                                uiOffset = 294;
                                bw.Write((uint)(uiOffset));     //  offset to the color map
                                bw.Write((uint)(0));
                                bw.Write((uint)300);                //  x resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  x resolution denominator
                                bw.Write((uint)300);                //  y resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  y resolution denominator

                                bw.Write(pcIdent);
                                bw.Write((byte)0);
                                bw.Write(pcSwVer);
                                bw.Write((byte)0);
                                bw.Write(pcDateTime);
                                bw.Write((byte)0);

                                //  red
                                for (x = 0; x < 256; x++)
                                {
                                    bw.Write((ushort)(x * 256));
                                }

                                //  green
                                for (x = 0; x < 256; x++)
                                {
                                    bw.Write((ushort)(x * 256));
                                }

                                //  blue
                                for (x = 0; x < 256; x++)
                                {
                                    bw.Write((ushort)(x * 256));
                                }

                                for (y = 0; y < hmHmap.Length; y++)
                                {
                                    for (x = 0; x < hmHmap.Width; x++)
                                    {
                                        iPixel = hmHmap.Array[y * hmHmap.Width + x];    //  16-bit grayscale
                                        if (m_fOptimized == false) iPixel = iPixel >> 8;//  export optimized (16-bit), otherwise 8-bit proper
                                        else
                                        {
                                            iPixel -= hmHmap.AltitudeLow;
                                            iPixel = (int)(iPixel * dScale);
                                        }

                                        bw.Write((byte)iPixel);
                                    }
                                }
                                break;
                            }

                        case (int)Formats.RGB24:            //  type 4: 24-bit truecolor
                            {
                                // The RGB layout has 16 entries, so the IFD again ends at 214. The
                                // three 16-bit BitsPerSample values plus a 2-byte pad fill
                                // 214..221, and resolution moves to 222. The description starts at
                                // 238, software at 254 and the date at 270, which puts the pixels
                                // at 290.
                                bw.Write((ushort)(16));         //  number of Directory Entries (IFD Tags)
                                WriteIFDWidthLength(bw, hmHmap.Width, hmHmap.Length);
                                // BitsPerSample is written by hand here because three shorts (6
                                // bytes) do not fit the 4-byte value field. The entry therefore
                                // holds an offset (214) instead of the values.
                                bw.Write((ushort)TIFF_TAG_BITSSAMPLE);  //  bits per sample value
                                bw.Write((ushort)TIFF_TYP_SHORT);       //  unsigned integer datatype
                                bw.Write((uint)(3));            //  rgb 8,8,8 lengths
                                uiOffset = 214;                 //  bitspersample offset
                                bw.Write((uint)(uiOffset));
                                WriteIFDCompression(bw);            //  no compression (default)
                                WriteIFDPhotometric(bw, TIFF_PMI_RGB);
                                WriteIFDImagedescription(bw, 16, 238);
                                WriteIFDStripoffsets(bw, 290);
                                WriteIFDOrientation(bw);            //  top left    (default)
                                WriteIFDSamplesperpixel(bw, 3);
                                WriteIFDRowsperstrip(bw, hmHmap.Length);
                                WriteIFDStripbytecount(bw, hmHmap.Size * 3);
                                WriteIFDResolution(bw, 222);
                                WriteIFDSoftware(bw, 16, 254);
                                WriteIFDDatetime(bw, 20, 270);
                                bw.Write((uint)(0));                //  request for next IFD table # (0 = none)
                                bw.Write((ushort)(8));              //  red bit per sample value
                                bw.Write((ushort)(8));              //  grn ""		""	    ""
                                bw.Write((ushort)(8));              //  blu ""		""	    ""
                                // The pad keeps the following rationals starting on the offset 222
                                // that the resolution entry points to.
                                bw.Write((ushort)(0));              //  2 byte pad   (to align offsets)
                                bw.Write((uint)300);                //  x resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  x resolution denominator
                                bw.Write((uint)300);                //  y resolution numerator   (unknown = 300)
                                bw.Write((uint)1);                  //  y resolution denominator

                                bw.Write(pcIdent);
                                bw.Write((byte)0);
                                bw.Write(pcSwVer);
                                bw.Write((byte)0);
                                bw.Write(pcDateTime);
                                bw.Write((byte)0);

                                for (y = 0; y < hmHmap.Length; y++)
                                {
                                    for (x = 0; x < hmHmap.Width; x++)
                                    {
                                        iPixel = hmHmap.Array[y * hmHmap.Width + x];    //  16-bit grayscale
                                        if (m_fOptimized == false) iPixel = iPixel >> 8;    //  export optimized (16-bit), otherwise 8-bit proper
                                        else
                                        {
                                            iPixel -= hmHmap.AltitudeLow;
                                            iPixel = (int)(iPixel * dScale);
                                        }

                                        // The same gray byte is written to R, G and B, so every
                                        // pixel is neutral gray. That gives three bytes per cell,
                                        // matching Size * 3 in StripByteCount.
                                        bw.Write((byte)iPixel);
                                        bw.Write((byte)iPixel);
                                        bw.Write((byte)iPixel);
                                    }
                                }
                                break;
                            }
                    }
                }

                bw.Flush();
                return (true);
            }

            catch (IOException e)
            {
                MessageBox.Show(Properties.Resources.strmsgFileSaveError + "\n" + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            finally
            {
                bw.Close();
                fs.Close();
                fs.Dispose();
            }

        }


        //
        //  private methods for getting properties
        //
        //  method: PropCheckHeader()
        //
        private bool PropCheckHeader(FileStream fs, BinaryReader br, uTIFFHEADER th)
        {
            if (th.usByteOrder == TIFF_BYTEORDER_II)    //  intel
            {
                // BinaryReader reads little-endian, so a valid "II" file yields 42 here.
                // TIFF_MAGIC_MM is 42 * 256 because those same bytes read little-endian in a
                // big-endian file come out byte-swapped.
                if (th.usMagic == TIFF_MAGIC_II)
                {
                    // The IFD cannot start inside the 8-byte header, and its offset must not pass
                    // the end of the file.
                    if ((th.uiIFDOffset >= TIFF_SIZEOF_HEADER) &&
                        (th.uiIFDOffset <= fs.Length))
                    {
                        return (true);
                    }
                    else MessageBox.Show("Invalid TIFF IFD Table Offset pointer.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else MessageBox.Show("Unknown TIFF file format or the file is corrupt.\nThe File Header Magic field in not Intel.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (th.usByteOrder == TIFF_BYTEORDER_MM)   //  motorola
            {
                // Big-endian files are rejected outright, because every later read assumes
                // little-endian values.
                MessageBox.Show("Mac (Motorola big-endian) TIFF format is not currently supported.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else MessageBox.Show("Invalid TIFF file or the file is corrupt.\nThe File Header ByteOrder field value is unknown.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return (false);
        }

        //  method: PropCheckIFDTable()
        //
        private bool PropCheckIFDTable(FileStream fs, uTIFFHEADER th, ushort usIFDCount)
        {
            if (usIFDCount == 0)
            {
                MessageBox.Show("Invalid TIFF IFD Table entry count of 0 entries.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }

            // The whole directory must lie inside the file: offset + 2-byte count + 12 bytes per
            // entry + 4-byte next link. For example, offset 16 with 16 entries needs a length of
            // at least 214. The sum is computed as uint.
            if ((th.uiIFDOffset + TIFF_SIZEOF_IFDCOUNT + (usIFDCount * TIFF_SIZEOF_IFDENTRY) + TIFF_SIZEOF_IFDEND) <= fs.Length)
            {
                return (true);
            }
            else MessageBox.Show("Invalid TIFF IFD Table size.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return (false);
        }

        //  method: PropSupportedCompression()
        //
        private bool PropSupportedCompression()
        {
            string zCompr;

            // Zero means no Compression entry was read, because the field starts at 0 and no real
            // compression code is 0.
            if (m_iCompression == 0)        //  if not specified, default to TIFF_COMPR_NONE
            {
                m_iCompression = (int)TIFF_COMPR_NONE;
                MessageBox.Show("No TIFF IFD Entry for Compression type was found.\nAttempting to open the file with Compression type of None.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (m_iCompression == (int)TIFF_COMPR_NONE) return (true);
            else
            {
                if (m_iCompression == (int)TIFF_COMPR_HUFFMAN) zCompr = "(CCITT 1D Modified Huffman encoding).";
                else if (m_iCompression == (int)TIFF_COMPR_T4) zCompr = "(CCITT T.4 Group 3 Fax bi-level encoding).";
                else if (m_iCompression == (int)TIFF_COMPR_T6) zCompr = "(CCITT T.6 Group 4 Fax bi-level encoding).";
                else if (m_iCompression == (int)TIFF_COMPR_LZW) zCompr = "(LZW [Lempel-Ziv & Welch] encoding).";
                else if (m_iCompression == (int)TIFF_COMPR_JPG) zCompr = "(JPEG encoding).";
                else if (m_iCompression == (int)TIFF_COMPR_PACKBIT) zCompr = "(PackBits run-length encoding).";
                else zCompr = "(unknown compression format " + Convert.ToString(m_iCompression) + ").";

                MessageBox.Show("Compressed TIFF format is not supported.  " + zCompr, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
        }

        //  method: PropSupportedFormat()
        //
        //  check type and number of samples to see what the format is
        //
        private bool PropSupportedFormat(BinaryReader br)
        {
            ushort usR, usG, usB;
            bool fResult = false;

            // Format is chosen from three things: the BitsPerSample count, SamplesPerPixel and
            // PhotometricInterpretation. Only BlackIsZero gray, 8-bit palette and 8,8,8 RGB pass.
            // WhiteIsZero (0), the value when no Photometric entry was read, is rejected.
            if (m_iBitsPerSampleCount == 1)
            {
                if (m_iSamplesPerPixel == 1)
                {
                    if (m_uiBitsPerSample == 8)
                    {
                        if (m_iPhotometric == TIFF_PMI_BLACKZERO)
                        {
                            m_iFormat = (int)Formats.Gray8;
                            fResult = true;
                        }
                        else if (m_iPhotometric == TIFF_PMI_PALETTE)
                        {
                            m_iFormat = (int)Formats.Palette8;
                            fResult = true;
                        }
                        else fResult = false;
                    }
                    else if (m_uiBitsPerSample == 16)
                    {
                        if (m_iPhotometric == TIFF_PMI_BLACKZERO)
                        {
                            m_iFormat = (int)Formats.Gray16;
                            fResult = true;
                        }
                        else fResult = false;
                    }
                    else fResult = false;
                }       //  more than 1 sample per pixel is bad for us (ok for paletted tif, though)
                else fResult = false;
            }
            else if (m_iBitsPerSampleCount == 3)        //  3 color samples (rgb) per pixel
            {
                if (m_iSamplesPerPixel == 3)            //  more than 3 sample per pixel is bad for us (ok for RGB tif alpha channel)
                {
                    if (m_iPhotometric == TIFF_PMI_RGB)
                    {
                        // When there are three samples, the field holds the offset of three
                        // shorts, not a bit depth. Reading them moves the stream away from the
                        // IFD.
                        br.BaseStream.Position = m_uiBitsPerSample;     //  m_uiBitsPerSample is actually an offset
                        usR = br.ReadUInt16();      //  little-endian
                        usG = br.ReadUInt16();
                        usB = br.ReadUInt16();

                        // All three depths must be 8 bits.
                        if (usR == 8 && usG == 8 && usB == 8)   //  only interested in 24-bit RGB
                        {
                            m_iFormat = (int)Formats.RGB24;
                            fResult = true;
                        }
                        else fResult = false;
                    }
                    else fResult = false;
                }
                else fResult = false;
            }
            else
            {
                //  unknown count or sample count
                fResult = false;
            }

            if (fResult == false) MessageBox.Show("The TIFF file format is not supported.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return (fResult);
        }

        //  method: PropSupportedOrientation()
        //
        private bool PropSupportedOrientation()
        {
            // Zero means no Orientation entry was read. In that case the image is treated as
            // top-left, with rows stored top to bottom.
            if (m_iOrientation == 0)        //  if not specified, default to Orientation TopLeft
            {
                m_iOrientation = (int)TIFF_ORIENT_TOP_LEFT;
                MessageBox.Show("No TIFF IFD Entry for Orientation type was found.\nAttempting to open the file with Orientation type of Top-Left.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (m_iOrientation == (int)TIFF_ORIENT_TOP_LEFT) return (true);
            else
            {
                MessageBox.Show("Compressed TIFF format is not supported.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
        }

        //  method: PropValidImageEntries()
        //
        //  test all tags needed: count and value or offset = not zero
        //  xres, yres, and software are optional
        //
        private bool PropValidImageEntries()
        {
            bool fPass = true;

            // A zero in any of these means the tag was missing or empty. Without it the strip
            // reader would seek to offset 0 or read no rows.
            if (m_iBitsPerSampleCount == 0) fPass = false;      //  other true and pass
            if (m_uiBitsPerSample == 0) fPass = false;
            if (m_iStripOffsetsCount == 0) fPass = false;
            if (m_uiStripOffsets == 0) fPass = false;
            if (m_iSamplesPerPixel == 0) fPass = false;
            if (m_iRowsPerStrip == 0) fPass = false;
            if (m_iStripBytesCount == 0) fPass = false;
            if (m_iStripBytes == 0) fPass = false;

            if (fPass == false) MessageBox.Show("The TIFF IFD Entries for the image data are invalid.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return (fPass);
        }



        //
        //  private methods for setting properties
        //
        //  method: WriteIFDWidthLength()
        //  two tags
        //
        private void WriteIFDWidthLength(BinaryWriter bw, int iWidth, int iLength)
        {
            bw.Write((ushort)TIFF_TAG_WIDTH);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            // The value is cast to ushort, so widths and lengths must fit in 16 bits. The
            // following pad fills the 4-byte value field, because a SHORT value sits in its first
            // two bytes.
            bw.Write((ushort)iWidth);
            bw.Write((ushort)0);           //  pad item

            bw.Write((ushort)TIFF_TAG_LENGTH);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write((ushort)iLength);
            bw.Write((ushort)0);           //  pad item
        }

        //  method: WriteIFDBitspersample()
        //
        private void WriteIFDBitspersample(BinaryWriter bw, ushort usBPS)
        {
            bw.Write((ushort)TIFF_TAG_BITSSAMPLE);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write(usBPS);
            bw.Write((ushort)0);           //  pad item
        }

        //  method: WriteIFDCompression()
        //
        private void WriteIFDCompression(BinaryWriter bw)
        {
            //  this one is always none because we have all the image data, in order
            bw.Write((ushort)TIFF_TAG_COMPRESSION);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write((ushort)TIFF_COMPR_NONE);
            bw.Write((ushort)0);        //  pad item
        }

        //  method: WriteIFDPhotometric()
        //
        private void WriteIFDPhotometric(BinaryWriter bw, ushort usPMI)
        {
            //  tag specifies color interpretation color-pallete, grayscale, rgb
            bw.Write((ushort)TIFF_TAG_PMI);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write(usPMI);
            bw.Write((ushort)0);        //  pad item
        }

        //  method: WriteIFDImageDescription()
        //
        private void WriteIFDImagedescription(BinaryWriter bw, uint uiStringLen, uint uiStringOffset)
        {
            bw.Write((ushort)TIFF_TAG_IMAGEDESC);
            bw.Write((ushort)TIFF_TYP_ASCII);
            // ASCII counts include the terminating null, which is why the callers pass 16 and 20
            // rather than 15 and 19.
            bw.Write((uint)(uiStringLen));
            bw.Write((uint)(uiStringOffset));
        }
        
        //  method: WriteIFDOrientation()
        //
        private void WriteIFDOrientation(BinaryWriter bw)
        {
            //  default = top left
            bw.Write((ushort)TIFF_TAG_ORIENTATION);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write((ushort)TIFF_ORIENT_TOP_LEFT);
            bw.Write((ushort)0);       //  pad item
        }

        //  method: WriteIFDStripoffsets()
        //
        private void WriteIFDStripoffsets(BinaryWriter bw, uint uiStripOffsets)
        {
            bw.Write((ushort)TIFF_TAG_STRIPOFFS);
            bw.Write((ushort)TIFF_TYP_LONG);
            bw.Write((uint)(1));
            // LONG fits the 4-byte value field, so the strip offset is stored directly with no
            // pad.
            bw.Write(uiStripOffsets);
        }

        //  method: WriteIFDSamplesperpixel()
        //
        private void WriteIFDSamplesperpixel(BinaryWriter bw, ushort usSPP)
        {
            bw.Write((ushort)TIFF_TAG_SAMPLEPIXEL);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write(usSPP);
            bw.Write((ushort)0);       //  pad item
        }

        //  method: WriteIFDRowsperstrip()
        //
        private void WriteIFDRowsperstrip(BinaryWriter bw, int iRPS)
        {
            bw.Write((ushort)TIFF_TAG_ROWSSTRIP);
            bw.Write((ushort)TIFF_TYP_LONG);
            bw.Write((uint)(1));
            bw.Write((uint)iRPS);
        }

        //  method: WriteIFDStripbytecount()
        //
        private void WriteIFDStripbytecount(BinaryWriter bw, int iSBC)
        {
            bw.Write((ushort)TIFF_TAG_STRIPBYTES);
            bw.Write((ushort)TIFF_TYP_LONG);
            bw.Write((uint)(1));
            bw.Write((uint)iSBC);
        }

        //  method: WriteIFDResolution()
        //
        private void WriteIFDResolution(BinaryWriter bw, uint uiXResOffset)
        {
            bw.Write((ushort)TIFF_TAG_XRES);
            bw.Write((ushort)TIFF_TYP_RATIONAL);
            bw.Write((uint)(1));
            // RATIONAL is 8 bytes and never fits the 4-byte field, so both resolution entries hold
            // offsets. Y follows X by 8 bytes, so the caller must write the X pair and then the Y
            // pair in that order.
            bw.Write(uiXResOffset);       //  x = numerator, x + 4 = denominator

            bw.Write((ushort)TIFF_TAG_YRES);
            bw.Write((ushort)TIFF_TYP_RATIONAL);
            bw.Write((uint)(1));
            bw.Write(uiXResOffset + 8);    //  y = numerator, y + 4 = denominator

            //  units of resolution tags 
            bw.Write((ushort)TIFF_TAG_RESUNIT);
            bw.Write((ushort)TIFF_TYP_SHORT);
            bw.Write((uint)(1));
            bw.Write((ushort)TIFF_RESUNIT_INCH);
            bw.Write((ushort)0);       //  pad item
        }

        //  method: WriteIFDSoftware()
        //
        private void WriteIFDSoftware(BinaryWriter bw, uint uiStringLen, uint uiStringOffset)
        {
            bw.Write((ushort)TIFF_TAG_SOFTWARE);
            bw.Write((ushort)TIFF_TYP_ASCII);
            bw.Write((uint)(uiStringLen));
            bw.Write((uint)(uiStringOffset));
        }

        //  method: WriteIFDDatetime()
        //
        private void WriteIFDDatetime(BinaryWriter bw, uint uiStringLen, uint uiStringOffset)
        {
            //  format: "YYYY:MM:DD HH:MM:SS" = 19 bytes + null = 20 to get alignment
            bw.Write((ushort)TIFF_TAG_DATETIME);
            bw.Write((ushort)TIFF_TYP_ASCII);
            bw.Write((uint)(uiStringLen));
            bw.Write((uint)(uiStringOffset));
        }

    }
}
