namespace HMCS {
  using System;
  using System.Windows.Forms;

  static class Program {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main() {
      // Visual styles must be enabled before any control is created.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new formMain());
    }
  }
}
