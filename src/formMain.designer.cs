using System.Drawing;
using System.Windows.Forms;
using HMCS.Properties;
namespace HMCS
{
    partial class formMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formMain));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.menuStripMainItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemFileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripMainItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemViewZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustFlipHorz = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustFlipVert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustRotateCcw = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustRotateCw = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustAltitude = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemAdjustResample = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemHelpLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMainItemHelpSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripMainItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripMainButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMainButtonZoom = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMainButtonFlipHorz = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonFlipVert = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonRotateCCw = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonRotateCw = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonAltitude = new System.Windows.Forms.ToolStripButton();
            this.toolStripMainButtonResample = new System.Windows.Forms.ToolStripButton();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.statusStripMainLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMainLabelFileSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMainLabelResolution = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMainLabelAltitude = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMainLabelMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelViewportPerspective = new HMCS.PanelViewport();
            this.panelViewportFront = new HMCS.PanelViewport();
            this.panelViewportMain = new HMCS.PanelViewport();
            this.menuStripMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // menuStripMain
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripMainItemFile,
            this.menuStripMainItemView,
            this.menuStripMainItemAdjust,
            this.menuStripMainItemHelp});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(811, 24);
            this.menuStripMain.TabIndex = 0;
            // menuStripMainItemFile
            this.menuStripMainItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripMainItemFileOpen,
            this.menuStripMainItemFileClose,
            this.menuStripMainItemFileSave,
            this.menuStripMainItemFileSaveAs,
            this.menuStripMainItemFileSep1,
            this.menuStripMainItemFileExit});
            this.menuStripMainItemFile.Name = "menuStripMainItemFile";
            this.menuStripMainItemFile.Size = new System.Drawing.Size(35, 20);
            this.menuStripMainItemFile.Text = "&File";
            // menuStripMainItemFileOpen
            this.menuStripMainItemFileOpen.Image = Resources.imgFileOpen;
            this.menuStripMainItemFileOpen.Name = "menuStripMainItemFileOpen";
            this.menuStripMainItemFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuStripMainItemFileOpen.Size = new System.Drawing.Size(175, 22);
            this.menuStripMainItemFileOpen.Text = "&Open...";
            this.menuStripMainItemFileOpen.Click += new System.EventHandler(this.menuStripMainItemFileOpen_Click);
            // menuStripMainItemFileClose
            this.menuStripMainItemFileClose.Image = Resources.imgFileClose;
            this.menuStripMainItemFileClose.Name = "menuStripMainItemFileClose";
            this.menuStripMainItemFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.menuStripMainItemFileClose.Size = new System.Drawing.Size(175, 22);
            this.menuStripMainItemFileClose.Text = "&Close";
            this.menuStripMainItemFileClose.Click += new System.EventHandler(this.menuStripMainItemFileClose_Click);
            // menuStripMainItemFileSave
            this.menuStripMainItemFileSave.Image = Resources.imgFileSave;
            this.menuStripMainItemFileSave.Name = "menuStripMainItemFileSave";
            this.menuStripMainItemFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuStripMainItemFileSave.Size = new System.Drawing.Size(175, 22);
            this.menuStripMainItemFileSave.Text = "&Save";
            this.menuStripMainItemFileSave.Click += new System.EventHandler(this.menuStripMainItemFileSave_Click);
            // menuStripMainItemFileSaveAs
            this.menuStripMainItemFileSaveAs.Image = Resources.imgFileSaveAs;
            this.menuStripMainItemFileSaveAs.Name = "menuStripMainItemFileSaveAs";
            this.menuStripMainItemFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.menuStripMainItemFileSaveAs.Size = new System.Drawing.Size(175, 22);
            this.menuStripMainItemFileSaveAs.Text = "Save &As...";
            this.menuStripMainItemFileSaveAs.Click += new System.EventHandler(this.menuStripMainItemFileSaveAs_Click);
            // menuStripMainItemFileSep1
            this.menuStripMainItemFileSep1.Name = "menuStripMainItemFileSep1";
            this.menuStripMainItemFileSep1.Size = new System.Drawing.Size(172, 6);
            // menuStripMainItemFileExit
            this.menuStripMainItemFileExit.Name = "menuStripMainItemFileExit";
            this.menuStripMainItemFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.menuStripMainItemFileExit.Size = new System.Drawing.Size(175, 22);
            this.menuStripMainItemFileExit.Text = "E&xit";
            this.menuStripMainItemFileExit.Click += new System.EventHandler(this.menuStripMainItemFileExit_Click);
            // menuStripMainItemView
            this.menuStripMainItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripMainItemViewZoom});
            this.menuStripMainItemView.Name = "menuStripMainItemView";
            this.menuStripMainItemView.Size = new System.Drawing.Size(41, 20);
            this.menuStripMainItemView.Text = "&View";
            // menuStripMainItemViewZoom
            this.menuStripMainItemViewZoom.Image = Resources.imgViewZoom;
            this.menuStripMainItemViewZoom.Name = "menuStripMainItemViewZoom";
            this.menuStripMainItemViewZoom.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuStripMainItemViewZoom.Size = new System.Drawing.Size(149, 22);
            this.menuStripMainItemViewZoom.Text = "&Zoom";
            this.menuStripMainItemViewZoom.Click += new System.EventHandler(this.menuStripMainItemViewZoom_Click);
            // menuStripMainItemAdjust
            this.menuStripMainItemAdjust.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripMainItemAdjustFlipHorz,
            this.menuStripMainItemAdjustFlipVert,
            this.menuStripMainItemAdjustRotateCcw,
            this.menuStripMainItemAdjustRotateCw,
            this.menuStripMainItemAdjustAltitude,
            this.menuStripMainItemAdjustResample});
            this.menuStripMainItemAdjust.Name = "menuStripMainItemAdjust";
            this.menuStripMainItemAdjust.Size = new System.Drawing.Size(50, 20);
            this.menuStripMainItemAdjust.Text = "&Adjust";
            // menuStripMainItemAdjustFlipHorz
            this.menuStripMainItemAdjustFlipHorz.Image = Resources.imgAdjustFlipHorz;
            this.menuStripMainItemAdjustFlipHorz.Name = "menuStripMainItemAdjustFlipHorz";
            this.menuStripMainItemAdjustFlipHorz.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.menuStripMainItemAdjustFlipHorz.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustFlipHorz.Text = "Flip &Horizontal";
            this.menuStripMainItemAdjustFlipHorz.Click += new System.EventHandler(this.menuStripMainItemAdjustFlipHorz_Click);
            // menuStripMainItemAdjustFlipVert
            this.menuStripMainItemAdjustFlipVert.Image = Resources.imgAdjustFlipVert;
            this.menuStripMainItemAdjustFlipVert.Name = "menuStripMainItemAdjustFlipVert";
            this.menuStripMainItemAdjustFlipVert.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuStripMainItemAdjustFlipVert.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustFlipVert.Text = "Flip &Vertical";
            this.menuStripMainItemAdjustFlipVert.Click += new System.EventHandler(this.menuStripMainItemAdjustFlipVert_Click);
            // menuStripMainItemAdjustRotateCcw
            this.menuStripMainItemAdjustRotateCcw.Image = Resources.imgAdjustRotateCcw;
            this.menuStripMainItemAdjustRotateCcw.Name = "menuStripMainItemAdjustRotateCcw";
            this.menuStripMainItemAdjustRotateCcw.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.menuStripMainItemAdjustRotateCcw.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustRotateCcw.Text = "Rotate 90° Counter-clock&wise";
            this.menuStripMainItemAdjustRotateCcw.Click += new System.EventHandler(this.menuStripMainItemAdjustRotateCcw_Click);
            // menuStripMainItemAdjustRotateCw
            this.menuStripMainItemAdjustRotateCw.Image = Resources.imgAdjustRotateCw;
            this.menuStripMainItemAdjustRotateCw.Name = "menuStripMainItemAdjustRotateCw";
            this.menuStripMainItemAdjustRotateCw.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuStripMainItemAdjustRotateCw.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustRotateCw.Text = "Rotate 90° &Clockwise";
            this.menuStripMainItemAdjustRotateCw.Click += new System.EventHandler(this.menuStripMainItemAdjustRotateCw_Click);
            // menuStripMainItemAdjustAltitude
            this.menuStripMainItemAdjustAltitude.Image = Resources.imgAdjustAltitude;
            this.menuStripMainItemAdjustAltitude.Name = "menuStripMainItemAdjustAltitude";
            this.menuStripMainItemAdjustAltitude.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.menuStripMainItemAdjustAltitude.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustAltitude.Text = "&Altitude...";
            this.menuStripMainItemAdjustAltitude.Click += new System.EventHandler(this.menuStripMainItemAdjustAltitude_Click);
            // menuStripMainItemAdjustResample
            this.menuStripMainItemAdjustResample.Image = Resources.imgAdjustResample;
            this.menuStripMainItemAdjustResample.Name = "menuStripMainItemAdjustResample";
            this.menuStripMainItemAdjustResample.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.menuStripMainItemAdjustResample.Size = new System.Drawing.Size(270, 22);
            this.menuStripMainItemAdjustResample.Text = "&Resample...";
            this.menuStripMainItemAdjustResample.Click += new System.EventHandler(this.menuStripMainItemAdjustResample_Click);
            // menuStripMainItemHelp
            this.menuStripMainItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripMainItemHelpLicense,
            this.menuStripMainItemHelpSep1,
            this.menuStripMainItemHelpAbout});
            this.menuStripMainItemHelp.Name = "menuStripMainItemHelp";
            this.menuStripMainItemHelp.Size = new System.Drawing.Size(40, 20);
            this.menuStripMainItemHelp.Text = "&Help";
            // menuStripMainItemHelpLicense
            this.menuStripMainItemHelpLicense.Image = Resources.imgHelpLicense;
            this.menuStripMainItemHelpLicense.Name = "menuStripMainItemHelpLicense";
            this.menuStripMainItemHelpLicense.Size = new System.Drawing.Size(145, 22);
            this.menuStripMainItemHelpLicense.Text = "&License...";
            this.menuStripMainItemHelpLicense.Click += new System.EventHandler(this.menuStripMainItemHelpLicense_Click);
            // menuStripMainItemHelpSep1
            this.menuStripMainItemHelpSep1.Name = "menuStripMainItemHelpSep1";
            this.menuStripMainItemHelpSep1.Size = new System.Drawing.Size(142, 6);
            // menuStripMainItemHelpAbout
            this.menuStripMainItemHelpAbout.Image = Resources.imgHelpAbout;
            this.menuStripMainItemHelpAbout.Name = "menuStripMainItemHelpAbout";
            this.menuStripMainItemHelpAbout.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuStripMainItemHelpAbout.Size = new System.Drawing.Size(145, 22);
            this.menuStripMainItemHelpAbout.Text = "&About...";
            this.menuStripMainItemHelpAbout.Click += new System.EventHandler(this.menuStripMainItemHelpAbout_Click);
            // toolStripMain
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMainButtonOpen,
            this.toolStripMainButtonClose,
            this.toolStripMainButtonSave,
            this.toolStripMainButtonSaveAs,
            this.toolStripMainSeparator1,
            this.toolStripMainButtonZoom,
            this.toolStripMainSeparator2,
            this.toolStripMainButtonFlipHorz,
            this.toolStripMainButtonFlipVert,
            this.toolStripMainButtonRotateCCw,
            this.toolStripMainButtonRotateCw,
            this.toolStripMainButtonAltitude,
            this.toolStripMainButtonResample});
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Padding = new System.Windows.Forms.Padding(9, 0, 1, 0);
            this.toolStripMain.Size = new System.Drawing.Size(811, 25);
            this.toolStripMain.TabIndex = 1;
            // toolStripMainButtonOpen
            this.toolStripMainButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonOpen.Image = Resources.imgFileOpen;
            this.toolStripMainButtonOpen.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonOpen.Name = "toolStripMainButtonOpen";
            this.toolStripMainButtonOpen.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonOpen.ToolTipText = "Open";
            this.toolStripMainButtonOpen.Click += new System.EventHandler(this.toolStripMainButtonOpen_Click);
            // toolStripMainButtonClose
            this.toolStripMainButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonClose.Image = Resources.imgFileClose;
            this.toolStripMainButtonClose.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonClose.Name = "toolStripMainButtonClose";
            this.toolStripMainButtonClose.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonClose.ToolTipText = "Close";
            this.toolStripMainButtonClose.Click += new System.EventHandler(this.toolStripMainButtonClose_Click);
            // toolStripMainButtonSave
            this.toolStripMainButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonSave.Image = Resources.imgFileSave;
            this.toolStripMainButtonSave.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonSave.Name = "toolStripMainButtonSave";
            this.toolStripMainButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonSave.ToolTipText = "Save";
            this.toolStripMainButtonSave.Click += new System.EventHandler(this.toolStripMainButtonSave_Click);
            // toolStripMainButtonSaveAs
            this.toolStripMainButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonSaveAs.Image = Resources.imgFileSaveAs;
            this.toolStripMainButtonSaveAs.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonSaveAs.Name = "toolStripMainButtonSaveAs";
            this.toolStripMainButtonSaveAs.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonSaveAs.ToolTipText = "Save As";
            this.toolStripMainButtonSaveAs.Click += new System.EventHandler(this.toolStripMainButtonSaveAs_Click);
            // toolStripMainSeparator1
            this.toolStripMainSeparator1.Name = "toolStripMainSeparator1";
            this.toolStripMainSeparator1.Size = new System.Drawing.Size(6, 25);
            // toolStripMainButtonZoom
            this.toolStripMainButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonZoom.Image = Resources.imgViewZoom;
            this.toolStripMainButtonZoom.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonZoom.Name = "toolStripMainButtonZoom";
            this.toolStripMainButtonZoom.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonZoom.ToolTipText = "Zoom";
            this.toolStripMainButtonZoom.Click += new System.EventHandler(this.toolStripMainButtonZoom_Click);
            // toolStripMainSeparator2
            this.toolStripMainSeparator2.Name = "toolStripMainSeparator2";
            this.toolStripMainSeparator2.Size = new System.Drawing.Size(6, 25);
            // toolStripMainButtonFlipHorz
            this.toolStripMainButtonFlipHorz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonFlipHorz.Image = Resources.imgAdjustFlipHorz;
            this.toolStripMainButtonFlipHorz.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonFlipHorz.Name = "toolStripMainButtonFlipHorz";
            this.toolStripMainButtonFlipHorz.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonFlipHorz.ToolTipText = "Flip Horizontal";
            this.toolStripMainButtonFlipHorz.Click += new System.EventHandler(this.toolStripMainButtonFlipHorz_Click);
            // toolStripMainButtonFlipVert
            this.toolStripMainButtonFlipVert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonFlipVert.Image = Resources.imgAdjustFlipVert;
            this.toolStripMainButtonFlipVert.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonFlipVert.Name = "toolStripMainButtonFlipVert";
            this.toolStripMainButtonFlipVert.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonFlipVert.ToolTipText = "Flip Vertical";
            this.toolStripMainButtonFlipVert.Click += new System.EventHandler(this.toolStripMainButtonFlipVert_Click);
            // toolStripMainButtonRotateCCw
            this.toolStripMainButtonRotateCCw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonRotateCCw.Image = Resources.imgAdjustRotateCcw;
            this.toolStripMainButtonRotateCCw.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonRotateCCw.Name = "toolStripMainButtonRotateCCw";
            this.toolStripMainButtonRotateCCw.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonRotateCCw.ToolTipText = "Rotate 90° Counter-clockwise";
            this.toolStripMainButtonRotateCCw.Click += new System.EventHandler(this.toolStripMainButtonRotateCCw_Click);
            // toolStripMainButtonRotateCw
            this.toolStripMainButtonRotateCw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonRotateCw.Image = Resources.imgAdjustRotateCw;
            this.toolStripMainButtonRotateCw.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonRotateCw.Name = "toolStripMainButtonRotateCw";
            this.toolStripMainButtonRotateCw.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonRotateCw.ToolTipText = "Rotate 90° Clockwise";
            this.toolStripMainButtonRotateCw.Click += new System.EventHandler(this.toolStripMainButtonRotateCw_Click);
            // toolStripMainButtonAltitude
            this.toolStripMainButtonAltitude.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonAltitude.Image = Resources.imgAdjustAltitude;
            this.toolStripMainButtonAltitude.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonAltitude.Name = "toolStripMainButtonAltitude";
            this.toolStripMainButtonAltitude.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonAltitude.ToolTipText = "Altitude";
            this.toolStripMainButtonAltitude.Click += new System.EventHandler(this.toolStripMainButtonAltitude_Click);
            // toolStripMainButtonResample
            this.toolStripMainButtonResample.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMainButtonResample.Image = Resources.imgAdjustResample;
            this.toolStripMainButtonResample.ImageTransparentColor = Color.Magenta;
            this.toolStripMainButtonResample.Name = "toolStripMainButtonResample";
            this.toolStripMainButtonResample.Size = new System.Drawing.Size(23, 22);
            this.toolStripMainButtonResample.ToolTipText = "Resample";
            this.toolStripMainButtonResample.Click += new System.EventHandler(this.toolStripMainButtonResample_Click);
            // statusStripMain
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStripMainLabelInfo,
            this.statusStripMainLabelFileSize,
            this.statusStripMainLabelResolution,
            this.statusStripMainLabelAltitude,
            this.statusStripMainLabelMode});
            this.statusStripMain.Location = new System.Drawing.Point(0, 592);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStripMain.ShowItemToolTips = true;
            this.statusStripMain.Size = new System.Drawing.Size(811, 22);
            this.statusStripMain.SizingGrip = false;
            this.statusStripMain.TabIndex = 2;
            // statusStripMainLabelInfo
            this.statusStripMainLabelInfo.Name = "statusStripMainLabelInfo";
            this.statusStripMainLabelInfo.Size = new System.Drawing.Size(470, 17);
            this.statusStripMainLabelInfo.Spring = true;
            this.statusStripMainLabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusStripMainLabelInfo.ToolTipText = "Information";
            // statusStripMainLabelFileSize
            this.statusStripMainLabelFileSize.AutoSize = false;
            this.statusStripMainLabelFileSize.Name = "statusStripMainLabelFileSize";
            this.statusStripMainLabelFileSize.Size = new System.Drawing.Size(69, 17);
            this.statusStripMainLabelFileSize.ToolTipText = "File Size";
            // statusStripMainLabelResolution
            this.statusStripMainLabelResolution.AutoSize = false;
            this.statusStripMainLabelResolution.Name = "statusStripMainLabelResolution";
            this.statusStripMainLabelResolution.Size = new System.Drawing.Size(69, 17);
            this.statusStripMainLabelResolution.ToolTipText = "Resolution";
            // statusStripMainLabelAltitude
            this.statusStripMainLabelAltitude.AutoSize = false;
            this.statusStripMainLabelAltitude.Name = "statusStripMainLabelAltitude";
            this.statusStripMainLabelAltitude.Size = new System.Drawing.Size(149, 17);
            this.statusStripMainLabelAltitude.ToolTipText = "Altitude";
            // statusStripMainLabelMode
            this.statusStripMainLabelMode.AutoSize = false;
            this.statusStripMainLabelMode.Name = "statusStripMainLabelMode";
            this.statusStripMainLabelMode.Size = new System.Drawing.Size(39, 17);
            this.statusStripMainLabelMode.Text = "x32";
            this.statusStripMainLabelMode.ToolTipText = "Mode";
            // panelViewportPerspective
            this.panelViewportPerspective.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelViewportPerspective.Colorset = HMCS.PanelViewport.Colorsets.Grayscale;
            this.panelViewportPerspective.Location = new System.Drawing.Point(540, 333);
            this.panelViewportPerspective.Margin = new System.Windows.Forms.Padding(6, 3, 6, 15);
            this.panelViewportPerspective.Name = "panelViewportPerspective";
            this.panelViewportPerspective.Size = new System.Drawing.Size(256, 244);
            this.panelViewportPerspective.TabIndex = 5;
            this.panelViewportPerspective.ViewMode = HMCS.PanelViewport.ViewModes.Perspective;
            this.panelViewportPerspective.Zoom = false;
            // panelViewportFront
            this.panelViewportFront.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelViewportFront.Colorset = HMCS.PanelViewport.Colorsets.Grayscale;
            this.panelViewportFront.Location = new System.Drawing.Point(540, 64);
            this.panelViewportFront.Margin = new System.Windows.Forms.Padding(6, 15, 6, 3);
            this.panelViewportFront.Name = "panelViewportFront";
            this.panelViewportFront.Size = new System.Drawing.Size(256, 256);
            this.panelViewportFront.TabIndex = 4;
            this.panelViewportFront.ViewMode = HMCS.PanelViewport.ViewModes.Front;
            this.panelViewportFront.Zoom = false;
            // panelViewportMain
            this.panelViewportMain.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelViewportMain.Colorset = HMCS.PanelViewport.Colorsets.Grayscale;
            this.panelViewportMain.Location = new System.Drawing.Point(15, 64);
            this.panelViewportMain.Margin = new System.Windows.Forms.Padding(6, 15, 6, 15);
            this.panelViewportMain.Name = "panelViewportMain";
            this.panelViewportMain.Size = new System.Drawing.Size(513, 513);
            this.panelViewportMain.TabIndex = 3;
            this.panelViewportMain.ViewMode = HMCS.PanelViewport.ViewModes.Top;
            this.panelViewportMain.Zoom = false;
            // formMain
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 614);
            this.Controls.Add(this.panelViewportPerspective);
            this.Controls.Add(this.panelViewportFront);
            this.Controls.Add(this.panelViewportMain);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripMain;
            this.MaximizeBox = false;
            this.Name = "formMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HMCS";
            this.Load += new System.EventHandler(this.formMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.formMain_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private HMCS.Heightmap m_hmHeightmap = new HMCS.Heightmap();
        private MenuStrip menuStripMain;
        private ToolStrip toolStripMain;
        private StatusStrip statusStripMain;
        private ToolStripMenuItem menuStripMainItemFile;
        private ToolStripMenuItem menuStripMainItemFileOpen;
        private ToolStripMenuItem menuStripMainItemFileClose;
        private ToolStripMenuItem menuStripMainItemFileSave;
        private ToolStripMenuItem menuStripMainItemFileSaveAs;
        private ToolStripSeparator menuStripMainItemFileSep1;
        private ToolStripMenuItem menuStripMainItemFileExit;
        private ToolStripMenuItem menuStripMainItemAdjust;
        private ToolStripMenuItem menuStripMainItemAdjustFlipHorz;
        private ToolStripMenuItem menuStripMainItemAdjustFlipVert;
        private ToolStripMenuItem menuStripMainItemAdjustRotateCw;
        private ToolStripMenuItem menuStripMainItemHelp;
        private ToolStripMenuItem menuStripMainItemHelpLicense;
        private ToolStripSeparator menuStripMainItemHelpSep1;
        private ToolStripMenuItem menuStripMainItemHelpAbout;
        private ToolStripMenuItem menuStripMainItemAdjustRotateCcw;
        private ToolStripStatusLabel statusStripMainLabelInfo;
        private ToolStripStatusLabel statusStripMainLabelFileSize;
        private ToolStripStatusLabel statusStripMainLabelResolution;
        private ToolStripStatusLabel statusStripMainLabelAltitude;
        private ToolStripStatusLabel statusStripMainLabelMode;
        private ToolStripButton toolStripMainButtonOpen;
        private ToolStripButton toolStripMainButtonClose;
        private ToolStripButton toolStripMainButtonSave;
        private ToolStripButton toolStripMainButtonSaveAs;
        private ToolStripSeparator toolStripMainSeparator1;
        private ToolStripButton toolStripMainButtonFlipHorz;
        private ToolStripButton toolStripMainButtonFlipVert;
        private ToolStripButton toolStripMainButtonRotateCCw;
        private ToolStripButton toolStripMainButtonRotateCw;
        private PanelViewport panelViewportMain;
        private ToolStripMenuItem menuStripMainItemView;
        private ToolStripMenuItem menuStripMainItemViewZoom;
        private ToolStripSeparator toolStripMainSeparator2;
        private ToolStripButton toolStripMainButtonZoom;
        private PanelViewport panelViewportFront;
        private PanelViewport panelViewportPerspective;
        private ToolStripButton toolStripMainButtonAltitude;
        private ToolStripButton toolStripMainButtonResample;
        private ToolStripMenuItem menuStripMainItemAdjustAltitude;
        private ToolStripMenuItem menuStripMainItemAdjustResample;
    }
}
