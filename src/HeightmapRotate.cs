using System;
using System.Windows.Forms;

namespace HMCS
{
    public class HeightmapRotate
    {
        /// <summary>
        /// Rotate heightmap on an arbitrary angle.
        /// </summary>
        /// <param name="hmHmap">Reference to Heightmap object.</param>
        /// <param name="dDegrees">Rotation angle in degrees.</param>
        /// <param name="fMaintainSize">TRUE to keep original image dimensions; otherwise, FALSE to adjust image for rotation size.</param>
        /// <param name="usFillValue">Value to fill untouched rotation area with.</param>
        /// <returns>TRUE if heightmap was rotated; otherwise, FALSE on fault.</returns>
        public Boolean Rotate(Heightmap hmHmap, Double dDegrees, Boolean fMaintainSize, UInt16 usFillValue)
        {
            Double r;
            Int32 i, j, k, x, y, w, h, u, v, t, x0;
            UInt16[] usData;
            Double c, s;
            Int32 x1, x2, x3, y1, y2, y3;

            if(!hmHmap.Valid)
                return false;

            // Zero and a full turn are refused as no-ops and report false, the same as a fault
            // does.
            if(dDegrees == 0.0 || dDegrees == 360.0)
                return false;

            w = hmHmap.Width;
            h = hmHmap.Length;

            r = Math.PI * dDegrees / 180.0;
            c = Math.Cos(r);
            s = Math.Sin(r);

            // Rotated positions of the other three corners, with corner (0,0) fixed at the origin.
            x1 = Conversion.DoubleToInt32(-h * s);
            y1 = Conversion.DoubleToInt32(h * c);
            x2 = Conversion.DoubleToInt32(w * c - h * s);
            y2 = Conversion.DoubleToInt32(h * c + w * s);
            x3 = Conversion.DoubleToInt32(w * c);
            y3 = Conversion.DoubleToInt32(w * s);

            // The bounding box of the rotated image sets the buffer size u by v. Example: 90
            // degrees on a map 4 wide and 2 long gives corners (-2,0), (-2,4) and (0,4), so x =
            // -2, y = 0 and the buffer is 2 by 4.
            x = Math.Min(0, Math.Min(x1, Math.Min(x2, x3)));
            y = Math.Min(0, Math.Min(y1, Math.Min(y2, y3)));

            u = Math.Max(0, Math.Max(x1, Math.Max(x2, x3)));
            v = Math.Max(0, Math.Max(y1, Math.Max(y2, y3)));

            u -= x;
            v -= y;

            try
            {
                usData = new UInt16[u * v];
            }
            catch(OutOfMemoryException e)
            {
                MessageBox.Show(Properties.Resources.strmsgMemoryBufferError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }

            for(i = 0; i < u * v; i++)
                usData[i] = usFillValue;

            x0 = x;

            for(j = 0; j < v; j++, y++)
            {
                for(i = 0, x = x0; i < u; i++, x++)
                {
                    // Each destination cell is mapped back to its source cell, centre to centre,
                    // so every cell is either copied or keeps the fill value, and no holes appear.
                    t = Conversion.DoubleToInt32((x + 0.5) * c + (y + 0.5) * s - 0.5);
                    k = Conversion.DoubleToInt32((y + 0.5) * c - (x + 0.5) * s - 0.5);

                    if(t >= 0 && t < w && k >= 0 && k < h)
                        usData[j * u + i] = hmHmap.Array[k * w + t];
                }
            }

            if(!fMaintainSize)
            {
                // With resizing, the heightmap takes the buffer's dimensions; if Allocate reports
                // failure the rotation is abandoned with false.
                if(!hmHmap.Allocate(u, v))
                    return false;

                for(i = 0; i < u * v; i++)
                    hmHmap.Array[i] = usData[i];
            }
            else
            {
                // Offsets that centre the original-size window in the rotated buffer, e.g. u = 10
                // and w = 8 give i = 1. Where the window is larger than the buffer, the offset is
                // negative and the cells outside the buffer take the fill value.
                i = (u - w) / 2;
                j = (v - h) / 2;

                for(y = 0; y < h; y++)
                {
                    for(x = 0; x < w; x++)
                        hmHmap.Array[y * w + x] = (x + i >= 0 && x + i < u && y + j >= 0 && y + j < v) ? usData[(y + j) * u + (x + i)] : usFillValue;
                }
            }

            // Dropping the reference and forcing a collection releases the large temporary buffer
            // before returning.
            usData = null;
            GC.Collect();

            return true;
        }

        /// <summary>
        /// Rotate heightmap image 90 degrees clockwise.
        /// </summary>
        /// <param name="hmHmap">Heightmap to rotate.</param>
        /// <returns>TRUE if heightmap was rotated; otherwise, FALSE on fault.</returns>
        public Boolean RotateCw(Heightmap hmHmap)
        {
            Int32 i, x, y, u, v;
            UInt16[] usData;
            Int32 a, b;

            try
            {
                usData = new UInt16[hmHmap.Size];
            }
            catch(OutOfMemoryException e)
            {
                MessageBox.Show(Properties.Resources.strmsgMemoryBufferError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }

            a = hmHmap.Length;
            b = hmHmap.Width;

            // Source pixel (x, y) goes to column a-1-y, row x of a map a wide; e.g. on a map 3
            // wide and 2 long the top-left pixel ends in column 1, row 0, the top-right.
            for(u = a - 1, y = 0; y < hmHmap.Length; u--, y++)
            {
                for(v = 0, x = 0; x < hmHmap.Width; v++, x++)
                    usData[u + v * a] = hmHmap.Array[y * hmHmap.Width + x];
            }

            for(i = 0; i < hmHmap.Size; i++)
                hmHmap.Array[i] = usData[i];

            // Width and Length swap only after the loops, which read the old dimensions; the cell
            // count is unchanged, so the array is reused.
            hmHmap.Width = a;
            hmHmap.Length = b;

            usData = null;
            GC.Collect();

            return true;
        }

        /// <summary>
        /// Rotate heightmap image 90 degrees counterclockwise.
        /// </summary>
        /// <param name="hmHmap">Heightmap to rotate.</param>
        /// <returns>TRUE if heightmap was rotated; otherwise, FALSE on fault.</returns>
        public Boolean RotateCcw(Heightmap hmHmap)
        {
            Int32 i, x, y, u, v;
            UInt16[] usData;
            Int32 a, b;

            try
            {
                usData = new UInt16[hmHmap.Size];
            }
            catch(OutOfMemoryException e)
            {
                MessageBox.Show(Properties.Resources.strmsgMemoryBufferError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }

            a = hmHmap.Length;
            b = hmHmap.Width;

            // Source pixel (x, y) goes to column y, row b-1-x.
            for(u = 0, y = 0; y < hmHmap.Length; u++, y++)
            {
                for(v = b - 1, x = 0; x < hmHmap.Width; v--, x++)
                    usData[u + v * a] = hmHmap.Array[y * hmHmap.Width + x];
            }

            for(i = 0; i < hmHmap.Size; i++)
                hmHmap.Array[i] = usData[i];

            hmHmap.Width = a;
            hmHmap.Length = b;

            usData = null;
            GC.Collect();

            return true;
        }

        /// <summary>
        /// Rotate heightmap image 180 degrees clockwise.
        /// </summary>
        /// <param name="hmHmap">Heightmap to rotate.</param>
        /// <returns>TRUE if heightmap was rotated; otherwise, FALSE on fault.</returns>
        public Boolean Rotate180(Heightmap hmHmap)
        {
            Int32 i, x, y, u, v;
            UInt16[] usData;

            try
            {
                usData = new UInt16[hmHmap.Size];
            }
            catch(OutOfMemoryException e)
            {
                MessageBox.Show(Properties.Resources.strmsgMemoryBufferError + '\n' + e.Message, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }

            for(u = hmHmap.Length - 1, y = 0; y < hmHmap.Length; u--, y++)
            {
                // Pixel (x, y) moves to (Width-1-x, Length-1-y); dimensions stay the same.
                for(v = hmHmap.Width - 1, x = 0; x < hmHmap.Width; v--, x++)
                    usData[v + u * hmHmap.Width] = hmHmap.Array[y * hmHmap.Width + x];
            }

            for(i = 0; i < hmHmap.Size; i++)
                hmHmap.Array[i] = usData[i];

            usData = null;
            GC.Collect();

            return true;
        }
    }
}
