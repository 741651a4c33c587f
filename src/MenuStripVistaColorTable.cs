using System.Drawing;
using System.Windows.Forms;

namespace HMCS
{
    /// <summary>
    /// Only the menu bar background gradient is overridden; every other menu colour comes from the
    /// professional defaults.
    /// </summary>
    public class MenuStripVistaColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Gets the starting color of the gradient used in the MenuStrip background.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get { return Color.FromKnownColor(KnownColor.ActiveCaption); }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the MenuStrip background.
        /// </summary>
        public override Color MenuStripGradientEnd
        {
            get { return Color.FromKnownColor(KnownColor.GradientActiveCaption); }
        }
    }
}
