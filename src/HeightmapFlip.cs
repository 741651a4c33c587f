using System;

namespace HMCS
{
    public class HeightmapFlip
    {
        /// <summary>
        /// Flip heightmap image horizontally (mirror each row left to right).
        /// </summary>
        /// <param name="hmHmap">Heightmap to flip.</param>
        /// <returns>TRUE if heightmap was flipped; otherwise, FALSE on fault.</returns>
        public Boolean FlipHorz(Heightmap hmHmap)
        {
            Int32 x, y, u;
            UInt16 usValue;

            if(!hmHmap.Valid)
                return false;

            // Pixel (x, y) swaps with (Width-1-x, y) in place; dimensions stay the same.
            for(y = 0; y < hmHmap.Length; y++)
            {
                for(u = hmHmap.Width - 1, x = 0; x < u; u--, x++)
                {
                    usValue = hmHmap.Array[y * hmHmap.Width + x];
                    hmHmap.Array[y * hmHmap.Width + x] = hmHmap.Array[y * hmHmap.Width + u];
                    hmHmap.Array[y * hmHmap.Width + u] = usValue;
                }
            }

            return true;
        }

        /// <summary>
        /// Flip heightmap image vertically (mirror the rows top to bottom).
        /// </summary>
        /// <param name="hmHmap">Heightmap to flip.</param>
        /// <returns>TRUE if heightmap was flipped; otherwise, FALSE on fault.</returns>
        public Boolean FlipVert(Heightmap hmHmap)
        {
            Int32 x, y, v;
            UInt16 usValue;

            if(!hmHmap.Valid)
                return false;

            // Pixel (x, y) swaps with (x, Length-1-y) in place; dimensions stay the same.
            for(v = hmHmap.Length - 1, y = 0; y < v; v--, y++)
            {
                for(x = 0; x < hmHmap.Width; x++)
                {
                    usValue = hmHmap.Array[y * hmHmap.Width + x];
                    hmHmap.Array[y * hmHmap.Width + x] = hmHmap.Array[v * hmHmap.Width + x];
                    hmHmap.Array[v * hmHmap.Width + x] = usValue;
                }
            }

            return true;
        }
    }
}
