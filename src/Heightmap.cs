/* Heightmap Compound Studio
 * Heightmap.cs
 *
 * Contains data for the heightmap and manages allocation and properties.
 */

using System;
using System.Windows.Forms;


namespace HMCS
{
    /// <summary>
    /// Holds a row-major grid of 16-bit samples, Width per row and Length rows. The statistics are
    /// cached in fields that only CalculateProperties refreshes.
    /// </summary>
    public class Heightmap
    {
        /// <summary>
        /// Set true only at the end of a successful Allocate and cleared by Dispose. Every method
        /// that reads the array checks it first.
        /// </summary>
        private Boolean m_fValid = false;
        private Int32 m_iWidth;
        private Int32 m_iLength;
        private Int32 m_iSize;              // Redundant, could just be a read-only function.
        private Int32 m_iAltitudeRange;
        private Int32 m_iAltitudeHigh;
        private Int32 m_iAltitudeLow;
        private Int32 m_iAltitudeMean;
        private Int32 m_iAltitudeMedian;
        private Int32 m_iAltitudeMode;
        private UInt16[] m_usSamplePoints;

        //
        // CONSTRUCTORS/DESTRUCTORS
        //

        public Heightmap()
        {
            m_fValid = false;
            m_iSize = 0;
            m_iWidth = 0;
            m_iLength = 0;
            m_iAltitudeRange = 0;
            m_iAltitudeHigh = 0;
            m_iAltitudeLow = 0;
            m_iAltitudeMean = 0;
            m_iAltitudeMedian = 0;
            m_iAltitudeMode = 0;
        }

        //
        // Description: Validity flag. Set when the heightmap array is allocated.
        //

        public Boolean
        Valid
        {
            get { return m_fValid; }
        }

        //
        // PROPERTIES
        //

        public Int32
        Width
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }

        public Int32
        Length
        {
            get { return m_iLength; }
            set { m_iLength = value; }
        }

        public Int32
        Size
        {
            get { return m_iSize; }
        }

        public Int32
        SizeData
        {
            // Byte count of the samples, two per sample, so a 512 by 512 map gives 524,288.
            get { return (m_iSize * 2); }
        }

        public Boolean
        SquareAspect
        {
            get { if (m_iWidth == m_iLength) return true; else return false; }
        }

        public Int32
        AltitudeRange
        {
            get { return m_iAltitudeRange; }
        }

        public Int32
        AltitudeHigh
        {
            get { return m_iAltitudeHigh; }
        }

        public Int32
        AltitudeLow
        {
            get { return m_iAltitudeLow; }
        }

        public Int32
        AltitudeMean
        {
            get { return m_iAltitudeMean; }
        }

        public Int32
        AltitudeMedian
        {
            get { return m_iAltitudeMedian; }
        }

        public Int32
        AltitudeMode
        {
            get { return m_iAltitudeMode; }
        }

        public Int32
        MemoryUsage
        {
            get { return (m_iSize * 2); }       // 16-bit samples so x2.
        }
        
        //
        // Description: The allocated pointer to the heightmap array.
        // Remarks: Modify at your own risk!
        //

        public UInt16[]
        Array
        {
            // Hands out the live array, so writes through it change this heightmap directly. The
            // statistics stay stale until CalculateProperties runs.
            get { return m_usSamplePoints; }
        }

        //
        // METHODS
        //

