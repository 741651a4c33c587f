/*
 * Resamples a heightmap by nearest neighbour, where heights are a row-major ushort array and cell
 * (x, z) sits at z * width + x. The in-place overload builds a temporary heightmap and fills it
 * through the two-heightmap overload, which passes both arrays to the raw-array worker. It then
 * reallocates the original and calls Copy on the temporary. At each level, matching sizes return
 * true at once.
 */
using System;
using System.Windows.Forms;

namespace HMCS
{
    public class HeightmapResample
    {
        public bool Resample(Heightmap hmHmap, int iNewWidth, int iNewLength)
        {
            Heightmap hmHmapNew;
            bool bReturn;


            if (iNewWidth == hmHmap.Width && iNewLength == hmHmap.Length)
            {
                return true;
            }

            hmHmapNew = new Heightmap();

            bReturn = hmHmapNew.Allocate(iNewWidth, iNewLength);

            if (!bReturn)
            {
                return false;
            }


            // This must run before hmHmap is reallocated below, because it reads hmHmap's array
            // and dimensions as the source.
            bReturn = this.Resample(hmHmap, hmHmapNew);

            if (!bReturn)
            {
                return false;
            }


            bReturn = hmHmap.Allocate(iNewWidth, iNewLength);

            if (!bReturn)
            {
                return false;
            }


            hmHmapNew.Copy(hmHmap);

            hmHmapNew.Dispose();
            hmHmapNew = null;

            GC.Collect();


            return true;
        }

        public bool Resample(Heightmap hmHmapSrc, Heightmap hmHmapDst)
        {
            if (hmHmapDst.Width == hmHmapSrc.Width && hmHmapDst.Length == hmHmapSrc.Length)
            {
                return true;
            }

            return this.Resample(hmHmapSrc.Array, hmHmapSrc.Width, hmHmapSrc.Length, hmHmapDst.Array, hmHmapDst.Width, hmHmapDst.Length);
        }

        public bool Resample(ushort[] usSrcArray, int iSrcWidth, int iSrcLength, ushort[] usDstArray, int iDstWidth, int iDstLength)
        {
            int i, j, x, z;
            double fStepX, fStepZ;

            if (iDstWidth == iSrcWidth && iDstLength == iSrcLength)
            {
                return true;
            }


            // Each step is source cells per destination cell. Going from width 4 to 8 gives 0.5,
            // so x = 3 maps to 1.5, which rounds to column 2. x = 7 maps to 3.5, which rounds to 4
            // and is clamped to column 3.
            fStepX = (double)iSrcWidth / (double)iDstWidth;
            fStepZ = (double)iSrcLength / (double)iDstLength;

            for (z = 0; z < iDstLength; z++)
            {
                for (x = 0; x < iDstWidth; x++)
                {
                    i = Conversion.DoubleToInt32(x * fStepX);            // round half away from zero
                    if (i >= iSrcWidth)
                    {
                        i = iSrcWidth - 1;
                    }

                    j = Conversion.DoubleToInt32(z * fStepZ);            // round half away from zero
                    if (j >= iSrcLength)
                    {
                        j = iSrcLength - 1;
                    }


                    usDstArray[(z * iDstWidth) + x] = usSrcArray[(j * iSrcWidth) + i];
                }
            }

            return true;
        }
    }
}
