/*
 * Dialog that shows a heightmap's current width and length and collects a new pair. The caller
 * sets resHeightmap before showing it, and Load copies that size into the labels and spin boxes.
 * OK stores the spin box values, which the caller reads back through resWidth and resHeight.
 */
using System;
using System.Windows.Forms;

namespace HMCS
{
    public partial class formResample : Form
    {
        /// <summary>
        /// Must be set through resHeightmap before the form loads, since the Load handler reads its
        /// size.
        /// </summary>
        private Heightmap   m_hmHeightmap;
        private Int32       m_iWidth;
        private Int32       m_iHeight;

        public formResample()
        {
            InitializeComponent();
        }

        private void formResample_Load(object sender, EventArgs e)
        {
            // Load overwrites any size set earlier through resWidth or resHeight.
            m_iWidth = m_hmHeightmap.Width;
            m_iHeight = m_hmHeightmap.Length;

            labelWidthOriginal.Text = Convert.ToString(m_iWidth);
            labelHeightOriginal.Text = Convert.ToString(m_iHeight);

            // The spin boxes allow 1 to 513, the document's limits.
            numericUpDownWidth.Value = m_iWidth;
            numericUpDownHeight.Value = m_iHeight;
        }

        /// <summary>
        /// Cancel skips this handler, so resWidth and resHeight keep the sizes copied on Load;
        /// callers should check DialogResult before using them.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_iWidth = (Int32)numericUpDownWidth.Value;
            m_iHeight = (Int32)numericUpDownHeight.Value;

            DialogResult = DialogResult.OK;
            Close();
        }

        public Heightmap  resHeightmap
        {
            set { m_hmHeightmap = value; }
        }

        public Int32 resWidth
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }

        public Int32 resHeight
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }
    }
}
