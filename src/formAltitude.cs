/*
 * Shows a heightmap's current high and low altitudes and lets the user edit them, keeping low no
 * greater than high. The caller must set altHeightmap before the form loads, since the Load
 * handler reads it, and can read the edited values back through altHigh and altLow after OK. A
 * shared flag makes the ValueChanged handlers ignore changes the code itself makes.
 */
using System;
using System.Windows.Forms;

namespace HMCS
{
    public partial class formAltitude : Form
    {
        private Heightmap   m_hmHeightmap;
        private Int32       m_iAltitudeHigh;
        private Int32       m_iAltitudeLow;
        private Boolean     m_fBlockEvents;

        public formAltitude()
        {
            InitializeComponent();
        }

        private void formAltitude_Load(object sender, EventArgs e)
        {
            // Holds off the ValueChanged handlers so that loading the spinners does not clamp
            // against altitudes that are not yet read.
            m_fBlockEvents = true;

            m_iAltitudeHigh = m_hmHeightmap.AltitudeHigh;
            m_iAltitudeLow = m_hmHeightmap.AltitudeLow;

            labelHighOriginal.Text = Convert.ToString(m_iAltitudeHigh);
            labelLowOriginal.Text = Convert.ToString(m_iAltitudeLow);

            numericUpDownHigh.Value = m_iAltitudeHigh;
            numericUpDownLow.Value = m_iAltitudeLow;

            m_fBlockEvents = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void numericUpDownHigh_ValueChanged(object sender, EventArgs e)
        {
            if(!m_fBlockEvents)
            {
                m_fBlockEvents = true;

                // Clamps high up to low, e.g. low 200 and an entry of 150 gives 200; the flag
                // makes the ValueChanged raised by this set do nothing.
                if((Int32)numericUpDownHigh.Value < m_iAltitudeLow)
                    numericUpDownHigh.Value = m_iAltitudeLow;

                m_iAltitudeHigh = (Int32)numericUpDownHigh.Value;

                m_fBlockEvents = false;
            }
        }

        private void numericUpDownLow_ValueChanged(object sender, EventArgs e)
        {
            if(!m_fBlockEvents)
            {
                m_fBlockEvents = true;

                // Mirrors the high handler: an entry above the current high is pulled down to it.
                if((Int32)numericUpDownLow.Value > m_iAltitudeHigh)
                    numericUpDownLow.Value = m_iAltitudeHigh;

                m_iAltitudeLow = (Int32)numericUpDownLow.Value;

                m_fBlockEvents = false;
            }
        }

        public Heightmap  altHeightmap
        {
            set { m_hmHeightmap = value; }
        }

        public Int32 altHigh
        {
            get { return m_iAltitudeHigh; }
            set { m_iAltitudeHigh = value; }
        }

        public Int32 altLow
        {
            get { return m_iAltitudeLow; }
            set { m_iAltitudeLow = value; }
        }
    }
}
