/*
 * Test helpers that drive formMain through reflection and answer the modal windows its steps open.
 * Ui reads private fields and invokes private methods by name, and builds small heightmaps. It
 * also writes input files, including hand-built BMPs, into a fresh temporary folder for each call.
 * Modals polls Application.OpenForms with a 50 ms Windows Forms timer, which keeps ticking inside
 * a modal message loop, and hands each new modal window to its next queued handler. Only the
 * newest live Modals answers, through a shared static list, so test parallelization is turned off
 * for the whole assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HMCS.Tests
{
    /// <summary>
    /// Drives formMain as a user does: its menu items, its private steps behind the file dialogs,
    /// and the modal windows that they open.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Instance members of any visibility. Static members are not reached, and Type.GetField
        /// with NonPublic does not return private fields declared on base classes.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Starts a form with a handler-less guard. An unexpected window is cancelled while the
        /// guard is newest, and disposing the form then throws from the guard's Dispose.
        /// </summary>
        internal static formMain Start()
        {
            formMain form = new formMain();
            Modals guard = new Modals();
            form.Disposed += (s, e) => guard.Dispose();
            form.Show();
            // Lets the shown form process its pending messages before the test drives it.
            Application.DoEvents();
            return form;
        }

        internal static T Get<T>(object o, string zField)
        {
            // An unknown name makes GetField return null, so this line throws
            // NullReferenceException.
            return (T)o.GetType().GetField(zField, Any).GetValue(o);
        }

        internal static object Call(object o, string zMethod, params object[] args)
        {
            // Invoke wraps any exception the method throws in a TargetInvocationException.
            return o.GetType().GetMethod(zMethod, Any).Invoke(o, args);
        }

        internal static void Click(object o, string zItem)
        {
            object item = Get<object>(o, zItem);
            // Anything that is not a ToolStripItem is cast to Button, so other control types throw
            // InvalidCastException.
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick(); else ((Button)item).PerformClick();
        }

        internal static string Status(formMain form, string zLabel)
        {
            // The field name is the shared prefix plus the given suffix.
            return Get<ToolStripStatusLabel>(form, "statusStripMainLabel" + zLabel).Text;
        }

        internal static Heightmap Map(formMain form)
        {
            return Get<Heightmap>(form, "m_hmHeightmap");
        }

        internal static Heightmap Map(int iWidth, int iLength, params int[] values)
        {
            Heightmap map = new Heightmap();
            map.Allocate(iWidth, iLength);
            // Values fill Array in order, row-major. Passing more values than width × length cells
            // throws, and Ui.Map(4, 4) with no values only allocates.
            for (int i = 0; i < values.Length; i++) map.Array[i] = (ushort)values[i];
            // Brings the map's computed properties in line with the values just written.
            map.CalculateProperties();
            return map;
        }

        /// <summary>True when the viewport's back buffer holds a pixel other than its back colour.</summary>
        internal static bool Drawn(formMain form, string zPanel)
        {
            PanelViewport panel = Get<PanelViewport>(form, zPanel);
            uint[] pixels = Get<uint[]>(panel, "m_uiBackBufferArray");
            // A buffer that was never created counts as not drawn. Pixels are compared with the
            // back colour's ARGB as uint.
            return pixels != null && pixels.Any(p => p != (uint)panel.BackColor.ToArgb());
        }

        internal static string Temp(string zName)
        {
            // A new folder per call keeps fixed names such as "map.bmp" from clashing, and
            // sidecars made with Path.ChangeExtension land beside their data file.
            string zFolder = Path.Combine(Path.GetTempPath(), "hmcs-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(zFolder);
            return Path.Combine(zFolder, zName);
        }

        internal static string Data(string zName)
        {
            // Resolves the data folder next to the test assembly, taken from its CodeBase.
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Ui).Assembly.CodeBase).LocalPath), "data", zName);
        }

        /// <summary>
        /// Writes an uncompressed bottom-up BMP: 8-bit with a gray palette, 16-bit (G16) or 24-bit
        /// gray, from samples given top row first.
        /// </summary>
        internal static string Bmp(string zName, int iWidth, int iHeight, int iBits, params int[] values)
        {
            // Bytes per row, for example 2 pixels at 24 bits give 6. Rows are padded to 4 bytes (6
            // + 2) except at 16 bits, where no padding is written.
            int iRow = iWidth * iBits / 8;
            int iPad = iBits == 16 ? 0 : (4 - iRow % 4) % 4;
            // For 8-bit files, 256 palette entries of 4 bytes each.
            int iPalette = iBits == 8 ? 1024 : 0;
            int iSize = (iRow + iPad) * iHeight;
            string zPath = Temp(zName);
            using (BinaryWriter bw = new BinaryWriter(File.Create(zPath)))
            {
                // File header: the 'BM' signature as a little-endian short, the total size, a
                // reserved 0, and the pixel offset past the 54 header bytes and the palette.
                bw.Write((short)0x4D42); bw.Write(54 + iPalette + iSize); bw.Write(0); bw.Write(54 + iPalette);
                // The 40-byte info header has a positive height, which marks rows as bottom-up.
                bw.Write(40); bw.Write(iWidth); bw.Write(iHeight); bw.Write((short)1); bw.Write((short)iBits);
                // Compression 0, image size, zero resolutions, palette entry count, and 0
                // important colours.
                bw.Write(0); bw.Write(iSize); bw.Write(0); bw.Write(0); bw.Write(iPalette / 4); bw.Write(0);
                // Gray entries with equal blue, green and red, and a zero reserved byte.
                for (int i = 0; i < iPalette / 4; i++) bw.Write(new byte[] { (byte)i, (byte)i, (byte)i, 0 });
                // Rows go out last row first, because positive height stores the bottom row first.
                for (int y = iHeight - 1; y >= 0; y--)
                {
                    for (int x = 0; x < iWidth; x++)
                    {
                        // 16-bit writes the sample as one little-endian word. Otherwise its low
                        // byte is repeated into each byte of the pixel: one palette index at 8
                        // bits, three channels at 24.
                        if (iBits == 16) bw.Write((ushort)values[y * iWidth + x]);
                        else for (int c = 0; c < iBits / 8; c++) bw.Write((byte)values[y * iWidth + x]);
                    }
                    bw.Write(new byte[iPad]);
                }
            }
            return zPath;
        }
    }

    /// <summary>
    /// Answers, in order, the modal windows that open while it is the newest one alive; message
    /// boxes' texts and other windows' titles are kept in Seen. A window beyond the handlers
    /// given, or a failing handler, is cancelled so that nothing waits for a click, and Dispose
    /// reports it. Ui.Start keeps one with no handlers for each form.
    /// </summary>
    internal sealed class Modals : IDisposable
    {
        /// <summary>
        /// Live instances in creation order. Only the last one answers windows, and older ones wait
        /// until newer ones are disposed.
        /// </summary>
        static readonly List<Modals> s_active = new List<Modals>();
        readonly Queue<Action<Form>> m_handlers;
        /// <summary>
        /// A window still open at the next tick is not recorded or answered twice.
        /// </summary>
        readonly HashSet<Form> m_done = new HashSet<Form>();
        readonly Timer m_timer = new Timer { Interval = 50 };
        /// <summary>
        /// Only the first failure is kept, and Dispose rethrows it.
        /// </summary>
        Exception m_error;
        internal readonly List<string> Seen = new List<string>();

        internal Modals(params Action<Form>[] handlers)
        {
            m_handlers = new Queue<Action<Form>>(handlers);
            m_timer.Tick += Tick;
            m_timer.Start();
            // Becomes the newest instance, so it takes over answering from any older one.
            s_active.Add(this);
        }

        internal static Action<Form> Reply(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it and returns that result to its
            // caller.
            return f => f.DialogResult = result;
        }

        internal static Action<Form> Ok(Action<Form> check)
        {
            // The check runs before OK is clicked. If the check throws, Tick cancels the window
            // and Dispose reports the failure.
            return f => { check(f); Ui.Click(f, "buttonOK"); };
        }

        /// <summary>Answers a file dialog with a path and a filter (1-based, as FilterIndex).</summary>
        internal static Action<Form> Choose(string zPath, int iFilter)
        {
            return d =>
            {
                // Only boxes of exactly type ComboBox are kept. The filter list is taken as the
                // first with more than one item, and the path box as the first other one.
                ComboBox[] boxes = d.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                ComboBox types = boxes.First(c => c.Items.Count > 1);
                types.SelectedIndex = iFilter - 1;
                boxes.First(c => c != types).Text = zPath;
                d.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
        }

        void Tick(object sender, EventArgs e)
        {
            // Older instances stay idle while a newer one is alive.
            if (s_active.Last() != this) return;
            // Copied first, because answering a window closes it and changes OpenForms during the
            // loop.
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                // Skips non-modal forms, such as the main form, and hidden ones.
                if (!f.Modal || !f.Visible || m_done.Contains(f)) continue;
                m_done.Add(f);
                // When the window type has a private msgbox_text field, its value is recorded;
                // otherwise the window title is recorded.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                try
                {
                    // A window with no handler left is treated as a failure and caught below.
                    if (m_handlers.Count == 0) throw new InvalidOperationException("Unexpected window: " + Seen.Last());
                    m_handlers.Dequeue()(f);
                }
                catch (Exception ex)
                {
                    if (m_error == null) m_error = ex;
                    // Cancelling closes the window, so the modal loop returns and the test is not
                    // left waiting.
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        public void Dispose()
        {
            // The timer stops before removal, so no tick runs after this instance leaves the list.
            m_timer.Dispose();
            s_active.Remove(this);
            if (m_error != null) throw new Exception("A modal window failed", m_error);
            // Reached only when no handler failed. Every queued handler must have met a window.
            Assert.True(m_handlers.Count == 0, "Windows expected but never shown: " + m_handlers.Count);
        }
    }
}
