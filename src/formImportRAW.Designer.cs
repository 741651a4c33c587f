namespace HMCS
{
    partial class formImportRAW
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
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.labelHeight = new System.Windows.Forms.Label();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.labelFileSize = new System.Windows.Forms.Label();
            this.labelFileSizeValue = new System.Windows.Forms.Label();
            this.labelByteOrder = new System.Windows.Forms.Label();
            this.comboBoxByteOrder = new System.Windows.Forms.ComboBox();
            this.labelIntegerSign = new System.Windows.Forms.Label();
            this.comboBoxIntegerSign = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelSizeCalc = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // labelWidth
            // 
            this.labelWidth.Location = new System.Drawing.Point(18, 23);
            this.labelWidth.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(65, 13);
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "&Width";
            // 
            // numericUpDownWidth
            // 
            this.numericUpDownWidth.Location = new System.Drawing.Point(89, 21);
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
            this.numericUpDownWidth.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownWidth.TabIndex = 3;
            this.numericUpDownWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownWidth.ValueChanged += new System.EventHandler(this.numericUpDownWidth_ValueChanged);
            // 
            // labelHeight
            // 
            this.labelHeight.Location = new System.Drawing.Point(18, 49);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(65, 13);
            this.labelHeight.TabIndex = 4;
            this.labelHeight.Text = "&Height";
            // 
            // numericUpDownHeight
            // 
            this.numericUpDownHeight.Location = new System.Drawing.Point(89, 47);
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
            this.numericUpDownHeight.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownHeight.TabIndex = 5;
            this.numericUpDownHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownHeight.ValueChanged += new System.EventHandler(this.numericUpDownHeight_ValueChanged);
            // 
            // labelFileSize
            // 
            this.labelFileSize.Location = new System.Drawing.Point(18, 80);
            this.labelFileSize.Name = "labelFileSize";
            this.labelFileSize.Size = new System.Drawing.Size(65, 13);
            this.labelFileSize.TabIndex = 7;
            this.labelFileSize.Text = "File size:";
            // 
            // labelFileSizeValue
            // 
            this.labelFileSizeValue.Location = new System.Drawing.Point(86, 80);
            this.labelFileSizeValue.Name = "labelFileSizeValue";
            this.labelFileSizeValue.Size = new System.Drawing.Size(154, 13);
            this.labelFileSizeValue.TabIndex = 8;
            this.labelFileSizeValue.Text = "-";
            // 
            // labelByteOrder
            // 
            this.labelByteOrder.Location = new System.Drawing.Point(18, 114);
            this.labelByteOrder.Name = "labelByteOrder";
            this.labelByteOrder.Size = new System.Drawing.Size(65, 13);
            this.labelByteOrder.TabIndex = 9;
            this.labelByteOrder.Text = "&Byte order:";
            // 
            // comboBoxByteOrder
            // 
            this.comboBoxByteOrder.FormattingEnabled = true;
            this.comboBoxByteOrder.Location = new System.Drawing.Point(89, 111);
            this.comboBoxByteOrder.Name = "comboBoxByteOrder";
            this.comboBoxByteOrder.Size = new System.Drawing.Size(121, 21);
            this.comboBoxByteOrder.TabIndex = 10;
            this.comboBoxByteOrder.SelectedIndexChanged += new System.EventHandler(this.comboBoxByteOrder_SelectedIndexChanged);
            // 
            // labelIntegerSign
            // 
            this.labelIntegerSign.Location = new System.Drawing.Point(18, 141);
            this.labelIntegerSign.Name = "labelIntegerSign";
            this.labelIntegerSign.Size = new System.Drawing.Size(65, 13);
            this.labelIntegerSign.TabIndex = 11;
            this.labelIntegerSign.Text = "&Data type:";
            // 
            // comboBoxIntegerSign
            // 
            this.comboBoxIntegerSign.FormattingEnabled = true;
            this.comboBoxIntegerSign.Location = new System.Drawing.Point(89, 138);
            this.comboBoxIntegerSign.Name = "comboBoxIntegerSign";
            this.comboBoxIntegerSign.Size = new System.Drawing.Size(121, 21);
            this.comboBoxIntegerSign.TabIndex = 12;
            this.comboBoxIntegerSign.SelectedIndexChanged += new System.EventHandler(this.comboBoxIntegerSign_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(268, 18);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 9, 9, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(268, 47);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelSizeCalc
            // 
            this.labelSizeCalc.Location = new System.Drawing.Point(155, 38);
            this.labelSizeCalc.Name = "labelSizeCalc";
            this.labelSizeCalc.Size = new System.Drawing.Size(85, 13);
            this.labelSizeCalc.TabIndex = 6;
            this.labelSizeCalc.Text = "-";
            // 
            // formImportRAW
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(361, 184);
            this.Controls.Add(this.labelSizeCalc);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxIntegerSign);
            this.Controls.Add(this.labelIntegerSign);
            this.Controls.Add(this.comboBoxByteOrder);
            this.Controls.Add(this.labelByteOrder);
            this.Controls.Add(this.labelFileSizeValue);
            this.Controls.Add(this.labelFileSize);
            this.Controls.Add(this.numericUpDownHeight);
            this.Controls.Add(this.labelHeight);
            this.Controls.Add(this.numericUpDownWidth);
            this.Controls.Add(this.labelWidth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formImportRAW";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import RAW";
            this.Load += new System.EventHandler(this.formImportRAW_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownWidth;
        private System.Windows.Forms.Label labelHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownHeight;
        private System.Windows.Forms.Label labelFileSize;
        private System.Windows.Forms.Label labelFileSizeValue;
        private System.Windows.Forms.Label labelByteOrder;
        private System.Windows.Forms.ComboBox comboBoxByteOrder;
        private System.Windows.Forms.Label labelIntegerSign;
        private System.Windows.Forms.ComboBox comboBoxIntegerSign;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelSizeCalc;
    }
}
