namespace HMCS
{
    partial class formAltitude
    {
        /// <summary>
        /// A list of components included on this Windows Form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">TRUE if managed resources should be disposed; otherwise, FALSE.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components of the Windows Form.  
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelHigh = new System.Windows.Forms.Label();
            this.numericUpDownHigh = new System.Windows.Forms.NumericUpDown();
            this.labelLow = new System.Windows.Forms.Label();
            this.numericUpDownLow = new System.Windows.Forms.NumericUpDown();
            this.labelHighOriginal = new System.Windows.Forms.Label();
            this.labelLowOriginal = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLow)).BeginInit();
            this.SuspendLayout();
            this.buttonOK.Location = new System.Drawing.Point(238, 18);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 9, 9, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(238, 47);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.labelHigh.Location = new System.Drawing.Point(18, 23);
            this.labelHigh.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelHigh.Name = "labelHigh";
            this.labelHigh.Size = new System.Drawing.Size(45, 13);
            this.labelHigh.TabIndex = 2;
            this.labelHigh.Text = "&High:";
            this.numericUpDownHigh.Location = new System.Drawing.Point(120, 21);
            this.numericUpDownHigh.Maximum = new decimal(new int[] {
                        65535,
                        0,
                        0,
                        0});
            this.numericUpDownHigh.Name = "numericUpDownHigh";
            this.numericUpDownHigh.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownHigh.TabIndex = 4;
            this.numericUpDownHigh.ValueChanged += new System.EventHandler(this.numericUpDownHigh_ValueChanged);
            this.labelLow.Location = new System.Drawing.Point(18, 52);
            this.labelLow.Name = "labelLow";
            this.labelLow.Size = new System.Drawing.Size(45, 13);
            this.labelLow.TabIndex = 5;
            this.labelLow.Text = "&Low:";
            this.numericUpDownLow.Location = new System.Drawing.Point(120, 50);
            this.numericUpDownLow.Maximum = new decimal(new int[] {
                        65535,
                        0,
                        0,
                        0});
            this.numericUpDownLow.Name = "numericUpDownLow";
            this.numericUpDownLow.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownLow.TabIndex = 7;
            this.numericUpDownLow.ValueChanged += new System.EventHandler(this.numericUpDownLow_ValueChanged);
            this.labelHighOriginal.Location = new System.Drawing.Point(69, 23);
            this.labelHighOriginal.Name = "labelHighOriginal";
            this.labelHighOriginal.Size = new System.Drawing.Size(45, 13);
            this.labelHighOriginal.TabIndex = 3;
            this.labelHighOriginal.Text = "-";
            this.labelLowOriginal.Location = new System.Drawing.Point(69, 52);
            this.labelLowOriginal.Name = "labelLowOriginal";
            this.labelLowOriginal.Size = new System.Drawing.Size(45, 13);
            this.labelLowOriginal.TabIndex = 6;
            this.labelLowOriginal.Text = "-";
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(331, 90);
            this.Controls.Add(this.labelLowOriginal);
            this.Controls.Add(this.labelHighOriginal);
            this.Controls.Add(this.numericUpDownLow);
            this.Controls.Add(this.labelLow);
            this.Controls.Add(this.numericUpDownHigh);
            this.Controls.Add(this.labelHigh);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formAltitude";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Altitude";
            this.Load += new System.EventHandler(this.formAltitude_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLow)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelHigh;
        private System.Windows.Forms.NumericUpDown numericUpDownHigh;
        private System.Windows.Forms.Label labelLow;
        private System.Windows.Forms.NumericUpDown numericUpDownLow;
        private System.Windows.Forms.Label labelHighOriginal;
        private System.Windows.Forms.Label labelLowOriginal;
    }
}
