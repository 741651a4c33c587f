/*
 * A Windows Forms panel that renders a 16-bit heightmap as a top view, front profile or
 * perspective view into a pinned array of 32-bit pixels, and paints that array on screen through a
 * Bitmap wrapped around the same memory. BackBufferCreate must succeed before any rendering, and
 * BackBufferDispose must run before the buffer can be recreated at another size. RenderHeightmap
 * checks that both the buffer and the heightmap are valid, then picks a renderer by ViewMode. Each
 * renderer writes pixels straight into the array, or draws with GDI+ on the bitmap. OnPaint then
 * draws that bitmap, and rendering itself never triggers a repaint.
 */
namespace HMCS {
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Runtime.InteropServices;

  public class PanelViewport : Panel {
    public PanelViewport() {
      InitializeComponent();
      // OnPaint does all the painting, and double buffering keeps the full-panel fill it performs
      // before drawing the image from flickering.
      this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }

    public Colorsets Colorset {
      get {
        return m_tColorset;
      }
      set {
        m_tColorset = value;
      }
    }

    public ViewModes ViewMode {
      get {
        return m_tViewMode;
      }
      set {
        m_tViewMode = value;
      }
    }
    
    public bool Zoom {
      get {
        return m_fZoom;
      }
      set {
        m_fZoom = value;
      }
    }

    /// <summary>
    /// Returns silently when a buffer already exists or a side is outside 0..MAX, so a resize needs
    /// BackBufferDispose first; on any exception the buffer stays invalid.
    /// </summary>
    public void BackBufferCreate(int iWidth, int iHeight) {
      IntPtr pBackBufferArray;

      if (m_fBackBufferValid) {
        return;
      }
      
      if ((iWidth < 0) || (iWidth > MAX_WIDTH)) {
        return;
      }
      if ((iHeight < 0) || (iHeight > MAX_HEIGHT)) {
        return;
      }

      try {
        // The array is pinned so the garbage collector cannot move it while the Bitmap holds its
        // address; the stride is four bytes per pixel, so 513 pixels give 2052 bytes.
        m_uiBackBufferArray = new uint [iWidth * iHeight];
        m_hBackBufferArrayHandle = GCHandle.Alloc(m_uiBackBufferArray, GCHandleType.Pinned);
        pBackBufferArray = Marshal.UnsafeAddrOfPinnedArrayElement(m_uiBackBufferArray, 0);
        m_bmpBackBufferBitmap = new Bitmap(iWidth, iHeight, iWidth << 2, PixelFormat.Format32bppPArgb, pBackBufferArray);
        pBackBufferArray = IntPtr.Zero;
        
        m_iBackBufferWidth = iWidth;
        m_iBackBufferHeight = iHeight;
        m_fBackBufferValid = true;
      }
      catch {
        // A failed bitmap leaves the array pinned, so the handle is released here.
        if (m_hBackBufferArrayHandle.IsAllocated) {
          m_hBackBufferArrayHandle.Free();
        }
        m_fBackBufferValid = false;
      }
    }
    
    /// <summary>
    /// The handle is freed only when a bitmap exists, because only a successful create leaves both
    /// the pinned handle and the bitmap in place.
    /// </summary>
    public void BackBufferDispose() {
      m_fBackBufferValid = false;
      
      if (m_bmpBackBufferBitmap != null) {
        m_hBackBufferArrayHandle.Free();
        m_bmpBackBufferBitmap.Dispose();
        m_bmpBackBufferBitmap = null;
        m_uiBackBufferArray = null;
      }
      // Clear then finds nothing to fill.
      m_iBackBufferWidth = 0;
      m_iBackBufferHeight = 0;
    }

    /// <summary>
    /// Writes BackColor into every pixel; after BackBufferDispose the zero size makes the loop run
    /// no times.
    /// </summary>
    public void Clear() {
      for (int i = 0; i < m_iBackBufferWidth * m_iBackBufferHeight; i++) {
        m_uiBackBufferArray[i] = (uint)this.BackColor.ToArgb();
      }
    }

    public void RenderHeightmap(Heightmap hmHmap) {
      if (!m_fBackBufferValid) {
        return;
      }

      if (!hmHmap.Valid) {
        return;
      }

      // Front and perspective rendering write only some pixels, so earlier content survives unless
      // Clear runs first.
      switch (m_tViewMode) {
      case ViewModes.Top:
        RenderTop(hmHmap);
        break;
      case ViewModes.Front:
        RenderFront(hmHmap);
        break;
      case ViewModes.Perspective:
        RenderPerspective(hmHmap);
        break;
      }
    }

