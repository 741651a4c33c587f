/*
 * Holds the application-wide state of the current document as static properties over private
 * fields, together with the option enumerations used by the file readers and writers and a check
 * of heightmap dimensions. Each string list is indexed by the integer value of the enum declared
 * with it, so ByteOrdersList[(int)ByteOrders.BigEndian] gives "Mac Format". Option choices are
 * kept as plain ints and compared against enum members cast to int.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace HMCS {
	public static class Document {
		public static bool Open { get { return m_fOpen; } set { m_fOpen = value; } }
		public static bool Changed { get { return m_fChanged; } set { m_fChanged = value; } }
		public static string FileSpec { get { return m_zFileSpec; } set { m_zFileSpec = value; } }
		public static int FileFormat { get { return m_iFileFormat; } set { m_iFileFormat = value; } }
		/// <summary>
		/// MaximumWidth and MaximumLength have no setters, so the limits used by ValidateDimensions
		/// can only change inside this class.
		/// </summary>
		public static int MaximumWidth { get { return m_iMaximumWidth; } }
		public static int MaximumLength { get { return m_iMaximumLength; } }
		public static string LastOpenFolder { get { return m_zLastOpenFolder; } set { m_zLastOpenFolder = value; } }
		public static int LastOpenFilter { get { return m_iLastOpenFilter; } set { m_iLastOpenFilter = value; } }

		public const int FileFormatsCount = 36;
		/// <summary>
		/// Each of these counts equals the number of members in the matching enum below, e.g.
		/// IntegerSizesCount 3 for Bits8, Bits16 and Bits32.
		/// </summary>
		public const int ByteOrdersCount = 2;
		public const int FloatRangesCount = 2;
		public const int IntegerSizesCount = 3;
		public const int IntegerSignsCount = 2;
		public const int OrientationsCount = 4;
		public enum FileFormats { None, BMP, BMPG16, R16, TER, TIF, All };
		public enum ByteOrders { LittleEndian, BigEndian };
		public enum FloatRanges { Real, Scaled };
		public enum IntegerSizes { Bits8, Bits16, Bits32 };
		public enum IntegerSigns { Signed, Unsigned };
		public enum Orientations { LRTB, LRBT, RLTB, RLBT };

		public static string[] FileFormatsList = { "None", "Windows BMP Bitmap", "Epic G16", "RAW 16-bit",
												"Terragen terrain", "TIF bitmap", "All" };
		public static string[] ByteOrdersList = { "PC Format", "Mac Format" };
		public static string[] FloatRangesList = { "Real", "Scaled" };
		/// <summary>
		/// Index 2 pairs with Bits32, which FileRAW reaches by subtracting one from its Raw32
		/// format value.
		/// </summary>
		public static string[] IntegerSizesList = { "8-bit Byte", "16-bit Integer", "32-bit Float" };
		public static string[] IntegerSignsList = { "Signed", "Unsigned" };
		public static string[] OrientationsList = { "Left-to-Right Top-to-Bottom", "Left-to-Right Bottom-to-Top",
											"Right-to-Left Top-to-Bottom", "Right-to-Left Bottom-to-Top" };

		// private variables

		private static bool m_fOpen;
		private static bool m_fChanged;
		private static string m_zFileSpec;
		private static int m_iFileFormat;
		/// <summary>
		/// Both limits start at 513, so valid sizes run from 1 to 513 inclusive on each axis.
		/// </summary>
		private static int m_iMaximumWidth = 513;
		private static int m_iMaximumLength = 513;
		private static string m_zLastOpenFolder;
		private static int m_iLastOpenFilter;

		/// <summary>
		/// All four bounds are tested before any message appears, so one warning covers every
		/// failing axis and quotes both limits; for example 513 by 600 fails on length alone.
		/// Returns true only when width and length both lie in 1..maximum.
		/// </summary>
		public static bool ValidateDimensions(int iWidth, int iLength) {
			bool fReturn = true;

			if (iWidth < 1) fReturn = false;
			if (iWidth > MaximumWidth) fReturn = false;
			if (iLength < 1) fReturn = false;
			if (iLength > MaximumLength) fReturn = false;

			if (!fReturn) {
				MessageBox.Show(Properties.Resources.strmsgDimensionsUnsupported + "\n"
					+ Properties.Resources.strmsgDimensionsSupportedWidth +
					Convert.ToString(MaximumWidth) +
					Properties.Resources.strmsgDimensionsSupportedLength +
					Convert.ToString(MaximumLength) + ".", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return fReturn;
		}
	}
}
