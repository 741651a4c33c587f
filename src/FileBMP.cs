using System;
using System.IO;
using System.Windows.Forms;

namespace HMCS {
/*
 * FileBMP class
 */
public class FileBMP
{
// Struct sizes
private const int SIZEOF_BFH = 14;
private const int SIZEOF_BIH = 40;

// Compression values
private const int BMPPALETTE_QUAD   = 0;
private const int BI_RGB            = 0;
private const int BI_RLE8           = 1;
private const int BI_RLE4           = 2;
private const int BI_BITFIELDS      = 3;
private const int BI_JPEG           = 4;
private const int BI_PNG            = 5;
private const int SIZEOF_BCH = 12;
private const int BMPPALETTE_TRIPLE = 1;

private struct BITMAPCOREHEADER
{
	public int       bcSize;
	public short     bcWidth;
	public short     bcHeight;
	public short     bcPlanes;
	public short     bcBitCount;
}

private struct BITMAPFILEHEADER
{
	public short     bfType;
	public int       bfSize;
	public short     bfReserved1;
	public short     bfReserved2;
	public int       bfOffBits;
}

private struct BITMAPINFOHEADER
{
	public int     biSize;
	public int     biWidth;
	public int     biHeight;
	public short   biPlanes;
	public short   biBitCount;
	public int     biCompression;
	public int     biSizeImage;
	public int     biXPelsPerMeter;
	public int     biYPelsPerMeter;
	public int     biClrUsed;
	public int     biClrImportant;
}

public static string[] ExportFormatsList = new string[] { "8-bit 256 Color", "24-bit RGB Color", "32-bit RGBA Color" };


// Enumerations
public enum Compressions
{
	Unknown = 0,
    None,
    RLE8,
    RLE4,
    Bitfields,
    JPEG,
    PNG
}

public enum Formats
{
	Unknown = 0,
	Mono,
	Grayscale8,
	Grayscale16,
	Palette4,
	Palette8,
	RGB16,
	BGR24,
	BGRA32,
	JPEG,
	PNG
}

private enum Stride
{
	Win16 = 0,
	Win32,
}

// Variables
private bool m_fAutoScale;
private bool m_fBitmapInfoHeaderType = false;
private bool m_fBitsAreTopDown = false;
private bool m_fOptimized;
private int m_iFormat;
private int m_iWidth;
private int m_iHeight;
private int m_iCompression;
private int m_iStride;
private int m_iPaletteColorsUsed = 0;

/// <summary>
/// Class initialization.
/// </summary>
public
FileBMP()
{
	m_iFormat     = (int)Formats.Unknown;
	m_iWidth      = 0;
	m_iHeight     = 0;
	m_iCompression = (int)Compressions.Unknown;
	m_fAutoScale   = true;
	m_fOptimized   = true;
}



/// <summary>
/// Gets or sets the sample format.
/// </summary>
/// <value>The sample format.</value>
public int
Format
{
	get {
		return (m_iFormat);
	}
	
	set {
		m_iFormat = value;
	}
}



/// <summary>
/// Gets or sets the image width value.
/// </summary>
/// <value>The image width value.</value>
public int
Width
{
	get {
		return (m_iWidth);
	}

	set {
		m_iWidth = value;
	}
}



/// <summary>
/// Gets or sets the image height value.
/// </summary>
/// <value>The image height value.</value>
public int
Height
{
	get {
		return (m_iHeight);
	}

	set {
		m_iHeight = value;
	}
}



/// <summary>
/// Gets the width (x) and/or height (y) properties from a BMP file.
/// </summary>
/// <returns></returns>
/// <param name="zFilespec">File specification (sPath).</param>
/// <remarks>Supported BMP formats are 1, 4, 8, 16, 24 and 32.</remarks>
public bool
GetProperties(string zFilespec)
{
	bool   fSuccess;
	bool   fGrayscalePalette;
	int    hi;
	int    nStride;
	FileStream       fs;
	BinaryReader     br;
	byte[]           baPalette;

	fSuccess = false;
	fGrayscalePalette = false;
	
	try {
		// Open our heightmap file
		fs = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
		br = new BinaryReader(fs);
	}
	catch (Exception eFileIO) {
		MessageBox.Show(Properties.Resources.strmsgFileOpenError + "\n" + eFileIO.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}

	try {
		BITMAPFILEHEADER bfh;
		BITMAPINFOHEADER bih;
		BITMAPCOREHEADER bch;

		// Check the file length (it should be at least 26 bytes)
		if (fs.Length < 26) {
			MessageBox.Show(Properties.Resources.strmsgBMPInvalid + "\n" + Properties.Resources.strmsgBMPBadLength, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return (false);
		}

		// Read the file header
		bfh  = new BITMAPFILEHEADER();
		bfh.bfType       = br.ReadInt16();
		bfh.bfSize       = br.ReadInt32();
		bfh.bfReserved1  = br.ReadInt16();
		bfh.bfReserved2  = br.ReadInt16();
		bfh.bfOffBits    = br.ReadInt32();


		// Check the type
		if (bfh.bfType != 0x4D42) {
			MessageBox.Show(Properties.Resources.strmsgBMPInvalid + "\n" + Properties.Resources.strmsgBMPBadBihType, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return (false);
		}


		// Check the file size
		if (fs.Length != bfh.bfSize) {
			MessageBox.Show(Properties.Resources.strmsgBMPInvalid + "\n" + Properties.Resources.strmsgBMPBadBihSize, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return (false);
		}

		// Now read the remaining header info
		bih = new BITMAPINFOHEADER();
		bch = new BITMAPCOREHEADER();
		bih.biSize = br.ReadInt32();
        // V3 or greater (Windows / "BGR") vs. v2 or less (OS/2 / "RGB")
		if (bih.biSize == SIZEOF_BIH) {
			m_fBitmapInfoHeaderType = true;
			bih.biWidth = br.ReadInt32();
			bih.biHeight = br.ReadInt32();
			bih.biPlanes = br.ReadInt16();
			bih.biBitCount = br.ReadInt16();
			bih.biCompression = br.ReadInt32();
			bih.biSizeImage = br.ReadInt32();
			bih.biXPelsPerMeter = br.ReadInt32();
			bih.biYPelsPerMeter = br.ReadInt32();
			bih.biClrUsed = br.ReadInt32();
			bih.biClrImportant = br.ReadInt32();

			m_iPaletteColorsUsed = bih.biClrUsed;
			
			// When planes is not 1, fSuccess stays false and no message is shown.
			if (bih.biPlanes == 1) {
				m_iWidth = bih.biWidth;
				m_iHeight = bih.biHeight;

				// Negative height indicates bottom-up vs. top-down
				if (m_iHeight < 0) {
					m_iHeight = Math.Abs(m_iHeight);
					m_fBitsAreTopDown = true;
				}

				// Check for possible greyscale palettes
				if (bih.biCompression == BI_RGB)
				{
					if (bih.biBitCount == 8)
					{
						if (m_iPaletteColorsUsed == 0)
							m_iPaletteColorsUsed = 256;
                        // The reader sits right after the 40-byte header, so the palette is read
                        // from here. biClrUsed of 0 means a full 256 entries, and at most 256
                        // four-byte entries are read.
                        baPalette = br.ReadBytes(Math.Min(m_iPaletteColorsUsed, 256) * 4);

						// Detect a greyscale palette whose entries equal their indices
						fGrayscalePalette = true;
						// An entry passes only when its three colour bytes are equal and equal its
						// index: entry 7 must be 7, 7, 7. The fourth byte is ignored. A palette
						// shorter than 256 entries, or a short read at end of file, is checked
						// only as far as it goes.
						for (hi = 0; hi + 2 < baPalette.Length; hi += 4)
						{
							if (baPalette[hi + 0] != baPalette[hi + 1] || baPalette[hi + 0] != hi / 4)
							{
								fGrayscalePalette = false;
								break;
							}

							if (baPalette[hi + 0] != baPalette[hi + 2])
							{
								fGrayscalePalette = false;
								break;
							}
						}
					}
				}

				// Get BMP format
				switch (bih.biBitCount) {
					case 0 :                           // compressed jpeg or png
						switch (bih.biCompression) {
							case BI_JPEG :
								m_iFormat = (int)Formats.JPEG;
								break;

							case BI_PNG :
								m_iFormat = (int)Formats.PNG;
								break;

							default :
								m_iFormat = (int)Formats.Unknown;
								break;
						}

						break;

					case 1 :                           // Mono
						m_iFormat = (int)Formats.Mono;
						break;

					case 4 :                           // Palette
						m_iFormat = (int)Formats.Palette4;
						break;

					case 8 :                           // Grayscale/Palette
						if (fGrayscalePalette == true)
							m_iFormat = (int)Formats.Grayscale8;
                        else
							m_iFormat = (int)Formats.Palette8;
						break;

					// Every 16-bit file is treated as 16-bit grayscale, never as RGB16.
					case 16 :                          // 16-bit grayscale
						m_iFormat = (int)Formats.Grayscale16;
						break;

					case 24 :                          // RGB888
						m_iFormat = (int)Formats.BGR24;
						break;

					case 32 :                          // RGB888 (including Alpha)
						m_iFormat = (int)Formats.BGRA32;
						break;

					default :
						m_iFormat = (int)Formats.Unknown;
						break;
				}

				// Get compression
				switch (bih.biCompression) {
					case BI_RGB :
						m_iCompression = (int)Compressions.None;
						break;

					case BI_RLE8 :
						m_iCompression = (int)Compressions.RLE8;
						break;

					case BI_RLE4 :
						m_iCompression = (int)Compressions.RLE4;
						break;

					case BI_BITFIELDS :
						m_iCompression = (int)Compressions.Bitfields;
						break;

					case BI_JPEG :
						m_iCompression = (int)Compressions.JPEG;
						break;

					case BI_PNG :
						m_iCompression = (int)Compressions.PNG;
						break;

					default :
						m_iCompression = (int)Compressions.Unknown;
						break;
				}

				// Ensure only uncompressed files
				if (m_iCompression != (int)Compressions.None) {
					MessageBox.Show(Properties.Resources.strmsgBMPNoCompressed, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return (false);
				}

				// Calculate stride
				nStride = (bih.biSizeImage != 0 ? bih.biSizeImage : bfh.bfSize - bfh.bfOffBits) / m_iHeight;
				hi      = (bih.biWidth * (bih.biBitCount / 8) + (4 - 1)) & -4;

				// Rows padded to 4 bytes mark the file as Win32. Any other measured stride falls
				// back to Win16, which LoadHeightmap pads to 2 bytes.
				if ((nStride - hi) == 0)
					m_iStride = (int)Stride.Win32;
				else
					m_iStride = (int)Stride.Win16;

				fSuccess = true;
			}
		}
		else {
			// OS/2 core header
			if (bih.biSize == SIZEOF_BCH) {
				// The core header holds 16-bit width and height. There is no top-down handling
				// here, and an 8-bit palette is always read as 256 three-byte entries.
				bch.bcSize     = bih.biSize;
				bch.bcWidth    = br.ReadInt16();
				bch.bcHeight   = br.ReadInt16();
				bch.bcPlanes   = br.ReadInt16();
				bch.bcBitCount = br.ReadInt16();
				
				if (bch.bcPlanes == 1) {
					m_iWidth  = bch.bcWidth;
					m_iHeight = bch.bcHeight;

					if (bch.bcBitCount == 8) {
						baPalette = br.ReadBytes(256 * 3);
						m_iPaletteColorsUsed = 256;

						// Detect a greyscale palette whose entries equal their indices
						fGrayscalePalette = true;
						for (hi = 0; hi + 2 < baPalette.Length; hi += 3) {
							if (baPalette[hi + 0] != baPalette[hi + 1] || baPalette[hi + 0] != hi / 3) {
								fGrayscalePalette = false;
								break;
							}
							
							if (baPalette[hi + 0] != baPalette[hi + 2]) {
								fGrayscalePalette = false;
								break;
							}
						}
					}

					switch (bch.bcBitCount) {
						case 1 :
							m_iFormat = (int)Formats.Mono;
							break;

						case 4 :
							m_iFormat = (int)Formats.Palette4;
							break;

						case 8 :
							if (fGrayscalePalette == true)
								m_iFormat = (int)Formats.Grayscale8;
							else
								m_iFormat = (int)Formats.Palette8;
							break;

						case 24 :
							m_iFormat = (int)Formats.BGR24;
							break;
							
						default :
							m_iFormat = (int)Formats.Unknown;
							break;
					}

					// Calculate stride
					nStride = (bfh.bfSize - bfh.bfOffBits) / bch.bcHeight;
					hi      = (bch.bcWidth * (bch.bcBitCount / 8) + (4 - 1)) & -4;

					if ((nStride - hi) == 0)
						m_iStride = (int)Stride.Win32;
					else
						m_iStride = (int)Stride.Win16;

					fSuccess = true;
				}
			}
			else {
				MessageBox.Show(Properties.Resources.strmsgBMPInvalid + "\n" + Properties.Resources.strmsgBMPBihBchMissing, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}
		}

		return (fSuccess);
	} // fs
	catch (IOException eFileIO) {
		MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n" + eFileIO.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}
	finally {
		br.Close();
		fs.Close();
		fs.Dispose();
	}
}



/// <summary>
/// Loads a BMP file into an existing Heightmap class.
/// </summary>
/// <returns></returns>
/// <param name="zFilespec">File specification (sPath).</param>
/// <param name="hmHmap">Heightmap class.</param>
/// <remarks>Supported BMP formats are 8, 16, 24 and 32.</remarks>
public bool
LoadHeightmap(string zFilespec, Heightmap hmHmap)
{
	// Relies on GetProperties having been run on the same file first: format, size, stride,
	// palette count and row order all come from its fields.
	int      i, j, k, n;
	int      nPadding;
	ushort    v;
	byte     B, G, R, A;
	byte[]   baPalette;
	FileStream       fs;
	BinaryReader     br;

	try {
		// Open our heightmap file
		fs = File.Open(zFilespec, FileMode.Open, FileAccess.Read, FileShare.Read);
		br = new BinaryReader(fs);
	}
	catch (IOException eFileIO) {
		MessageBox.Show(Properties.Resources.strmsgFileOpenError + "\n" + eFileIO.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}
	
	try {
		BITMAPFILEHEADER bfh;

		// Read the file header
		bfh = new BITMAPFILEHEADER();
		bfh.bfType      = br.ReadInt16();
		bfh.bfSize      = br.ReadInt32();
		bfh.bfReserved1 = br.ReadInt16();
		bfh.bfReserved2 = br.ReadInt16();
		bfh.bfOffBits   = br.ReadInt32();

		// Set the nibble width based on our loaded format
		switch (m_iFormat) {
			case (int)Formats.Grayscale8 :
			case (int)Formats.Palette8 :
				n = 1;
				break;

			case (int)Formats.Grayscale16 :
			case (int)Formats.RGB16 :
				n = 2;
				break;

			case (int)Formats.BGR24 :
				n = 3;
				break;

			case (int)Formats.BGRA32 :
				n = 4;
				break;

			default:
				n = 0;
				break;
		}

		// Check if alignment is necessary
		if (m_iStride == (int)Stride.Win32)
			k = 4;
		else
			k = 2;

		// Row padding up to the stride boundary. Example: width 10 in BGR24 gives 30 % 4 = 2, so 2
		// pad bytes under Win32 and 0 under Win16. Mono and Palette4 get n = 0, so no padding, and
		// the pixel switch below leaves the heightmap untouched.
		nPadding = (m_iWidth * n % k);
		if (nPadding != 0)
			nPadding = k - nPadding;

		// Load the BMP palette
		#region Palette
		if (m_iPaletteColorsUsed > 0) {
			baPalette = new byte[256];
			
			if (m_fBitmapInfoHeaderType) {
				// The palette follows the 14-byte file header and the 40-byte info header (14 + 40
				// = 54). The core-header branch starts at 14 + 12 = 26 and uses 3-byte entries.
				br.BaseStream.Position = 54;

				for (n = 0; n < Math.Min(m_iPaletteColorsUsed, baPalette.Length); n++) {
					B = br.ReadByte();
					G = br.ReadByte();
					R = br.ReadByte();
					A = br.ReadByte();

					// Each palette entry becomes a luminance byte using 30/59/11 percent weights:
					// pure red (255, 0, 0) gives 7650 / 100 = 76. Slots past the colours used stay
					// 0.
					baPalette[n] = (byte)((R * 30 + G * 59 + B * 11) / 100);
				}
			}
			else {
				br.BaseStream.Position = 26;
				for (n = 0; n < 256; n++) {
					B = br.ReadByte();
					G = br.ReadByte();
					R = br.ReadByte();

					baPalette[n] = (byte)((R * 30 + G * 59 + B * 11) / 100);
				}
			}
		}
		else
			baPalette = new byte[1];
		#endregion

		// Process the pixel data
		br.BaseStream.Position = bfh.bfOffBits;

		// Bottom-up files store the last image row first, so filling starts at the bottom row and
		// moves up.
		if (m_fBitsAreTopDown == true)
			i = 0;
		else
			i = (m_iHeight - 1);


		for (j = 0; j < m_iHeight; j++) {
			for (k = 0; k < m_iWidth; k++) {
				switch (m_iFormat) {
					case (int)Formats.Palette8 :
						A = br.ReadByte();
						v = baPalette[A];
						// Scales 0..255 into the 16-bit range: 255 * 256 = 65280.
						if (m_fAutoScale)
							v *= 256;
						hmHmap.Array[i * m_iWidth + k] = v;
						break;

					case (int)Formats.Grayscale8 :
						v = br.ReadByte();
						if (m_fAutoScale)
							v *= 256;
						hmHmap.Array[i * m_iWidth + k] = v;
						break;

					case (int)Formats.Grayscale16 :
						// Two-byte little-endian samples are stored unscaled.
						v = br.ReadUInt16();
						hmHmap.Array[i * m_iWidth + k] = v;
						break;

					case (int)Formats.BGR24 :
						B = br.ReadByte();
						G = br.ReadByte();
						R = br.ReadByte();
						// Same 30/59/11 luminance as the palette: (200, 100, 50) gives (6000 +
						// 5900 + 550) / 100 = 124.
						v = (ushort)((R * 30 + G * 59 + B * 11) / 100);
						if (m_fAutoScale)
							v *= 256;
						hmHmap.Array[i * m_iWidth + k] = v;
						break;

					case (int)Formats.BGRA32 :
						B = br.ReadByte();
						G = br.ReadByte();
						R = br.ReadByte();
						A = br.ReadByte();
						v = (ushort)((R * 30 + G * 59 + B * 11) / 100);
						if (m_fAutoScale)
							v *= 256;
						hmHmap.Array[i * m_iWidth + k] = v;
						break;
				}
			} // k

			// Skips the row padding so the next row starts on its boundary.
			if (nPadding > 0) {
				for (k = 0; k < nPadding; k++)
					br.ReadByte();
			}


			// Move up or down depending on the type
			if (m_fBitsAreTopDown == true)
				i++;
			else
				i--;
		} // j

		return (true);
	} // fs
	catch (IOException eFileIO) {
		MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n" + eFileIO.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}
	finally {
		br.Close();
		fs.Close();
		fs.Dispose();
	}
}



/// <summary>
/// Saves a BMP file out from the Heightmap class.
/// </summary>
/// <returns></returns>
/// <param name="zFilespec">File specification (sPath).</param>
/// <param name="hmHmap">Heightmap class.</param>
/// <remarks>Supported BMP formats are 8, 16, 24 and 32.</remarks>
public bool
SaveHeightmap(string zFilespec, Heightmap hmHmap)
{
	int      i, j, k, nPadding;
	int      iWidth, iLength;
	double   dAltitudeFactor;
	FileStream       fs;
	BinaryWriter     bw;

	// Ready our filter, altitude and dimensions
	dAltitudeFactor = 256.00 / (hmHmap.AltitudeHigh - hmHmap.AltitudeLow + 1);
	iWidth          = hmHmap.Width;
	iLength         = hmHmap.Length;

	try {
		// Open our select file
		fs = File.Open(zFilespec, FileMode.Create);
		bw = new BinaryWriter(fs);
	}
	catch {
		MessageBox.Show(Properties.Resources.strmsgFileCreateFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}
	
	try {
		// For any other format nothing is written and the method still returns true.
		switch (m_iFormat) {
			case (int)Formats.Palette8 :
				// Set the stride
				nPadding = iWidth % 4;
				if (nPadding != 0)
					nPadding = 4 - nPadding;

				// File Header
				bw.Write((short)0x4D42);                        // Type
				// 1024 is the 256-entry, four-byte palette that sits between the headers and the
				// pixels.
				bw.Write(SIZEOF_BFH + SIZEOF_BIH + 1024 + (iWidth * iLength) + (nPadding * iLength));  // Size
				bw.Write((short)0);                             // Reserved1
				bw.Write((short)0);                             // Reserved2
				bw.Write(SIZEOF_BFH + SIZEOF_BIH + 1024);       // Offset

				// Bitmap Header
				bw.Write(SIZEOF_BIH);                       // Size
				bw.Write(iWidth);                               // Width
				bw.Write(iLength);                              // Length
				bw.Write((short)1);                             // Planes
				bw.Write((short)8);                             // Bit Count
				bw.Write((int)BI_RGB);                          // Compression
				bw.Write(iWidth * iLength + (nPadding * iLength));// Bitmap Data Size (DIB)
				bw.Write(0);                                    // X Pels Per Meter
				bw.Write(0);                                    // Y Pels Per Meter
				bw.Write(256);                                  // Clr Used
				bw.Write(256);                                  // Clr Important

				// Palette
				for (k = 0; k < 256; k++) {
					bw.Write((byte)k);
					bw.Write((byte)k);
					bw.Write((byte)k);
					bw.Write((byte)0xFF);
				}

				// Output BMP DIB data
				for (i = (iLength - 1); i >= 0; i--) {
					// Output each scanline
					for (j = 0; j < iWidth; j++) {
						// Rows go out last row first, matching the positive height written in the
						// header (bottom-up).
						k = hmHmap.Array[i * iWidth + j];

						// Unoptimized output keeps the high byte of each sample. Optimized output
						// stretches the low..high altitude range over 0..255.
						if (m_fOptimized == false)
							k = k >> 8;  // 16-bit >> 8-bit
						else {
							k = k - hmHmap.AltitudeLow;
							k = (ushort)(k * dAltitudeFactor);
						}

						bw.Write((byte)k);
					}

					// Add pad bytes
					if (nPadding != 0) {
						for (j = 0; j < nPadding; j++)
							bw.Write((byte)0);
					}
				}

				break;

			case (int)Formats.Grayscale16 :
				// Set the stride
				nPadding = iWidth * 2 % 4;
				if (nPadding != 0)
					nPadding = 4 - nPadding;

				// File Header
				bw.Write((short)0x4D42);                        // Type
				// Sizes assume each heightmap element writes two bytes.
				bw.Write(SIZEOF_BFH + SIZEOF_BIH + (iWidth * iLength * 2) + nPadding * iLength);  // Size
				bw.Write((short)0);                             // Reserved1
				bw.Write((short)0);                             // Reserved2
				bw.Write(SIZEOF_BFH + SIZEOF_BIH);              // Offset

				// Bitmap Header
				bw.Write(SIZEOF_BIH);                           // Size
				bw.Write(iWidth);                               // Width
				bw.Write(iLength);                              // Length
				bw.Write((short)1);                             // Planes
				bw.Write((short)16);                            // Bit Count
				bw.Write((int)BI_RGB);                          // Compression
				bw.Write(iWidth * iLength * 2 + (nPadding * iLength));// Bitmap Data Size (DIB)
				bw.Write(0);                                    // X Pels Per Meter
				bw.Write(0);                                    // Y Pels Per Meter
				bw.Write(0);                                    // Clr Used
				bw.Write(0);                                    // Clr Important

				// Output BMP DIB data
				for (i = (iLength - 1); i >= 0; i--) {
					// Output each scanline
					for (j = 0; j < iWidth; j++) {
						bw.Write(hmHmap.Array[i * iWidth + j]);
					}

					// Add pad bytes
					if (nPadding != 0) {
						for (j = 0; j < nPadding; j++)
							bw.Write((byte)0);
					}
				}

				break;

			case (int)Formats.BGR24 :
				// Set the stride
				nPadding = iWidth * 3 % 4;
				if (nPadding != 0)
					nPadding = 4 - nPadding;

				// File Header
				bw.Write((short)0x4D42);                        // Type
				bw.Write(SIZEOF_BFH + SIZEOF_BIH + (iWidth * iLength * 3) + nPadding * iLength);  // Size
				bw.Write((short)0);                             // Reserved1
				bw.Write((short)0);                             // Reserved2
				bw.Write(SIZEOF_BFH + SIZEOF_BIH);              // Offset

				// Bitmap Header
				bw.Write(SIZEOF_BIH);                           // Size
				bw.Write(iWidth);                               // Width
				bw.Write(iLength);                              // Length
				bw.Write((short)1);                             // Planes
				bw.Write((short)24);                            // Bit Count
				bw.Write((int)BI_RGB);                          // Compression
				bw.Write(iWidth * iLength * 3 + (nPadding * iLength));// Bitmap Data Size (DIB)
				bw.Write(0);                                    // X Pels Per Meter
				bw.Write(0);                                    // Y Pels Per Meter
				bw.Write(0);                                    // Clr Used
				bw.Write(0);                                    // Clr Important

				// Output BMP DIB data
				for (i = (iLength - 1); i >= 0; i--) {
					// Output each scanline
					for (j = 0; j < iWidth; j++) {
						k = hmHmap.Array[i * iWidth + j];

						if (m_fOptimized == false)
							k = k >> 8;           // 16-bit >> 8-bit
						else {
							k = k - hmHmap.AltitudeLow;
							k = (int)(k * dAltitudeFactor);
						}

						bw.Write((byte)k);
						bw.Write((byte)k);
						bw.Write((byte)k);
					}

					// Add pad bytes
					if (nPadding != 0) {
						for (j = 0; j < nPadding; j++)
							bw.Write((byte)0);
					}
				}

				break;

			case (int)Formats.BGRA32 :
				// File Header
				bw.Write((short)0x4D42);                        // Type
				// Four bytes per pixel is always 4-byte aligned, so no padding is added.
				bw.Write(SIZEOF_BFH + SIZEOF_BIH + (iWidth * iLength * 4));  // Size
				bw.Write((short)0);                             // Reserved1
				bw.Write((short)0);                             // Reserved2
				bw.Write(SIZEOF_BFH + SIZEOF_BIH);              // Offset

				// Bitmap Header
				bw.Write(SIZEOF_BIH);                           // Size
				bw.Write(iWidth);                               // Width
				bw.Write(iLength);                              // Length
				bw.Write((short)1);                             // Planes
				bw.Write((short)32);                            // Bit Count
				bw.Write((int)BI_RGB);                          // Compression
				bw.Write(iWidth * iLength * 4);                 // Bitmap Data Size (DIB)
				bw.Write(0);                                    // X Pels Per Meter
				bw.Write(0);                                    // Y Pels Per Meter
				bw.Write(0);                                    // Clr Used
				bw.Write(0);                                    // Clr Important

				// Output BMP DIB data
				for (i = (iLength - 1); i >= 0; i--) {
					// Output each scanline
					for (j = 0; j < iWidth; j++) {
						k = hmHmap.Array[i * iWidth + j];

						if (m_fOptimized == false)
							k = k >> 8;           // 16-bit >> 8-bit
						else {
							k = k - hmHmap.AltitudeLow;
							k = (int)(k * dAltitudeFactor);
						}

						bw.Write((byte)k);
						bw.Write((byte)k);
						bw.Write((byte)k);
						bw.Write((byte)0xFF);		// Alpha
					}
				}

				break;
		}

		// Flushes before close so all buffered bytes reach the file while write errors are still
		// caught below.
		bw.Flush();

		return (true);
	}
	catch (IOException eFileIO) {
		MessageBox.Show(Properties.Resources.strmsgFileSaveError + "\n" + eFileIO.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return (false);
	}
	finally {
		bw.Close();
		fs.Close();
		fs.Dispose();
	}
}
}
}