    /// <summary>
    /// Maps each sample's height above AltitudeLow to a gray level and writes sample i to pixel i,
    /// so the buffer must be at least Size pixels long with the heightmap's width. A range of 100
    /// gives a multiplier of 2.55. A range of 1000 gives 0.255, so a sample 500 above the low
    /// becomes gray 127. With a zero range the multiplier comes from AltitudeHigh instead.
    /// </summary>
    public void RenderTop(Heightmap hmHmap) {
      int i;
      uint uiTemp, uiColor;
      double dMultiplier;

      if (hmHmap.AltitudeRange == 0) {
        dMultiplier = 1 / (hmHmap.AltitudeHigh / 255.0);
      }
      else if (hmHmap.AltitudeRange < 256) {
        dMultiplier = 255.0 / hmHmap.AltitudeRange;
      }
      else {
        dMultiplier = 1 / (hmHmap.AltitudeRange / 255.0);
      }
      
      for (i = 0; i < hmHmap.Size; i++) {
        uiTemp = (uint)(hmHmap.Array[i] - hmHmap.AltitudeLow);
        uiTemp = (uint)(uiTemp * dMultiplier);
        // The gray value goes into red, green and blue with opaque alpha, so premultiplied ARGB
        // leaves the color unchanged.
        uiColor = 0xFF000000 + uiTemp + (uiTemp << 8) + (uiTemp << 16);
        m_uiBackBufferArray[i] = uiColor;
      }
    }

  /// <summary>
  /// For each column, finds the lowest and highest sample over all rows and draws a vertical gray
  /// span between them. The buffer needs at least 256 rows and at least the heightmap's width.
  /// </summary>
  public void RenderFront(Heightmap hmHmap) {
      int i, j;
      int iTemp;
      int iBottom;
      int iTop;
      int iWidth;

      iWidth = hmHmap.Width;
      for (j = 0; j < iWidth; j++) {
        // iBottom collects the lowest sample and iTop the highest, starting from the 16-bit
        // extremes.
        iBottom = 65535;
        iTop = 0;
        for (i = 0; i < hmHmap.Length; i++) {
          iTemp = hmHmap.Array[i * iWidth + j];
          if (iTemp < iBottom) {
            iBottom = iTemp;
          }
          if (iTemp > iTop) {
            iTop = iTemp;
          }
        }

        // Keeping the high byte and flipping it puts higher ground nearer the top. For a minimum
        // of 0x2000 and a maximum of 0xC000, rows 63 to 223 are filled, fading from gray 192 at
        // the top to 32 at the bottom.
        iBottom >>= 8;
        iTop >>= 8;
        iBottom = 255 - iBottom;
        iTop = 255 - iTop;

        for (i = iTop; i <= iBottom; i++) {
          iTemp = 255 - i;
          m_uiBackBufferArray[i * m_iBackBufferWidth + j] = (uint)(0xFF000000L + (iTemp << 16) + (iTemp << 8) + iTemp);
        }
      }
    }

