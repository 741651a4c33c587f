/*
 * Exercises the limits and refusals of the heightmap code: size checks, RAW sidecar parsing,
 * altitude shifts, rotation, viewport painting, unit text, flipping and damaged-file readers.
 * Tests that expect message boxes wrap their calls in a Modals instance. Its handlers answer each
 * window in turn, and the test compares the window texts in its Seen list. Disposing it fails the
 * test if a window went unanswered or a handler was left unused. File inputs are written into
 * fresh temporary folders through the Ui helpers, and the RAW test drives the main form's open
 * step by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HMCS.Tests
{
    /// <summary>The rules and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Closes a window with OK. Tests pass one of these per expected warning, because Modals
        /// cancels and reports any window beyond its handlers.
        /// </summary>
        static readonly Action<Form> Dismiss = Modals.Reply(DialogResult.OK);

        [Fact]
        public void ValidateDimensionsAcceptsOneTo513AndWarnsOtherwise()
        {
            // Four handlers for the four rejected sizes below. The accepted calls must open no
            // window, or a fifth window would fail the Dispose.
            using (Modals modals = new Modals(Dismiss, Dismiss, Dismiss, Dismiss))
            {
                // Both edges, 1 and 513, pass in either position, while 0 and 514 fail on
                // whichever side they appear.
                Assert.True(Document.ValidateDimensions(1, 513));
                Assert.True(Document.ValidateDimensions(513, 1));
                Assert.False(Document.ValidateDimensions(0, 10));
                Assert.False(Document.ValidateDimensions(514, 10));
                Assert.False(Document.ValidateDimensions(10, 0));
                Assert.False(Document.ValidateDimensions(10, 514));
                Assert.All(modals.Seen, t => Assert.StartsWith("Unsupported image length", t));
            }
        }

        [Fact]
        public void RawSidecarByteOrderAndSignReachTheLoader()
        {
            string zPath = Ui.Temp("be.r16");
            // Four two-byte words. The final assertion expects them read as signed big-endian and
            // moved up by 32768 into the unsigned range, so the smallest becomes 0.
            File.WriteAllBytes(zPath, new byte[] { 0x80, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x7F, 0xFF });
            // The sidecar sits beside the data with the .rpl extension and holds tab-separated key
            // and value lines. The ';' line and the 'key value' line must not stop the load.
            File.WriteAllText(Path.ChangeExtension(zPath, "rpl"), ";comment\r\nkey\tvalue\r\nwidth\t2\r\nheight\t2\r\ndepth\t1\r\noffset\t0\r\n"
                + "data-length\t2\r\ndata-type\tsigned\r\nbyte-order\tbig-endian\r\nrecord-by\tdont-care\r\n");
            using (formMain form = Ui.Start())
            {
                // This instance is newer than the form's guard, so it answers the properties
                // dialog. It checks that the sidecar's byte order and sign appear as these
                // choices, then presses OK.
                using (new Modals(Modals.Ok(f =>
                {
                    Assert.Equal("Mac Format", Ui.Get<ComboBox>(f, "comboBoxByteOrder").Text);
                    Assert.Equal("Signed", Ui.Get<ComboBox>(f, "comboBoxIntegerSign").Text);
                })))
                {
                    Ui.Call(form, "FileOpenFile", 3, zPath);
                }
                Assert.Equal(new ushort[] { 0, 32767, 32768, 65535 }, Ui.Map(form).Array);
            }
        }

        [Fact]
        public void RawSidecarMissingOrIncompleteIsRefused()
        {
            string zPath = Ui.Temp("map.r16");
            string zSidecar = Path.ChangeExtension(zPath, "rpl");
            using (Modals modals = new Modals(Dismiss, Dismiss))
            {
                // With no .rpl present the call fails, and the expected Seen holds only two texts,
                // so this refusal opens no window.
                Assert.False(new FileRAW().GetProperties(zPath, 2));
                // These sidecars separate keys from values with spaces rather than tabs, and this
                // one has no byte-order key.
                File.WriteAllText(zSidecar, "width 4\nheight 4\ndata-type unsigned\ndata-length 2\n");
                Assert.False(new FileRAW().GetProperties(zPath, 2));
                // This file also lacks a byte order, yet the depth message is the one expected.
                File.WriteAllText(zSidecar, "width 4\ndepth 3\n");
                Assert.False(new FileRAW().GetProperties(zPath, 2));
                Assert.Equal(new[] { "No Byte-order property found in the .rpl file.",
                    "Invalid Depth value in .rpl file.\nOnly Depth of 1 is supported" }, modals.Seen);
            }
        }

        [Fact]
        public void AltitudeWithSameSpanShiftsUpOrDown()
        {
            Heightmap map = Ui.Map(3, 1, 100, 200, 300);
            // The old span of 100 to 300 equals the new range of 50 to 250, so each cell drops by
            // 50.
            new HeightmapAltitude().Altitude(map, 250, 50);
            Assert.Equal(new ushort[] { 50, 150, 250 }, map.Array);
            // Refreshes the map's computed properties from the shifted cells, because Ui.Map
            // computed them for the original values.
            map.CalculateProperties();
            // The range 1000 to 1200 keeps the span of 200, so each cell rises by 950, from 50 to
            // 1000.
            new HeightmapAltitude().Altitude(map, 1200, 1000);
            Assert.Equal(new ushort[] { 1000, 1100, 1200 }, map.Array);
        }

        [Fact]
        public void RotateByAngleKeepsEveryCell()
        {
            Heightmap map = Ui.Map(4, 2, 1, 2, 3, 4, 5, 6, 7, 8);
            // A half turn reverses the row-major order of the cells.
            Assert.True(new HeightmapRotate().Rotate(map, 180, false, 0));
            Assert.Equal(new ushort[] { 8, 7, 6, 5, 4, 3, 2, 1 }, map.Array);
            // Kept at 4 x 2, the window is wider than the 2 x 4 turn: the cells outside it are filled.
            map = Ui.Map(4, 2, 1, 2, 3, 4, 5, 6, 7, 8);
            Assert.True(new HeightmapRotate().Rotate(map, 90, true, 9));
            Assert.Equal(new ushort[] { 9, 6, 2, 9, 9, 7, 3, 9 }, map.Array);
            // At 170 degrees every moved corner lies left of the origin.
            map = Ui.Map(4, 4);
            // Size is not kept here. The turned 4 x 4 square spans about 4·|cos 170°| + 4·|sin
            // 170°| ≈ 4.63 cells across, and the expected width is 5.
            Assert.True(new HeightmapRotate().Rotate(map, 170, false, 0));
            Assert.Equal(5, map.Width);
        }

        [Fact]
        public void ViewportZoomKeepsAspectAndClearsWithoutBuffer()
        {
            using (PanelViewport panel = new PanelViewport { Size = new Size(300, 100), Zoom = true })
            using (Bitmap bitmap = new Bitmap(300, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // The back buffer matches the map's 40 x 20 cells before the map is rendered into
                // it.
                panel.BackBufferCreate(40, 20);
                panel.RenderHeightmap(Ui.Map(40, 20, Enumerable.Repeat(1, 800).ToArray()));
                // OnPaint is protected, so it is called through reflection with a Graphics over
                // the test bitmap.
                Ui.Call(panel, "OnPaint", new PaintEventArgs(g, panel.ClientRectangle));
                // 40 x 20 fits the height: 201 x 100, from x 49.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(150, 10).ToArgb());
                // x 20 lies left of the scaled image, so it keeps the panel's back colour.
                Assert.Equal(panel.BackColor.ToArgb(), bitmap.GetPixel(20, 50).ToArgb());
                panel.BackBufferDispose();
                // Clear runs after the buffer is gone and must not throw.
                panel.Clear();
            }
        }

        [Fact]
        public void MetresShowAsKilometres()
        {
            // 250 m shown in kilometres is 250 / 1000 = 0.25.
            Assert.Equal("0.25 km", Conversion.MeToStringMeKm(250));
        }

        [Fact]
        public void FlipRefusesMapThatIsNotAllocated()
        {
            // A Heightmap that was never given Allocate is refused in both directions.
            Assert.False(new HeightmapFlip().FlipHorz(new Heightmap()));
            Assert.False(new HeightmapFlip().FlipVert(new Heightmap()));
        }

        [Fact]
        public void ReadersRefuseDamagedFiles()
        {
            string zTer = Ui.Temp("map.ter");
            new FileTER().SaveHeightmap(zTer, Ui.Map(2, 2, 1, 2, 3, 4));
            byte[] ter = File.ReadAllBytes(zTer);
            // Dropping the last four bytes cuts the end of the saved Terragen file, which the
            // reader reports as a missing EOF chunk.
            File.WriteAllBytes(zTer, ter.Take(ter.Length - 4).ToArray());
            string zBmp = Ui.Bmp("map.bmp", 2, 2, 24, 1, 2, 3, 4);
            byte[] bmp = File.ReadAllBytes(zBmp);
            // Byte 30 of a BMP is the low byte of the header's compression field, which Ui.Bmp
            // writes as 0.
            bmp[30] = 1;
            File.WriteAllBytes(zBmp, bmp);
            string zTif = Ui.Temp("map.tif");
            // A bare TIFF header in big-endian ('MM') byte order, with nothing after it.
            File.WriteAllBytes(zTif, new byte[] { 0x4D, 0x4D, 0x00, 0x2A, 0, 0, 0, 8 });
            using (Modals modals = new Modals(Dismiss, Dismiss, Dismiss, Dismiss))
            {
                // A BMP read as Terragen fails on its header ID.
                Assert.False(new FileTER().GetProperties(zBmp, 513));
                Assert.False(new FileTER().GetProperties(zTer, 513));
                Assert.False(new FileBMP().GetProperties(zBmp));
                Assert.False(new FileTIF().GetProperties(zTif));
                Assert.Equal(new[] { "Invalid Terragen file or the file is corrupt.\nThe Header ID value is incorrect.",
                    "No EOF chunk in the file.\nThe file may be corrupt.", "Compressed BMPs are not supported.",
                    "Mac (Motorola big-endian) TIFF format is not currently supported." }, modals.Seen);
            }
        }
    }
}
