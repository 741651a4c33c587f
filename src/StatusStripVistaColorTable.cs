/*
 * Supplies a status-strip gradient that runs from the system active caption color to the gradient
 * active caption color, for use by a professional renderer.
 */
namespace HMCS {
  using System.Windows.Forms;
  using System.Drawing;
  public class StatusStripVistaColorTable : ProfessionalColorTable {
    public override Color StatusStripGradientBegin {
      get {
        return Color.FromKnownColor(KnownColor.ActiveCaption);
      }
    }
    public override Color StatusStripGradientEnd {
      get {
        return Color.FromKnownColor(KnownColor.GradientActiveCaption);
      }
    }
  }
}
