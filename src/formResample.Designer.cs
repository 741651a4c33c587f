namespace HMCS
{
    partial class formResample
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
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.labelHeight = new System.Windows.Forms.Label();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.labelWidthOriginal = new System.Windows.Forms.Label();
            this.labelHeightOriginal = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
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
            this.labelWidth.Location = new System.Drawing.Point(18, 23);
            this.labelWidth.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(45, 13);
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "&Width:";
            this.numericUpDownWidth.Location = new System.Drawing.Point(120, 21);
            this.numericUpDownWidth.Maximum = new decimal(new int[] {
                        513,
                        0,
                        0,
                        0});
            this.numericUpDownWidth.Minimum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownWidth.TabIndex = 4;
            this.numericUpDownWidth.Value = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.labelHeight.Location = new System.Drawing.Point(18, 52);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(45, 13);
            this.labelHeight.TabIndex = 5;
            this.labelHeight.Text = "&Length:";
            this.numericUpDownHeight.Location = new System.Drawing.Point(120, 50);
            this.numericUpDownHeight.Maximum = new decimal(new int[] {
                        513,
                        0,
                        0,
                        0});
            this.numericUpDownHeight.Minimum = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownHeight.TabIndex = 7;
            this.numericUpDownHeight.Value = new decimal(new int[] {
                        1,
                        0,
                        0,
                        0});
            this.labelWidthOriginal.Location = new System.Drawing.Point(69, 23);
            this.labelWidthOriginal.Name = "labelWidthOriginal";
            this.labelWidthOriginal.Size = new System.Drawing.Size(45, 13);
            this.labelWidthOriginal.TabIndex = 3;
            this.labelWidthOriginal.Text = "-";
            this.labelHeightOriginal.Location = new System.Drawing.Point(69, 52);
            this.labelHeightOriginal.Name = "labelHeightOriginal";
            this.labelHeightOriginal.Size = new System.Drawing.Size(45, 13);
            this.labelHeightOriginal.TabIndex = 6;
            this.labelHeightOriginal.Text = "-";
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(331, 90);
            this.Controls.Add(this.labelHeightOriginal);
            this.Controls.Add(this.labelWidthOriginal);
            this.Controls.Add(this.numericUpDownHeight);
            this.Controls.Add(this.labelHeight);
            this.Controls.Add(this.numericUpDownWidth);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formResample";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resample";
            this.Load += new System.EventHandler(this.formResample_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownWidth;
        private System.Windows.Forms.Label labelHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownHeight;
        private System.Windows.Forms.Label labelWidthOriginal;
        private System.Windows.Forms.Label labelHeightOriginal;
    }
}