        public Boolean
        Allocate(Int32 iWidth, Int32 iLength)
        {
            // Don't allow 0 dimensions.

            if (iWidth == 0 || iLength == 0)
            {
                MessageBox.Show("Heightmap dimension of 0.", App.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // If array already valid then kill it off.
            if (m_fValid) Dispose();

            // Allocate array in bytes.

            try
            {
                // If an array existed it was released above, so on failure the heightmap stays
                // invalid rather than keeping its old samples.
                m_usSamplePoints = new UInt16[iWidth * iLength];
            }
            catch (OutOfMemoryException ex)
            {
                MessageBox.Show("Insufficient free memory to allocate the Heightmap array.\n"
                    + ex.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            m_iWidth = iWidth;
            m_iLength = iLength;
            m_iSize = iWidth * iLength;
            // Runs while m_fValid is still false, so it returns at once and the statistics keep
            // their zeroed values. Clone and Copy recalculate after filling the array.
            CalculateProperties();

            m_fValid = true;

            return true;
        }

        public void
        Dispose()
        {
            m_fValid = false;
            m_iWidth = 0;
            m_iLength = 0;
            m_iSize = 0;
            m_iAltitudeRange = 0;
            m_iAltitudeHigh = 0;
            m_iAltitudeLow = 0;
            m_iAltitudeMean = 0;
            m_iAltitudeMedian = 0;
            m_iAltitudeMode = 0;
            m_usSamplePoints = null;
            // Forces a collection right after dropping this object's reference to the sample
            // array.
            GC.Collect();
        }

        // Fills the heightmap array with a given value.

        public void
        Fill(UInt16 usAltitude)
        {
            if (!m_fValid) return;

            // Statistics are not updated here, so call CalculateProperties afterwards if they are
            // needed.
            for (Int32 p = 0; p < m_iSize; p++)
            {
                m_usSamplePoints[p] = usAltitude;
            }
        }

        // Clones the contents of the heightmap into a new heightmap.

        public Boolean
        Clone(Heightmap hmHeightmapClone)
        {
            if (!m_fValid) return false;

            // Reallocates the target to this map's dimensions, discarding whatever it held.
            if (!hmHeightmapClone.Allocate(m_iWidth, m_iLength)) return false;

            for (Int32 p = 0; p < m_iSize; p++)
            {
                hmHeightmapClone.Array[p] = this.m_usSamplePoints[p];
            }

            hmHeightmapClone.CalculateProperties();

            return true;
        }

        // Copies the contents of the heightmap to another heightmap.

        public Boolean
        Copy(Heightmap hmHeightmapCopy)
        {
            if (!m_fValid) return false;
            if (!hmHeightmapCopy.Valid) return false;

            // Assume the target is same size because it should always be a 'safe' heightmap with a Copy applied.
            for (Int32 p = 0; p < m_iSize; p++)
            {
                // Nothing checks the target's size. It must hold at least m_iSize samples or
                // indexing throws, and with a different Width the rows land shifted.
                hmHeightmapCopy.Array[p] = this.m_usSamplePoints[p];
            }

            hmHeightmapCopy.CalculateProperties();

            return true;
        }

        /// <summary>
        /// A rectangle in samples. Top is the first row and Left the first column, while Width and
        /// Length give the extent.
        /// </summary>
        public struct Area
        {
            public Int32 Top;
            public Int32 Left;
            public Int32 Width;
            public Int32 Length;
        }

        public Boolean
        CopyArea(Int32 iSourceTop, Int32 iSourceLeft, Int32 iSourceWidth, Int32 iSourceLength,
            Heightmap hmTargetHeightmap, Int32 iTargetTop, Int32 iTargetLeft)
        {
            Area aSource = new Area();
            Heightmap.Coordinate cTarget = new Heightmap.Coordinate();

            aSource.Top = iSourceTop;
            aSource.Left = iSourceLeft;
            aSource.Width = iSourceWidth;
            aSource.Length = iSourceLength;
            cTarget.Top = iTargetTop;
            cTarget.Left = iTargetLeft;

            // Packs the loose values into Area and Coordinate and defers to the overload below.
            return CopyArea(aSource, hmTargetHeightmap, cTarget);           // Use my newer, better method.
        }

        public Boolean
        CopyArea(Area aSource, Heightmap hmTargetHeightmap, Coordinate cTarget)
        {
            // Consistancy checks.
            if (!m_fValid) return false;            // Source not valid.
            if (!hmTargetHeightmap.Valid) return false;

            // Paste!

            for (Int32 y = 0; y < aSource.Length; y++)
            {
                // Both grids are row-major and nothing clips, so the source rectangle and its
                // placement at cTarget must lie inside both maps. With target Width 512, Top 2 and
                // Left 3, the first sample goes to index 2 * 512 + 3 = 1027.
                for (Int32 x = 0; x < aSource.Width; x++)
                {
                    hmTargetHeightmap.Array[((y + cTarget.Top) * hmTargetHeightmap.Width) + (x + cTarget.Left)] =
                    this.m_usSamplePoints[((y + aSource.Top) * m_iWidth) + (x + aSource.Left)];
                }
            }

            return true;
        }

        public Int32
        GetScaledWidth(Int32 iNewWidth, Int32 iNewLength)
        {
            Double fWidth = (Double)iNewWidth / m_iWidth;
            Double fLength = (Double)iNewLength / m_iLength;

            // Source dimensions exceed target dimensions. Aspect should be maintained.

            if (fWidth > fLength) fWidth = fLength;

            // Applies the smaller of the two ratios to both sides, so the result fits inside the
            // requested box with the aspect kept. For example, 512 by 256 into 256 by 256 uses 0.5
            // and gives 256 by 128. The cast truncates.
            return (Int32)(m_iWidth * fWidth);
        }

        public Int32
        GetScaledLength(Int32 iNewWidth, Int32 iNewLength)
        {
            Double fWidth = (Double)iNewWidth / m_iWidth;
            Double fLength = (Double)iNewLength / m_iLength;

            // Source dimensions exceed target dimensions. Aspect should be maintained.

            if (fWidth > fLength) fWidth = fLength;

            // Uses the same ratio as GetScaledWidth, so the two results pair up.
            return (Int32)(m_iLength * fWidth);
        }

        public Boolean
        SizeIsEqual(Heightmap hmHeightmap)
        {
            return SizeIsEqual(hmHeightmap.Width, hmHeightmap.Length);
        }

        public Boolean
        SizeIsEqual(Int32 iWidth, Int32 iLength)
        {
            if (m_iWidth == iWidth && m_iLength == iLength) return true; else return false;
        }

        public Boolean
        SizeIsLarger(Heightmap hmHeightmap)
        {
            return SizeIsLarger(hmHeightmap.Width, hmHeightmap.Length);
        }

        public Boolean
        SizeIsLarger(Int32 iWidth, Int32 iLength)
        {
            // True when either side is larger, so a 10 by 5 map counts as both larger and smaller
            // than a 5 by 10 one.
            if (m_iWidth > iWidth || m_iLength > iLength) return true; else return false;
        }

        public Boolean
        SizeIsSmaller(Heightmap hmHeightmap)
        {
            return SizeIsSmaller(hmHeightmap.Width, hmHeightmap.Length);
        }

        public Boolean
        SizeIsSmaller(Int32 iWidth, Int32 iLength)
        {
            if (m_iWidth < iWidth || m_iLength < iLength) return true; else return false;
        }

        // Updates the properties of the heightmap by recalculating the values.

        public void
        CalculateProperties()
        {
            Int32 p;
            UInt16 usAltitudeHigh = 0;
            // Starts at the extremes of UInt16 so the first sample replaces both.
            UInt16 usAltitudeLow = 65535;
            Int64 lAltitudeSum = 0;
            Int32 iModeCount = 0;
            Int32 iModeValue = 0;
            Int32[] iModeHighest;

            if (!m_fValid) return;          // Nothing to calculate ...

            // Get the high and low values, sum up all of them at the same time too for the mean.

            for (p = 0; p < m_iSize; p++)
            {
                if (m_usSamplePoints[p] > usAltitudeHigh)
                    usAltitudeHigh = m_usSamplePoints[p];

                if (m_usSamplePoints[p] < usAltitudeLow)
                    usAltitudeLow = m_usSamplePoints[p];

                // Int64 so a sum of up to 65535 per sample cannot overflow for any Int32 sample
                // count.
                lAltitudeSum += (Int64)m_usSamplePoints[p];
            }

            // Update altitude properties. Done first so I don't have to wait for the mode calcs.

            m_iAltitudeHigh = usAltitudeHigh;
            m_iAltitudeLow = usAltitudeLow;
            // Integer division truncates, so samples 1 and 2 give a mean of 1.
            m_iAltitudeMean = (Int32)(lAltitudeSum / m_iSize);
            // Midpoint of high and low rather than a sorted middle; high 100 and low 20 give 60.
            m_iAltitudeMedian = ((m_iAltitudeHigh - m_iAltitudeLow) / 2) + m_iAltitudeLow;

            // More advanced statistic, slow as hell and maybe not needed.

            try
            {
                // Create an array for storing the highest mode.

                iModeHighest = new Int32[65536];                              // Array range is guaranteed to be 65536 values.

                // Calculate the Histogram mode.

                for (p = 0; p < m_iSize; p++)
                {
                    // One counter per possible UInt16 value, so any sample indexes the table
                    // directly.
                    iModeHighest[m_usSamplePoints[p]]++;
                }

                // Find the highest point in the histogram.

                for (p = 0; p < 65536; p++)
                {
                    // Strict greater-than keeps the lowest value when counts tie.
                    if (iModeHighest[p] > iModeCount)
                    {
                        iModeCount = iModeHighest[p];
                        iModeValue = p;
                    }
                }

                m_iAltitudeMode = iModeValue;
            }
            catch
            {
                // Any exception in the histogram pass, such as failing to allocate the table,
                // leaves the mode at 0.
                m_iAltitudeMode = 0;
            }

            // Inclusive count of levels, so high 100 and low 20 give 81.
            m_iAltitudeRange = m_iAltitudeHigh - m_iAltitudeLow + 1;
        }

        // Returns altitude from specified array point.

        public UInt16
        GetPoint(Int32 iIndex)
        {
            // Check for errors.

            if (!m_fValid) return 0;
            // Invalid state and out-of-range indices both return 0, the same as a real zero
            // sample.
            if (iIndex < 0 || iIndex >= m_iSize) return 0;

            // No error ...

            return m_usSamplePoints[iIndex];
        }

        // Returns altitude from specified 2D coordinates (X and Y).

        public UInt16
        GetPointXY(Int32 iX, Int32 iY)
        {
            // Check for errors.

            if (!m_fValid) return 0;
            // Row-major lookup, where the index is iY * Width + iX.
            if (iX < 0 || iX > m_iWidth - 1) return 0;
            if (iY < 0 || iY > m_iLength - 1) return 0;

            // No error ...

            return m_usSamplePoints[(iY * m_iWidth) + iX];
        }
        
        //
        // UTILITY FUNCTIONS FOR LOCAL USE.
        //

        public struct Coordinate
        {
            public Int32 Top;
            public Int32 Left;
        }

        private Boolean
        AreaIsZero(Area a)
        {
            if (a.Top == 0 && a.Left == 0 && a.Width == 0 && a.Length == 0) return true; else return false;
        }

        private Boolean
        AreaIsEmpty(Area a)     // If a.top == a.length or a.left == a.width then area has no width or length.
        {

            if (a.Top == a.Length) return true;

            if (a.Left == a.Width) return true;

            return false;
        }

        private Area
        AreaIntersect(Area a, Int32 iTop, Int32 iLeft, Int32 iWidth, Int32 iLength)
        {
            Area b = new Area();

            b.Top = iTop;
            b.Left = iLeft;
            b.Width = iWidth;
            b.Length = iLength;

            return AreaIntersect(a, b);
        }

        private Area
        AreaIntersect(Area a, Area b)
        {
            Area c = new Area();
            Int32 iEndTopA = a.Top + a.Length - 1;
            Int32 iEndLeftA = a.Left + a.Width - 1;
            Int32 iEndTopB = b.Top + b.Length - 1;
            Int32 iEndLeftB = b.Left + b.Width - 1;

            if (a.Top < b.Top) c.Top = b.Top; else c.Top = a.Top;      // Largest of the two ::: TOP

            if (a.Left < b.Left) c.Left = b.Left; else c.Left = a.Left;  // Largest of the two ::: LEFT

            if (iEndLeftB > iEndLeftA) c.Width = c.Left + iEndLeftA; else c.Width = c.Left + iEndLeftB;     // Smallest of the two ::: LEFT + WIDTH

            if (iEndTopB > iEndTopA) c.Length = c.Top + iEndTopA; else c.Length = c.Top + iEndTopB;     // Smallest of the two ::: TOP + LENGTH

            return c;
        }

        private Boolean
        CoordinateIsEmpty(Coordinate c)
        {
            if (c.Top == 0 && c.Left == 0) return true; else return false;
        }
    }
}
