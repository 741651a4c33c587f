/*
 * Shows a fixed About dialog whose controls are built and laid out in InitializeComponent; the
 * constructor then fills the OS label from App.OSVersionString and the runtime's own OS version
 * string. The OK button is both accept and cancel button, so Enter or Escape closes the dialog
 * with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace HMCS
{
	/// <summary>
	/// Provides a simple "About" window with information
    /// about HMCS
    /// </summary>
    public class formAbout : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelDev;
        private System.Windows.Forms.Label labelDevName;
        private System.Windows.Forms.TextBox textBoxLicense;
        private System.Windows.Forms.Panel panelImage;
        private System.Windows.Forms.Label labelOS;
        private System.Windows.Forms.Label labelWeb;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so it stays null and this check keeps
            // Dispose from throwing.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formAbout));
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelDev = new System.Windows.Forms.Label();
            this.labelDevName = new System.Windows.Forms.Label();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.panelImage = new System.Windows.Forms.Panel();
            this.labelOS = new System.Windows.Forms.Label();
            this.labelWeb = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Location = new System.Drawing.Point(366, 237);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // labelProduct
            // 
            this.labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProduct.Location = new System.Drawing.Point(160, 21);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(280, 17);
            this.labelProduct.TabIndex = 2;
            this.labelProduct.Text = "HMCS : Heightmap Conversion Software";
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(160, 38);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(280, 17);
            this.labelVersion.TabIndex = 3;
            this.labelVersion.Text = "Version 2.0.0 - Build 090620.01";
            // 
            // labelCopyright
            // 
            this.labelCopyright.Location = new System.Drawing.Point(160, 55);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(280, 17);
            this.labelCopyright.TabIndex = 4;
            this.labelCopyright.Text = "Copyright ©2009 Example Software Works, All Rights Reserved.";
            // 
            // labelDev
            // 
            this.labelDev.Location = new System.Drawing.Point(160, 106);
            this.labelDev.Name = "labelDev";
            this.labelDev.Size = new System.Drawing.Size(280, 17);
            this.labelDev.TabIndex = 6;
            this.labelDev.Text = "Development, Programming and Graphics:";
            // 
            // labelDevName
            // 
            this.labelDevName.Location = new System.Drawing.Point(160, 123);
            this.labelDevName.Name = "labelDevName";
            this.labelDevName.Size = new System.Drawing.Size(280, 17);
            this.labelDevName.TabIndex = 7;
            this.labelDevName.Text = "Alex Sample";
            // 
            // textBoxLicense
            // 
            this.textBoxLicense.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxLicense.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxLicense.Location = new System.Drawing.Point(12, 165);
            this.textBoxLicense.Multiline = true;
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.ReadOnly = true;
            this.textBoxLicense.Size = new System.Drawing.Size(428, 60);
            this.textBoxLicense.TabIndex = 8;
            this.textBoxLicense.Text = resources.GetString("textBoxLicense.Text");
            // 
            // panelImage
            // 
            this.panelImage.BackgroundImage = global::HMCS.Properties.Resources.imgHMCS;
            this.panelImage.Location = new System.Drawing.Point(12, 12);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(128, 128);
            this.panelImage.TabIndex = 1;
            // 
            // labelOS
            // 
            this.labelOS.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelOS.Location = new System.Drawing.Point(12, 242);
            this.labelOS.Name = "labelOS";
            this.labelOS.Size = new System.Drawing.Size(335, 17);
            this.labelOS.TabIndex = 9;
            this.labelOS.Text = "-";
            // 
            // labelWeb
            // 
            this.labelWeb.Location = new System.Drawing.Point(160, 72);
            this.labelWeb.Name = "labelWeb";
            this.labelWeb.Size = new System.Drawing.Size(280, 17);
            this.labelWeb.TabIndex = 5;
            this.labelWeb.Text = "www.softworks.example";
            // 
            // formAbout
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(459, 278);
            this.Controls.Add(this.labelWeb);
            this.Controls.Add(this.labelOS);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.textBoxLicense);
            this.Controls.Add(this.labelDevName);
            this.Controls.Add(this.labelDev);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About HMCS";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public formAbout()
        {
            // This must run first so labelOS exists before its "-" placeholder text is replaced
            // below.
            InitializeComponent();

            // Add the OS version detected
            labelOS.Text = App.OSVersionString + " (" +
                           System.Environment.OSVersion.VersionString + ")";
        }
    }
}
