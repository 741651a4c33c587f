using System;
using System.Drawing;
using System.Windows.Forms;

namespace HMCS
{
    /// <summary>
    /// Colours derive from system caption colours and are read on each access, so they follow the
    /// current Windows colour scheme.
    /// </summary>
    public class ToolStripVistaColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Gets the starting color of the gradient used in the ToolStripOverflowButton.
        /// </summary>
        public override Color OverflowButtonGradientBegin
        {
            get { return Color.FromKnownColor(KnownColor.GradientInactiveCaption); }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the ToolStripOverflowButton.
        /// </summary>
        public override Color OverflowButtonGradientEnd
        {
            get { return Color.FromKnownColor(KnownColor.ActiveCaption); }
        }

        /// <summary>
        /// Gets the middle color of the gradient used in the ToolStripOverflowButton.
        /// </summary>
        public override Color OverflowButtonGradientMiddle
        {
            get { return Color.FromKnownColor(KnownColor.GradientActiveCaption); }
        }


        /// <summary>
        /// Gets the color to use to for shadow effects on ToolStrip controls.
        /// </summary>
        public override Color SeparatorDark
        {
            get { return Color.FromKnownColor(KnownColor.ActiveCaption); }
        }

        /// <summary>
        /// Gets the color to use to for highlight effects on ToolStrip controls.
        /// </summary>
        public override Color SeparatorLight
        {
            get { return Color.FromKnownColor(KnownColor.GradientInactiveCaption); }
        }


        /// <summary>
        /// Gets the color to use for the border of a ToolStrip.
        /// </summary>
        public override Color ToolStripBorder
        {
            get
            {
                Color f = Color.FromKnownColor(KnownColor.ActiveCaption);

                Byte r = f.R;
                Byte g = f.G;
                Byte b = f.B;

                // Darkens each channel by 48 only where that cannot go below 0; a channel under 48
                // is left as it is rather than clamped, e.g. (100, 40, 200) becomes (52, 40, 152).
                if(r >= 48)
                    r -= 48;
                if(g >= 48)
                    g -= 48;
                if(b >= 48)
                    b -= 48;

                // FromArgb with three components gives a fully opaque colour; the system colour's
                // alpha is not carried over.
                return Color.FromArgb(r, g, b);
            }
        }

        /// <summary>
        /// Gets the starting color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get
            {
                Color f = Color.FromKnownColor(KnownColor.GradientInactiveCaption);

                Byte r = f.R;
                Byte g = f.G;
                Byte b = f.B;

                // Lightens each channel by 16 only where the result stays at or below 255; e.g.
                // 239 becomes 255 while 240 is left at 240.
                if(r <= 239)
                    r += 16;
                if(g <= 239)
                    g += 16;
                if(b <= 239)
                    b += 16;

                return Color.FromArgb(r, g, b);
            }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientEnd
        {
            get
            {
                Color f = Color.FromKnownColor(KnownColor.ActiveCaption);

                Byte r = f.R;
                Byte g = f.G;
                Byte b = f.B;

                // Darkens by 16 under the same rule: channels below 16 keep their value.
                if(r >= 16)
                    r -= 16;
                if(g >= 16)
                    g -= 16;
                if(b >= 16)
                    b -= 16;

                return Color.FromArgb(r, g, b);
            }
        }

        /// <summary>
        /// Gets the middle color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientMiddle
        {
            get { return Color.FromKnownColor(KnownColor.GradientActiveCaption); }
        }
    }
}