    /// <summary>
    /// Projects every sample to screen coordinates once, then either plots them as dots or fills a
    /// quad per grid cell. The scale comes from the longer buffer side and the longer heightmap
    /// side.
    /// </summary>
    public void RenderPerspective(Heightmap hmHmap) {
      int i, j;
      int iMaximumX = m_iBackBufferWidth - 1;
      int iMaximumY = m_iBackBufferHeight - 1;
      int iWidth;
      float sAspectWidth, sAspectHeight;
      SIZE szBackBuffer, szHeightmap;
      COORD_3D uCamera;
      VECTOR vCamera;
      
      float sSlant;
      COORD_2D[] pc2Screen;
      COORD_3D c3Heightmap;
      
      int iTemp;
      uint uiColor;
      
      Point[] pPoints;
      
      SolidBrush bSolid;
      Graphics gBackBuffer;
      
      if (m_iBackBufferWidth < m_iBackBufferHeight) { // portrait
        sAspectWidth = m_iBackBufferHeight;
      }
      else { // landscape
        sAspectWidth = m_iBackBufferWidth;
      }
      
      if (hmHmap.Width < hmHmap.Length) {
        sAspectHeight = hmHmap.Length;
      }
      else {
        sAspectHeight = hmHmap.Width;
      }
      
      iWidth = hmHmap.Width;  // for faster access
      szHeightmap.Width = hmHmap.Width;
      szHeightmap.Height = hmHmap.Length;
      szBackBuffer.Width = m_iBackBufferWidth;
      szBackBuffer.Height = m_iBackBufferHeight;

      try {
        // If the projection array cannot be allocated, nothing is drawn.
        pc2Screen = new COORD_2D[hmHmap.Size];
      }
      catch {
        return;
      }
      
      vCamera.Yaw = m_sCameraYaw;
      vCamera.Pitch = -0.7854f;
      vCamera.Roll = 0.0f;

      uCamera.X = 0.0f;
      uCamera.Y = -(sAspectHeight / 8.0f);

      // Let's see if we can listen to the math teacher.  No, we don't need ArcTan(), just the given info.
      uCamera.Z = sAspectHeight * (1.5f + (sAspectWidth / sAspectHeight));
      sSlant = sAspectWidth + (sAspectWidth / sAspectHeight) * (sAspectWidth / 1.1f);
      
      for (i = 0; i < hmHmap.Length; i++) {
        for (j = 0; j < hmHmap.Width; j++) {
          c3Heightmap.X = j;
          // A sample's high byte is divided by 512 over the longer map side. A 512-wide map keeps
          // heights at 0..255, and a 256-wide map halves them.
          c3Heightmap.Y = hmHmap.Array[i * iWidth + j] / 256.0f / (512.0f / sAspectHeight);
          c3Heightmap.Z = i;
          pc2Screen[i * iWidth + j] = Cvt3DPointToScreen(szHeightmap, szBackBuffer, c3Heightmap, uCamera, vCamera, sSlant);
        }
      }
      
      // Scatter clamps each projected point into the buffer, so points off screen pile up along
      // the edges instead of indexing outside the array.
      if (m_iRenderType == (int)RenderTypes.Scatter) { // if scatter
        for (i = 0; i < hmHmap.Length; i++) {
          for (j = 0; j < hmHmap.Width; j++) {
            iTemp = hmHmap.Array[i * iWidth + j] >> 8;

            uiColor = (uint)(0xFF000000 + (iTemp << 16) + (iTemp << 8) + iTemp);

            int x = (int)pc2Screen[i * iWidth + j].X;
            if (x < 0) {
              x = 0;
            }
            if (x > iMaximumX) {
              x = iMaximumX;
            }
            
            int y = (int)pc2Screen[i * iWidth + j].Y;
            if (y < 0) {
              y = 0;
            }
            if (y > iMaximumY) {
              y = iMaximumY;
            }
            
            m_uiBackBufferArray[y * m_iBackBufferWidth + x] = uiColor;
          }
        }
      }
      else {
        // Each quad is sample (i,j), the next row, the diagonal and the next column, filled in the
        // first sample's gray. GDI+ draws on the bitmap, which shares memory with the array.
        pPoints = new Point[4];
        bSolid = new SolidBrush(Color.Empty);
        gBackBuffer = Graphics.FromImage(m_bmpBackBufferBitmap);
        try {
          // Stops one short of each edge, because each quad uses the next row and column.
          for (i = 0; i < hmHmap.Length - 1; i++) {
            for (j = 0; j < hmHmap.Width - 1; j++) {
              iTemp = hmHmap.Array[i * iWidth + j] >> 8;
              uiColor = (uint)(0xFF000000 + (iTemp << 16) + (iTemp << 8) + iTemp);
                           
              bSolid.Color = Color.FromArgb(iTemp, iTemp, iTemp);
              pPoints[0].X = (int)pc2Screen[i * iWidth + j].X;
              pPoints[0].Y = (int)pc2Screen[i * iWidth + j].Y;
              pPoints[1].X = (int)pc2Screen[(i + 1) * iWidth + j].X;
              pPoints[1].Y = (int)pc2Screen[(i + 1) * iWidth + j].Y;
              pPoints[2].X = (int)pc2Screen[(i + 1) * iWidth + (j + 1)].X;
              pPoints[2].Y = (int)pc2Screen[(i + 1) * iWidth + (j + 1)].Y;
              pPoints[3].X = (int)pc2Screen[i * iWidth + (j + 1)].X;
              pPoints[3].Y = (int)pc2Screen[i * iWidth + (j + 1)].Y;

              // Coordinates that are too close together form a solid polygon.  Work around it.
              if (pPoints[0].Equals(pPoints[2]) || pPoints[1].Equals(pPoints[3])) {
                int x = pPoints[0].X;
                if (x < 0) {
                  x = 0;
                }
                if (x > iMaximumX) {
                  x = iMaximumX;
                }
              
                int y = pPoints[0].Y;
                if (y < 0) {
                  y = 0;
                }
                if (y > iMaximumY) {
                  y = iMaximumY;
                }

                m_uiBackBufferArray[y * m_iBackBufferWidth + x] = uiColor;
              }
              else {
                gBackBuffer.FillPolygon(bSolid, pPoints);
              }              
            }
          }
        }
        finally {
          if (gBackBuffer != null) {
            gBackBuffer.Dispose();
          }
        }
        bSolid.Dispose();
      }

      pc2Screen = null;
    }

