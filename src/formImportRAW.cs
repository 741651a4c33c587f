/* Heightmap Compound Studio
 * formImportRAW.cs
 *
 * Prompts for information needed to import Raw image.
 */

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace HMCS
{
    public partial class formImportRAW : Form
    {
        private Int64 m_lFileSize;
        private Int32 m_iWidth;
        private Int32 m_iHeight;
        private Int32 m_iByteOrder;
        private Int32 m_iIntegerSign;

        private Boolean m_fBlockEvents;     // Blocks events so we might protect against endless event loops.
        
        //
        // PROPERTIES
        //

        public Int64 rawFileSize
        {
            // Set-only, and must be set before the form loads, because Load builds the size label
            // and the dimension guess from it.
            set { m_lFileSize = value; }
        }

        public Int32 rawWidth
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }

        public Int32 rawHeight
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }

        public Int32 rawByteOrder
        {
            get { return m_iByteOrder; }
            set { m_iByteOrder = value; }
        }

        public Int32 rawIntegerSign
        {
            get { return m_iIntegerSign; }
            set { m_iIntegerSign = value; }
        }

        public formImportRAW()
        {
            InitializeComponent();
        }

        private void
        formImportRAW_Load(object sender, EventArgs e)
        {
            // Blocks the handlers while the controls are filled in code. The combos show the
            // byte order and sign that the caller set.
            m_fBlockEvents = true;

            // Initialize our combo boxes from lists defined in Document.cs.

            comboBoxByteOrder.Items.AddRange(Document.ByteOrdersList);
            comboBoxByteOrder.SelectedIndex = m_iByteOrder;

            comboBoxIntegerSign.Items.AddRange(Document.IntegerSignsList);
            comboBoxIntegerSign.SelectedIndex = m_iIntegerSign;

            labelFileSizeValue.Text = String.Format("{0:N0}", m_lFileSize)
                + " bytes  (" + Conversion.LongToMemorySize(m_lFileSize, 2) + ")";

            // Try to guess on the width and height ...

            Double square = Math.Sqrt((Double)m_lFileSize / 2);     // Divide by two for 2 byte word.

            // Guesses a square. The file holds fileSize / 2 samples, the width is their truncated
            // square root and the height takes the rest. So 524,288 bytes give 262,144 samples and
            // 512 by 512, and 33,282 bytes give 129 by 129. Both are kept within the controls'
            // range.
            m_iWidth = (Int32)Math.Max(1, Math.Min(square, (Double)numericUpDownWidth.Maximum));
            m_iHeight = (Int32)Math.Max(1, Math.Min((Double)m_lFileSize / 2 / m_iWidth, (Double)numericUpDownHeight.Maximum));

            // The designer limits both controls to 1 through 513.
            numericUpDownWidth.Value = m_iWidth;
            numericUpDownHeight.Value = m_iHeight;

            CalcFileSize();

            m_fBlockEvents = false;
        }

        private void
        buttonOK_Click(object sender, EventArgs e)
        {
            // Quit if the file size to width/height mismatches.

            if (m_iWidth * m_iHeight * 2 != m_lFileSize) return;

            // Reached only when width times height times 2 equals the file size, as in 512 x 512 x
            // 2 = 524,288. Otherwise the dialog stays open.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void
        numericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            if (m_fBlockEvents) return;

            // Set while updating so that any handler raised by this work returns early at the
            // guard above.
            m_fBlockEvents = true;

            m_iWidth = (Int32)numericUpDownWidth.Value;
            CalcFileSize();

            m_fBlockEvents = false;
        }

        private void
        numericUpDownHeight_ValueChanged(object sender, EventArgs e)
        {
            if (m_fBlockEvents) return;

            m_fBlockEvents = true;

            m_iHeight = (Int32)numericUpDownHeight.Value;
            CalcFileSize();

            m_fBlockEvents = false;
        }

        private void
        comboBoxByteOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_fBlockEvents) return;

            m_fBlockEvents = true;

            m_iByteOrder = comboBoxByteOrder.SelectedIndex;

            m_fBlockEvents = false;
        }

        private void
        comboBoxIntegerSign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_fBlockEvents) return;

            m_fBlockEvents = true;

            m_iIntegerSign = comboBoxIntegerSign.SelectedIndex;

            m_fBlockEvents = false;
        }

        private void
        CalcFileSize()
        {
            Int32 guessFileSize = m_iWidth * m_iHeight * 2;

            // Red marks a width and height whose byte count differs from the file, which is the
            // same test that keeps OK from closing the dialog.
            if (guessFileSize == m_lFileSize) labelSizeCalc.ForeColor = SystemColors.ControlText;
            else labelSizeCalc.ForeColor = Color.Red;

           labelSizeCalc.Text = "= " + String.Format("{0:N0}", guessFileSize);
        }
    }
}
