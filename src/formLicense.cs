/*
 * Modal dialog that shows the program's license as read-only, scrollable text taken from the
 * form's resources. The constructor builds every control through InitializeComponent, and the
 * single OK button closes the dialog.
 */
using System.Windows.Forms;

namespace HMCS
{
	/// <summary>
	/// Provides a simple "License" window with the license text
    /// of HMCS
    /// </summary>
    public class formLicense : System.Windows.Forms.Form
    {
        /// <summary>
        /// buttonOK is both AcceptButton and CancelButton, so Enter, Esc and the button each close
        /// the dialog with OK.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxLicense;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formLicense));
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(366, 237);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // textBoxLicense
            // 
            this.textBoxLicense.Location = new System.Drawing.Point(12, 12);
            this.textBoxLicense.Multiline = true;
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.ReadOnly = true;
            this.textBoxLicense.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLicense.Size = new System.Drawing.Size(428, 213);
            this.textBoxLicense.TabIndex = 1;
            this.textBoxLicense.Text = resources.GetString("textBoxLicense.Text");
            // 
            // formLicense
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(459, 278);
            this.Controls.Add(this.textBoxLicense);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formLicense";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public formLicense()
        {
            InitializeComponent();
        }
    }
}