    /// <summary>
    /// Centers the point on the heightmap, then rotates it by yaw about Y, pitch about X and roll
    /// about Z. It adds the camera offset, divides by depth scaled by the focal distance and
    /// centers the result on the screen. A point at depth zero maps to the origin, which avoids
    /// dividing by zero.
    /// </summary>
    static private COORD_2D Cvt3DPointToScreen(
      SIZE sizHeightmap,  // with of heightmap
      SIZE sizScreen,     // with of screen
      COORD_3D uPoint,    // the 3D point to convert
      COORD_3D uPan,      // position of the camera
      VECTOR vCamera,     // attitude of the camera, I guess...
      float sFocalDistance) { // some random distance
      
      COORD_2D c2Screen;   // converted screen point
      COORD_3D c3TempFrom, c3TempTo;
      
      // Move to the point from the mogul.
      c3TempFrom.X = uPoint.X - sizHeightmap.Width / 2;
      c3TempFrom.Y = uPoint.Y;
      c3TempFrom.Z = uPoint.Z - sizHeightmap.Height / 2;
      
      // Yaw
      c3TempTo.X = (float)(c3TempFrom.Z * Math.Sin(vCamera.Yaw) + c3TempFrom.X * Math.Cos(vCamera.Yaw));
      c3TempTo.Y = c3TempFrom.Y;
      c3TempTo.Z = (float)(c3TempFrom.Z * Math.Cos(vCamera.Yaw) - c3TempFrom.X * Math.Sin(vCamera.Yaw));
      c3TempFrom = c3TempTo;

      // Pitch
      c3TempTo.X = c3TempFrom.X;
      c3TempTo.Y = (float)(c3TempFrom.Y * Math.Cos(vCamera.Pitch) - c3TempFrom.Z * Math.Sin(vCamera.Pitch));
      c3TempTo.Z = (float)(c3TempFrom.Y * Math.Sin(vCamera.Pitch) + c3TempFrom.Z * Math.Cos(vCamera.Pitch));
      c3TempFrom = c3TempTo;

      // Roll
      c3TempTo.X = (float)(c3TempFrom.Y * Math.Sin(vCamera.Roll) + c3TempFrom.X * Math.Cos(vCamera.Roll));
      c3TempTo.Y = (float)(c3TempFrom.Y * Math.Cos(vCamera.Roll) - c3TempFrom.X * Math.Sin(vCamera.Roll));
      c3TempTo.Z = c3TempFrom.Z;

      // Back to the mogul from the point.
      c3TempTo.X = c3TempTo.X + uPan.X;
      c3TempTo.Y = c3TempTo.Y + uPan.Y;
      c3TempTo.Z = c3TempTo.Z + uPan.Z;
        
      if (c3TempTo.Z != 0) {
        c2Screen.X = (-c3TempTo.X * sFocalDistance / c3TempTo.Z) + sizScreen.Width / 2;        
        c2Screen.Y = (-c3TempTo.Y * sFocalDistance / c3TempTo.Z) + sizScreen.Height / 2;
      }
      else {
        c2Screen.X = 0.0f;
        c2Screen.Y = 0.0f;
      }
      
      return c2Screen;
    }

    /// <summary>
    /// Front and perspective images are drawn at the origin; top views are centered and, with Zoom
    /// set, scaled to the panel.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);

