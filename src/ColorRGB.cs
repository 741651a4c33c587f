using System.Drawing;

namespace HMCS
{
    /// <summary>
    /// Static class which facilitates brightening and darkening
    /// any parameterized Color structure.
    /// </summary>
    public static class ColorRGB
    {
        /// <summary>
        /// Brightens the Color's RGB elements by the parameterized amount.
        /// </summary>
        /// <param name="cColor">Specifies the color to brighten.</param>
        /// <param name="bAmount">Specifies the amount to brighten the color (value added).</param>
        /// <returns>The new Color value.</returns>
        public static Color ColorBrighten(Color cColor, byte bAmount)
        {
            byte r = cColor.R;
            byte g = cColor.G;
            byte b = cColor.B;

            r = BrightenElement(r, bAmount);
            g = BrightenElement(g, bAmount);
            b = BrightenElement(b, bAmount);

            // FromArgb with three components returns a fully opaque color, so the input's alpha is
            // not kept.
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Darkens the Color's RGB elements by the parameterized amount.
        /// </summary>
        /// <param name="cColor">Specifies the color to darken.</param>
        /// <param name="bAmount">Specifies the amount to darken the color (value subtracted).</param>
        /// <returns>The new Color value.</returns>
        public static Color ColorDarken(Color cColor, byte bAmount)
        {
            byte r = cColor.R;
            byte g = cColor.G;
            byte b = cColor.B;

            r = DarkenElement(r, bAmount);
            g = DarkenElement(g, bAmount);
            b = DarkenElement(b, bAmount);

            // Alpha is likewise reset to opaque.
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Manages a single RGB element of a Color structure.  This
        /// element is brightened by the parameterized amount and the
        /// new value is returned after clamping to 255 if necessary.
        /// </summary>
        /// <param name="bElement">Specifies a Color element value.</param>
        /// <param name="bAmount">Specifies the amount to brighten the value (value added).</param>
        /// <returns>The new value.</returns>
        private static byte BrightenElement(byte bElement, byte bAmount)
        {
            // The check comes before the add so the byte never wraps. 255 - bAmount is always 0 to
            // 255, so the cast is exact. For example, 200 + 60 exceeds 195 and clamps to 255,
            // while 100 + 60 gives 160.
            if (bElement <= (byte)(255 - bAmount))
            { bElement += bAmount; }
            else
            { bElement = 255; }

            return bElement;
        }

        /// <summary>
        /// Manages a single RGB element of a Color structure.  This
        /// element is darkened by the parameterized amount and the
        /// new value is returned after clamping to 0 if necessary.
        /// </summary>
        /// <param name="bElement">Specifies a Color element value.</param>
        /// <param name="bAmount">Specifies the amount to darken the value (value subtracted).</param>
        /// <returns>The new value.</returns>
        private static byte DarkenElement(byte bElement, byte bAmount)
        {
            // The comparison prevents byte wraparound: 30 - 50 clamps to 0, while 80 - 50 gives
            // 30.
            if (bElement >= bAmount)
            { bElement -= bAmount; }
            else
            { bElement = 0; }

            return bElement;
        }
    }
}
