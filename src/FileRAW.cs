/*
 * Reads and writes headerless binary heightmaps whose width, height and sample layout are
 * described by a companion ".rpl" text file of key and value lines. Instance fields hold separate
 * import and export settings, with Format, Width and Height shared by both directions. On import,
 * GetProperties or ImportDialog fills the import fields, then LoadHeightmap hands them to
 * FileIOBinary. On export, SaveHeightmap writes the .rpl when WriteHeader is set and then the
 * samples, using the export fields.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HMCS {
	public class FileRAW {
		/// <summary>
		/// Unknown is zero so that Raw8, Raw16 and Raw32 minus one line up with
		/// Document.IntegerSizes Bits8, Bits16 and Bits32 when passed to FileIOBinary.
		/// </summary>
		public enum Formats { Unknown, Raw8, Raw16, Raw32 };
		bool m_fAutoScale;
		int m_iImportByteOrder;
		int m_iImportFloatRange;
		int m_iImportIntegerSign;
		/// <summary>
		/// Only LoadHeightmap reads the offset; GetProperties rejects any nonzero offset in the
		/// .rpl, so a nonzero value can come only through the FileOffset property.
		/// </summary>
		long m_lFileOffset;
		int m_iExportByteOrder;
		int m_iExportFloatRange;
		int m_iExportIntegerSign;
		bool m_fOptimized;
		bool m_fWriteHeader;
		int m_iFormat;
		int m_iWidth;
		int m_iHeight;

		/// <summary>
		/// Defaults describe little-endian unsigned 16-bit samples with a header written on save;
		/// width and height stay zero until GetProperties or ImportDialog supplies them.
		/// </summary>
		public FileRAW() {
			m_fAutoScale = false;
			m_iImportByteOrder = (int)Document.ByteOrders.LittleEndian;
			m_iImportFloatRange = (int)Document.FloatRanges.Real;
			m_iImportIntegerSign = (int)Document.IntegerSigns.Unsigned;
			m_lFileOffset = 0;
			m_fOptimized = false;
			m_fWriteHeader = true;
			m_iExportByteOrder = (int)Document.ByteOrders.LittleEndian;
			m_iExportFloatRange = (int)Document.FloatRanges.Real;
			m_iExportIntegerSign = (int)Document.IntegerSigns.Unsigned;
			m_iFormat = (int)Formats.Raw16;
			m_iWidth = 0;
			m_iHeight = 0;
		}
		public int Format { get { return m_iFormat; } set { m_iFormat = value; } }
		public int Width { get { return m_iWidth; } set { m_iWidth = value; } }
		public int Height { get { return m_iHeight; } set { m_iHeight = value; } }
		public bool AutoScale { get { return m_fAutoScale; } set { m_fAutoScale = value; } }
		public int ImportByteOrder { get { return m_iImportByteOrder; } set { m_iImportByteOrder = value; } }
		public int ImportFloatRange { get { return m_iImportFloatRange; } set { m_iImportFloatRange = value; } }
		public int ImportIntegerSign { get { return m_iImportIntegerSign; } set { m_iImportIntegerSign = value; } }
		public long FileOffset { get { return m_lFileOffset; } set { m_lFileOffset = value; } }
		public int ExportByteOrder { get { return m_iExportByteOrder; } set { m_iExportByteOrder = value; } }
		public int ExportFloatRange { get { return m_iExportFloatRange; } set { m_iExportFloatRange = value; } }
		public int ExportIntegerSign { get { return m_iExportIntegerSign; } set { m_iExportIntegerSign = value; } }
		public bool Optimized { get { return m_fOptimized; } set { m_fOptimized = value; } }
		public bool WriteHeader { get { return m_fWriteHeader; } set { m_fWriteHeader = value; } }
		/// <summary>
		/// Reads the companion .rpl file and on success sets width, height, format, import sign and
		/// import byte order. Returns false without a message when no .rpl exists; every other
		/// failure shows a warning first. Fields set before a failing line keep their new values.
		/// </summary>
		public bool GetProperties(string zFilespec, int iFormat) {

			int iLength;
			string zTxtFileSpec, zLine, zToken;
			bool fWidthFound, fHeightFound, fSignFound, fBitsFound, fByteOrderFound;
			FileStream stmRead;
			StreamReader srText;
			FileIOText clsText = new FileIOText();

			fWidthFound = fHeightFound = fSignFound = fBitsFound = fByteOrderFound = false;

			// Replaces the last three characters of the path, so "terrain.raw" becomes
			// "terrain.rpl"; the path is assumed to end in a three-letter extension.
			zTxtFileSpec = zFilespec.Substring(0, zFilespec.Length - 3) + "rpl";
			if (!File.Exists(zTxtFileSpec)) {
				return false;
			}
			else if (!clsText.IsFileASCII(zTxtFileSpec)) {
				MessageBox.Show("The .rpl RAW Parameter List file is invalid and contains non-ASCII bytes.\n" +
					Properties.Resources.strmsgFilePropsOnImport, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else {
				// validate hdr line length
				iLength = clsText.GetLongestLineLength(zTxtFileSpec);
				// Any line over 80 characters rejects the whole file before parsing begins.
				if (iLength > 80) {
					MessageBox.Show("The .rpl RAW Parameter List file contains lines longer than 80 characters.\n" +
						Properties.Resources.strmsgFilePropsOnImport, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// Open TXT file.
				try {
					// Opened read-only with read sharing, so other readers of the parameter file
					// are not blocked.
					stmRead = File.Open(zTxtFileSpec, FileMode.Open, FileAccess.Read, FileShare.Read);
					srText = new StreamReader(stmRead);
				}
				catch {
					MessageBox.Show("Unable to open the RAW Parameter List file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// The finally block closes the reader and stream on every return inside this try,
				// including each early rejection.
				try {

					while (srText.Peek() >= 0L) {


						// Each line is split into a lower-cased first token used as the key and
						// the rest of the line, whose next token is the value. Keys match
						// case-insensitively; a line whose key matches none of the branches is
						// skipped, and a repeated key overwrites the earlier value.
						zLine = srText.ReadLine();
						zToken = clsText.GetNextToken(zLine);
						zToken = zToken.ToLower();
						zLine = clsText.TrimNextToken(zLine);

						if (String.Compare(zToken, "width", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							if (clsText.IsTokenNumericInt32(zToken)) {
								m_iWidth = Convert.ToInt32(zToken);
								fWidthFound = true;
							}
							else {
								MessageBox.Show("Invalid Width value in .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
						else if (String.Compare(zToken, "height", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							if (clsText.IsTokenNumericInt32(zToken)) {
								m_iHeight = Convert.ToInt32(zToken);
								fHeightFound = true;
							}
							else {
								MessageBox.Show("Invalid Height value in .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
						else if (String.Compare(zToken, "depth", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							if (clsText.IsTokenNumericInt32(zToken)) {
								// Depth and offset are only validated, never stored: any depth
								// other than 1 or offset other than 0 aborts the import.
								if (Convert.ToInt32(zToken) != 1) {
									MessageBox.Show("Invalid Depth value in .rpl file.\nOnly Depth of 1 is supported", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return false;
								}
							}
							else {
								MessageBox.Show("Invalid Depth value in .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
						else if (String.Compare(zToken, "offset", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							if (clsText.IsTokenNumericInt32(zToken)) {
								if (Convert.ToInt32(zToken) != 0) {
									MessageBox.Show("Invalid Offset value in .rpl file.\nOnly Offset of 0 is supported", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return false;
								}
							}
							else {
								MessageBox.Show("Invalid Offset value in .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
						else if (String.Compare(zToken, "data-type", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							// Data-type sets only the integer sign; "float" records unsigned and
							// leaves the float range field as it was, and any other word aborts.
							switch (zToken) {
								// integer sign
								case "signed":
									m_iImportIntegerSign = (int)Document.IntegerSigns.Signed;
									fSignFound = true;
									break;
								case "unsigned":
									m_iImportIntegerSign = (int)Document.IntegerSigns.Unsigned;
									fSignFound = true;
									break;
								case "float":	// ignore m_iImportFloatRange
									m_iImportIntegerSign = (int)Document.IntegerSigns.Unsigned;
									fSignFound = true;
									break;
								default:
									MessageBox.Show("Invalid Data-type value in .hdr file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return false;
							}
						}
						else if (String.Compare(zToken, "data-length", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							if (clsText.IsTokenNumericInt32(zToken)) {
								// Data-length is bytes per sample: 1, 2 and 4 map to Raw8, Raw16
								// and Raw32, so "data-length 2" selects Raw16.
								switch (Convert.ToInt32(zToken)) {
									case 1:
										m_iFormat = (int)Formats.Raw8;
										fBitsFound = true;
										break;
									case 2:
										m_iFormat = (int)Formats.Raw16;
										fBitsFound = true;
										break;
									case 4:
										m_iFormat = (int)Formats.Raw32;
										fBitsFound = true;
										break;
									default:
										MessageBox.Show("Invalid or unsupported Data-length value in .hdr file.\nOnly Data-length values of 1 (8-bit), 2 (16-bit), or 4 (32-bit) are supported.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										return false;
								}
							}
							else {
								MessageBox.Show("Invalid Data-length value in .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
						else if (String.Compare(zToken, "byte-order", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							switch (zToken) {
								case "little-endian":
									m_iImportByteOrder = (int)Document.ByteOrders.LittleEndian;
									fByteOrderFound = true;
									break;
								case "big-endian":
									m_iImportByteOrder = (int)Document.ByteOrders.BigEndian;
									fByteOrderFound = true;
									break;
								// "dont-care", which SaveHeightmap writes for 8-bit files, is read
								// as little-endian so the byte-order requirement is still met.
								case "dont-care":
									m_iImportByteOrder = (int)Document.ByteOrders.LittleEndian;
									fByteOrderFound = true;
									break;
								default:
									MessageBox.Show("Invalid Byte-order value in .hdr file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return false;
							}
						}
						else if (String.Compare(zToken, "record-by", true) == 0) {
							zToken = clsText.GetNextToken(zLine);
							zToken = zToken.ToLower();

							// Only a single image per file is supported, so any record-by value
							// but dont-care aborts.
							if (String.Compare(zToken, "dont-care", true) == 0) {
								// ignore, we only read a single image
							}
							else {
								MessageBox.Show("Invalid Record-by value in .hdr file.\nOnly Record-by of don't-care (a single image) is supported.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return false;
							}
						}
					}

					// Required keys are checked in a fixed order after the whole file is read, and
					// only the first missing one is reported. Width and height values are not
					// range-checked here.
					if (!fWidthFound) {
						MessageBox.Show("No Width property found in the .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					if (!fHeightFound) {
						MessageBox.Show("No Height property found in the .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					if (!fSignFound) {
						MessageBox.Show("No Data-type property found in the .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					if (!fBitsFound) {
						MessageBox.Show("No Data-length property found in the .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					if (!fByteOrderFound) {
						MessageBox.Show("No Byte-order property found in the .rpl file.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}

					return true;
				}
				catch (IOException excp) {
					MessageBox.Show(Properties.Resources.strmsgFileReadError + "\n" + excp.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				finally {
					srText.Close();
					stmRead.Close();
					stmRead.Dispose();
				}
			}
		}
		/// <summary>
		/// Shows the RAW import form seeded with the file's byte length and the current import byte
		/// order and sign. Only when the user confirms with OK are width, height, byte order and
		/// sign copied back; on cancel the fields stay unchanged. The finally block disposes the
		/// form on every path, including the early return when FileInfo cannot be built.
		/// </summary>
		public bool ImportDialog(string zFilespec, int iFormat) {

			FileInfo fiFileSpec;
			formImportRAW fImportRAW = new formImportRAW();

			try {
				try {
					fiFileSpec = new FileInfo(zFilespec);
				}
				catch {
					MessageBox.Show(Properties.Resources.strmsgFileOpenFailure, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				fImportRAW.rawFileSize = fiFileSpec.Length;
				fImportRAW.rawByteOrder = m_iImportByteOrder;
				fImportRAW.rawIntegerSign = m_iImportIntegerSign;

				if (fImportRAW.ShowDialog() == DialogResult.OK) {
					m_iWidth = fImportRAW.rawWidth;
					m_iHeight = fImportRAW.rawHeight;
					m_iImportByteOrder = fImportRAW.rawByteOrder;
					m_iImportIntegerSign = fImportRAW.rawIntegerSign;

					return true;
				}
				return false;
			}
			finally {
				if (fImportRAW != null) fImportRAW.Dispose();
			}
		}
		public bool ExportDialog(int iFormat) {
			return true;
		}
		/// <summary>
		/// Uses the import settings, so GetProperties or ImportDialog should run first to describe
		/// the file. A positive FileOffset is applied before reading and a failed seek returns
		/// false, as does a file that cannot be opened.
		/// </summary>
		public bool LoadHeightmap(string zFilespec, Heightmap hmHmap) {

			FileIOBinary fioFile = new FileIOBinary();

			if (fioFile.OpenFile(zFilespec)) {
				if (m_lFileOffset > 0L) {
					if (!fioFile.SetReaderPosition(m_lFileOffset)) return false;
				}
				// m_iFormat - 1 turns Raw8, Raw16 and Raw32 (1, 2, 3) into the size index 0, 1, 2
				// of Document.IntegerSizes.
				return fioFile.LoadHeightmap(hmHmap.Array, hmHmap.Size, m_fAutoScale,
					m_iImportByteOrder, m_iFormat - 1, m_iImportIntegerSign, m_iImportFloatRange);

			}
			return false;
		}
		/// <summary>
		/// Writes the optional .rpl first, then the sample data, both from export settings. A
		/// failure to create the .rpl does not stop the data file from being written, and the
		/// return value reflects only the data file.
		/// </summary>
		public bool SaveHeightmap(string zFilespec, Heightmap hmHmap) {

			string zTxtFileSpec;
			FileIOBinary fioFile = new FileIOBinary();

			if (m_fWriteHeader) {

				zTxtFileSpec = zFilespec.Substring(0, zFilespec.Length - 3) + "rpl";

				if (fioFile.CreateFile(zTxtFileSpec, System.Text.Encoding.ASCII)) {

					// The title and "key value" lines begin with tokens that match none of the
					// keys GetProperties looks for, so they are skipped when the file is read
					// back.
					fioFile.WriteTextLine(";HMES Heightmap Raw Parameter List for " + System.IO.Path.GetFileName(zFilespec));
					fioFile.WriteTextLine("key\tvalue");
					fioFile.WriteTextLine("width\t" + Convert.ToString(hmHmap.Width));
					// The heightmap's Length is written under the height key, which GetProperties
					// stores into Height.
					fioFile.WriteTextLine("height\t" + Convert.ToString(hmHmap.Length));
					fioFile.WriteTextLine("depth\t1");
					fioFile.WriteTextLine("offset\t0");
					// Any format that is not Raw8 or Raw16, including Unknown, is declared with a
					// data-length of 4.
					if (m_iFormat == (int)Formats.Raw8) fioFile.WriteTextLine("data-length\t1");
					else if (m_iFormat == (int)Formats.Raw16) fioFile.WriteTextLine("data-length\t2");
					else fioFile.WriteTextLine("data-length\t4");
					// 8-bit output is always described as unsigned with byte order dont-care,
					// whatever the export sign and byte order fields hold; wider formats take both
					// from the export settings.
					if (m_iFormat == (int)Formats.Raw8) fioFile.WriteTextLine("data-type\tunsigned");
					else {
						if (m_iExportIntegerSign == (int)Document.IntegerSigns.Signed) fioFile.WriteTextLine("data-type\tsigned");
							else fioFile.WriteTextLine("data-type\tunsigned");
					}
					if (m_iFormat == (int)Formats.Raw8) fioFile.WriteTextLine("byte-order\tdont-care");
					else {
						if (m_iExportByteOrder == (int)Document.ByteOrders.LittleEndian) fioFile.WriteTextLine("byte-order\tlittle-endian");
						else fioFile.WriteTextLine("byte-order\tbig-endian");
					}
					fioFile.WriteTextLine("record-by\tdont-care");

					fioFile.CloseWriter();
				}
			}

			// open Export RAW file
			if (fioFile.CreateFile(zFilespec, System.Text.Encoding.UTF8)) {

				// m_iFormat - 1 gives the Document.IntegerSizes index as in LoadHeightmap, and the
				// Optimized flag is passed through unchanged.
				if (fioFile.SaveHeightmap(hmHmap.Array, hmHmap.Size, m_fOptimized,
				m_iExportByteOrder, m_iFormat - 1, m_iExportIntegerSign, m_iExportFloatRange)) {

					fioFile.CloseWriter();
					return true;

				}
				else return false;
			}
			else return false;
		}
	}
}