      SolidBrush bBrush = new SolidBrush(this.BackColor);
      e.Graphics.FillRectangle(bBrush, this.ClientRectangle);
      bBrush.Dispose();

      int iClientWidth, iClientHeight;
      int iTargetWidth, iTargetHeight;
      
      if (m_fBackBufferValid) {
        if (m_tViewMode != ViewModes.Top) {
          e.Graphics.DrawImage(m_bmpBackBufferBitmap, 0, 0);
        }
        else { // top view is centered
          iClientWidth = this.Width;
          iClientHeight = this.Height;
        
          if ((m_iBackBufferWidth == iClientWidth) & (m_iBackBufferHeight == iClientHeight)) { // no scaling or zooming needed
            e.Graphics.DrawImage(m_bmpBackBufferBitmap, 0, 0);
          }
          else {
            if (m_fZoom) { // zoom
              // Zoom fits the buffer side that is longer for the panel's shape to the matching client
              // side and scales the other from it by the aspect; the +1 rounds up, so 512x256 in a
              // 600x500 panel gives 600x301.
              if (m_iBackBufferWidth * iClientHeight > m_iBackBufferHeight * iClientWidth) {
                iTargetWidth = iClientWidth;
                iTargetHeight = Conversion.DoubleToInt32(iClientWidth * ((double)m_iBackBufferHeight / m_iBackBufferWidth) + 1);
              }
              else {
                iTargetHeight = iClientHeight;
                iTargetWidth = Conversion.DoubleToInt32(iClientHeight * ((double)m_iBackBufferWidth / m_iBackBufferHeight) + 1);
              }

              e.Graphics.DrawImage(m_bmpBackBufferBitmap, (iClientWidth - iTargetWidth) / 2, (iClientHeight - iTargetHeight) / 2, iTargetWidth, iTargetHeight);
            }
            else { // no zoom necessary
              // A buffer larger than the panel gets negative offsets, so it is clipped evenly on
              // both sides; 513 pixels in a 400-wide panel start at -56.
              e.Graphics.DrawImage(m_bmpBackBufferBitmap, (iClientWidth - m_iBackBufferWidth) / 2, (iClientHeight - m_iBackBufferHeight) / 2);
            }
          }        
        }
      }
    }

  /// <summary>
  /// BackBufferCreate rejects any side larger than these limits.
  /// </summary>
  private const int MAX_WIDTH = 513;
  private const int MAX_HEIGHT = 513;
  
  private int m_iBackBufferWidth;
  private int m_iBackBufferHeight;
  
  private uint[] m_uiBackBufferArray;
  
  /// <summary>
  /// Pins m_uiBackBufferArray while the bitmap uses it; it is freed in BackBufferDispose, or in
  /// BackBufferCreate's catch block when creation fails.
  /// </summary>
  private GCHandle m_hBackBufferArrayHandle;
  
  private Bitmap m_bmpBackBufferBitmap;   
  /// <summary>
  /// Gates RenderHeightmap and OnPaint; it is true only between a successful create and the next
  /// dispose.
  /// </summary>
  private bool m_fBackBufferValid = false;
  
  /// <summary>
  /// Static, so every panel shares the same render type and camera yaw.
  /// </summary>
  private static int m_iRenderType = (int)RenderTypes.Filled;
  private Colorsets m_tColorset;
  private static float m_sCameraYaw = 3.14159f;
  private ViewModes m_tViewMode;
  private bool m_fZoom;
  
  private struct COORD_2D {
        public float X, Y;
    }

    private struct COORD_3D {
        public float X, Y, Z;
    }

    public enum Colorsets : int {
        Grayscale = 0,
        Altitude = 1,
    }

    public enum RenderTypes : int {
        Scatter = 0,
        Filled = 1,
    }

    private struct SIZE {
        public float Width;
        public float Height;
    }

    private struct VECTOR {
        public float Roll, Pitch, Yaw;
    }
    
    public enum ViewModes : int {
      Top = 0,
      Front = 1,
      Perspective = 2,
  }
  
  private System.ComponentModel.IContainer components = null;
  
  /// <summary>
  /// Disposing the panel also unpins the array and disposes the bitmap.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    if (disposing) {
      BackBufferDispose();
    }
    
    base.Dispose(disposing);
  }
  
  private void InitializeComponent() {
    components = new System.ComponentModel.Container();
  }
  }
}
