/*
 * xUnit tests that drive formMain through its menus, toolbar and private methods by way of the Ui
 * helpers, one job per test. They check the window title, the status bar texts, viewport drawing
 * and the loaded map's samples. Modals answers each dialog a job opens, in the order given, and
 * records in Seen the caption or message text it saw, so each reply list must follow the exact
 * order in which the form shows its dialogs. File tests first write their input into temporary
 * files with Ui.Bmp or Ui.Temp, and most other tests begin from a small 3 × 2 map.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HMCS.Tests
{
    /// <summary>One test for each job of the program, started from formMain as a user starts it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Copies the loaded map's 16-bit samples into ints in row order, so Assert.Equal can
        /// compare them with plain int literals.
        /// </summary>
        static int[] Samples(formMain form)
        {
            return Ui.Map(form).Array.Select(v => (int)v).ToArray();
        }

        /// <summary>Opens a 3 x 2 G16 map through formMain, as File > Open with filter 2 does.</summary>
        static formMain StartWith(params int[] values)
        {
            // Filter 2 reads the bitmap as G16, so each value stays a full 16-bit sample instead
            // of being scaled by 256.
            formMain form = Ui.Start();
            Ui.Call(form, "FileOpenFile", 2, Ui.Bmp("map.bmp", 3, 2, 16, values));
            return form;
        }

        [Fact]
        public void StartShowsEmptyMainWindow()
        {
            using (formMain form = Ui.Start())
            {
                Assert.Equal("HMCS", form.Text);
                Assert.Equal(new[] { "&File", "&View", "&Adjust", "&Help" },
                    Ui.Get<MenuStrip>(form, "menuStripMain").Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal(13, Ui.Get<ToolStrip>(form, "toolStripMain").Items.Count);
                Assert.Equal("HMCS Version 2.0", Ui.Status(form, "Info"));
                // With no map loaded, every status field reads zero.
                Assert.Equal("0MB", Ui.Status(form, "FileSize"));
                Assert.Equal("0 x 0", Ui.Status(form, "Resolution"));
                Assert.Equal("Low: 0  High: 0", Ui.Status(form, "Altitude"));
                Assert.False(Ui.Drawn(form, "panelViewportFront"));
            }
        }

        [Fact]
        public void OpenBmp8And24Bit()
        {
            int[] gray = { 0, 5, 16, 128, 200, 255 };
            foreach (int iBits in new[] { 8, 24 })
            {
                using (formMain form = Ui.Start())
                {
                    Ui.Call(form, "FileOpenFile", 1, Ui.Bmp("gray" + iBits + ".bmp", 3, 2, iBits, gray));
                    Assert.Equal("Windows Bitmap", Ui.Status(form, "Info"));
                    Assert.Equal("HMCS - gray" + iBits, form.Text);
                    Assert.Equal("3 x 2", Ui.Status(form, "Resolution"));
                    // Both depths report 12 bytes, which is the 3 × 2 samples at 2 bytes each,
                    // while the two files on disk differ in size.
                    Assert.Equal("12 bytes", Ui.Status(form, "FileSize"));
                    Assert.Equal("Low: 0  High: 65280", Ui.Status(form, "Altitude"));
                    // Each gray value v comes back as v × 256, for example 128 as 32768, which is
                    // why the high altitude is 255 × 256 = 65280.
                    Assert.Equal(gray.Select(v => v * 256), Samples(form));
                    Assert.True(Ui.Drawn(form, "panelViewportMain") && Ui.Drawn(form, "panelViewportFront") && Ui.Drawn(form, "panelViewportPerspective"));
                }
            }

            // A colour palette (B = i, G = 2i, R = 255 - i) whose header gives 0 colours used, that is all 256.
            string zPath = Ui.Bmp("colour8.bmp", 4, 2, 8, 0, 1, 2, 3, 100, 150, 200, 255);
            byte[] bmp = File.ReadAllBytes(zPath);
            // Offset 46 is the colours-used field of the 40-byte info header.
            Array.Clear(bmp, 46, 4);
            // The palette starts at byte 54 with 4 bytes per entry in B, G, R, reserved order;
            // this sets G and R and leaves B as Ui.Bmp wrote it.
            for (int i = 0; i < 256; i++) { bmp[55 + i * 4] = (byte)(2 * i); bmp[56 + i * 4] = (byte)(255 - i); }
            File.WriteAllBytes(zPath, bmp);
            // The same palette and pixels under an OS/2 core header, which has no colour count.
            string zCore = Ui.Temp("core8.bmp");
            using (BinaryWriter bw = new BinaryWriter(File.Create(zCore)))
            {
                // 802 = 14 file header bytes + 12 core header bytes + 256 × 3 palette bytes + 8
                // pixel bytes, and the pixels begin at 794.
                bw.Write((short)0x4D42); bw.Write(802); bw.Write(0); bw.Write(794);
                // The core header stores width, height, planes and bit count as 16-bit values.
                bw.Write(12); bw.Write((short)4); bw.Write((short)2); bw.Write((short)1); bw.Write((short)8);
                // Core palette entries have no reserved byte, so each 4-byte entry of the colour
                // file is cut to its first 3.
                for (int i = 0; i < 256; i++) bw.Write(bmp, 54 + i * 4, 3);
                // The 8 pixel bytes, two rows of 4 with no padding, start at 1078 = 54 + 1024 in
                // the colour file.
                bw.Write(bmp, 1078, 8);
            }
            // Stored top-down (negative height), rows 5 bytes plus 3 of padding.
            int[] rows = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 250 };
            // Rows are passed in reverse, so i = 0 takes rows[10]; once the height is negated, the
            // first stored row is read as the top and the map comes out in the listed order.
            string zTop = Ui.Bmp("topdown.bmp", 5, 3, 8, rows.Select((v, i) => rows[(2 - i / 5) * 5 + i % 5]).ToArray());
            bmp = File.ReadAllBytes(zTop);
            // Offset 22 holds the height, and a negative value marks the rows as stored top-down.
            Array.Copy(BitConverter.GetBytes(-3), 0, bmp, 22, 4);
            File.WriteAllBytes(zTop, bmp);
            // Bottom-up with an image size of 0, which leaves the row length to the file size.
            string zNoSize = Ui.Bmp("nosize.bmp", 5, 3, 8, rows);
            bmp = File.ReadAllBytes(zNoSize);
            // Offset 34 is the image size field.
            Array.Clear(bmp, 34, 4);
            File.WriteAllBytes(zNoSize, bmp);
            // A black and white palette of 2 colours, so the file ends before 256 palette entries.
            string zShort = Ui.Temp("short8.bmp");
            using (BinaryWriter bw = new BinaryWriter(File.Create(zShort)))
            {
                // 66 = 14 + 40 header bytes + 2 palette entries × 4 + 4 pixel bytes, and the
                // pixels start at 62.
                bw.Write((short)0x4D42); bw.Write(66); bw.Write(0); bw.Write(62);
                bw.Write(40); bw.Write(4); bw.Write(1); bw.Write((short)1); bw.Write((short)8);
                // Compression 0, image size 4, both resolutions 0, 2 colours used, 0 important.
                bw.Write(0); bw.Write(4); bw.Write(0); bw.Write(0); bw.Write(2); bw.Write(0);
                // Pixels 1, 1, 1, 0 pick white three times and then black, giving 255 × 256 =
                // 65280 three times and then 0.
                bw.Write(new byte[] { 0, 0, 0, 0, 255, 255, 255, 0, 1, 1, 1, 0 });
            }
            // Pixel value 0 maps to B 0, G 0, R 255, weighted 0.30 × 255 = 76.5 and kept as 76,
            // then × 256 = 19456; value 1 maps to R 254, G 2, B 1, which gives 77 × 256 = 19712.
            int[] colour = { 19456, 19712, 19968, 20224, 44800, 18688, 31488, 45312 };
            foreach (var file in new[] { (zPath, colour), (zCore, colour), (zTop, rows.Select(v => v * 256).ToArray()),
                (zNoSize, rows.Select(v => v * 256).ToArray()), (zShort, new[] { 65280, 65280, 65280, 0 }) })
            {
                using (formMain form = Ui.Start())
                {
                    Ui.Call(form, "FileOpenFile", 1, file.Item1);
                    Assert.Equal("Windows Bitmap", Ui.Status(form, "Info"));
                    Assert.Equal("HMCS - " + Path.GetFileNameWithoutExtension(file.Item1), form.Text);
                    Assert.Equal(file.Item2, Samples(form));
                }
            }
        }

        [Fact]
        public void OpenG16BmpKeeps16BitSamples()
        {
            // Values above 255, such as 40000 and 65535, come back unchanged, which an 8-bit read
            // could not give.
            using (formMain form = StartWith(0, 1, 0x1234, 40000, 65535, 7))
            {
                Assert.Equal("Windows Bitmap G16", Ui.Status(form, "Info"));
                Assert.Equal(new[] { 0, 1, 0x1234, 40000, 65535, 7 }, Samples(form));
            }
        }

        [Fact]
        public void OpenRawAsksSizeAndAcceptsOnlyMatchingOne()
        {
            string zPath = Ui.Temp("map.r16");
            // Twelve samples of i × 1000 become 24 little-endian bytes, and the .rpl file beside
            // them describes the layout.
            File.WriteAllBytes(zPath, Enumerable.Range(0, 12).SelectMany(i => BitConverter.GetBytes((ushort)(i * 1000))).ToArray());
            File.WriteAllText(Path.ChangeExtension(zPath, "rpl"), "width\t6\nheight\t2\ndata-type\tunsigned\ndata-length\t2\nbyte-order\tlittle-endian\n");
            using (formMain form = Ui.Start())
            {
                using (new Modals(f =>
                {
                    // The file holds 12 two-byte samples, which do not split into rows of 5, so OK
                    // is refused and the dialog stays open.
                    Ui.Get<NumericUpDown>(f, "numericUpDownWidth").Value = 5;
                    Ui.Click(f, "buttonOK");
                    Assert.True(f.Visible);
                    // 6 × 2 samples × 2 bytes = 24 bytes, which matches the file, so this OK
                    // closes the dialog.
                    Ui.Get<NumericUpDown>(f, "numericUpDownWidth").Value = 6;
                    Ui.Get<NumericUpDown>(f, "numericUpDownHeight").Value = 2;
                    Ui.Click(f, "buttonOK");
                }))
                {
                    Ui.Call(form, "FileOpenFile", 3, zPath);
                }
                Assert.Equal("Raw", Ui.Status(form, "Info"));
                Assert.Equal("6 x 2", Ui.Status(form, "Resolution"));
                Assert.Equal(Enumerable.Range(0, 12).Select(i => i * 1000), Samples(form));

                // A file of one byte, too small for one sample: the guess stays within 1 to 513.
                string zTiny = Ui.Temp("tiny.r16");
                File.WriteAllBytes(zTiny, new byte[1]);
                using (new Modals(f =>
                {
                    // One byte holds no whole 2-byte sample, yet the suggested width is still the
                    // minimum, 1.
                    Assert.Equal(1m, Ui.Get<NumericUpDown>(f, "numericUpDownWidth").Value);
                    f.DialogResult = DialogResult.Cancel;
                }))
                {
                    Ui.Call(form, "FileOpenFile", 3, zTiny);
                }
                // Cancel leaves the earlier 6 × 2 map loaded.
                Assert.Equal("6 x 2", Ui.Status(form, "Resolution"));
            }
        }

        [Fact]
        public void OpenTerragen()
        {
            using (formMain form = Ui.Start())
            {
                string zPath = Ui.Temp("map.ter");
                // FileTER writes the file itself, so this checks that its save and load agree.
                Assert.True(new FileTER().SaveHeightmap(zPath, Ui.Map(3, 3, 0, 1, 2, 3, 32768, 5, 6, 7, 65535)));
                Ui.Call(form, "FileOpenFile", 4, zPath);
                Assert.Equal("Terragen Heightmap", Ui.Status(form, "Info"));
                Assert.Equal(new[] { 0, 1, 2, 3, 32768, 5, 6, 7, 65535 }, Samples(form));
                // The largest map, whose size chunk holds 512.
                Assert.True(new FileTER().SaveHeightmap(zPath, Ui.Map(513, 513)));
                Ui.Call(form, "FileOpenFile", 4, zPath);
                Assert.Equal("513 x 513", Ui.Status(form, "Resolution"));
            }
        }

        [Fact]
        public void OpenTif8And16And24Bit()
        {
            using (formMain form = Ui.Start())
            {
                Ui.Call(form, "FileOpenFile", 5, Ui.Data("gray8.tif"));
                Assert.Equal("Tag Image File Format", Ui.Status(form, "Info"));
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 16, 32, 64, 128, 255, 5, 10, 20, 40, 80 }.Select(v => v * 256), Samples(form));
                // One row per strip.
                Ui.Call(form, "FileOpenFile", 5, Ui.Data("gray16.tif"));
                Assert.Equal(new[] { 0, 1, 4660, 65535, 256, 2, 3, 4, 5, 6, 100, 200, 300, 400, 500 }, Samples(form));
                // Gray 128, red, white, green, blue and gray 5 weighted 0.30R + 0.59G + 0.11B.
                Ui.Call(form, "FileOpenFile", 5, Ui.Data("rgb24.tif"));
                Assert.Equal("3 x 2", Ui.Status(form, "Resolution"));
                // Red alone gives 0.30 × 255 = 76.5, kept as 76; green gives 0.59 × 255 = 150.45,
                // kept as 150; blue gives 0.11 × 255 = 28.05, kept as 28.
                Assert.Equal(new[] { 128, 76, 255, 150, 28, 5 }.Select(v => v * 256), Samples(form));
            }
            // Into a map wider than the image, each row starts at the map's row.
            FileTIF tif = new FileTIF();
            // gray8.tif is 5 × 3, so in a 6-wide map its second image row lands at indices 6 to
            // 10, and index 11, outside the image, stays 0.
            Heightmap map = Ui.Map(6, 3);
            Assert.True(tif.GetProperties(Ui.Data("gray8.tif")) && tif.LoadHeightmap(Ui.Data("gray8.tif"), map));
            Assert.Equal(new[] { 16, 32, 64, 128, 255, 0 }.Select(v => v * 256), map.Array.Skip(6).Take(6).Select(v => (int)v));
        }

        [Fact]
        public void OpenAnyFileTakesFormatFromExtensionAndRefusesBadFiles()
        {
            string zUnknown = Ui.Temp("map.xyz");
            File.WriteAllText(zUnknown, "data");
            string zEmpty = Ui.Temp("empty.bmp");
            File.WriteAllBytes(zEmpty, new byte[0]);
            // The dialog starts in a folder that exists, whatever Mono last kept.
            Document.LastOpenFolder = Path.GetDirectoryName(zUnknown);
            using (formMain form = Ui.Start())
            {
                // Each Choose answers the open dialog with a file and filter 6, and each Reply OK
                // closes the error message that follows, so Seen alternates dialog and message,
                // with the messages at indices 1, 3 and 5; the 514-wide bitmap is one column past
                // the 513 limit.
                using (Modals modals = new Modals(Modals.Choose(zUnknown, 6), Modals.Reply(DialogResult.OK),
                    Modals.Choose(zEmpty, 6), Modals.Reply(DialogResult.OK),
                    Modals.Choose(Ui.Bmp("wide.bmp", 514, 1, 8, new int[514]), 6), Modals.Reply(DialogResult.OK)))
                {
                    for (int i = 0; i < 3; i++) Ui.Click(form, "menuStripMainItemFileOpen");
                    Assert.Equal("Unknown Heightmap Image Format", modals.Seen[1]);
                    Assert.Equal("File doesn't contain any data.", modals.Seen[3]);
                    Assert.StartsWith("Unsupported image length", modals.Seen[5]);
                }
                // None of the three failed opens changes the empty document.
                Assert.Equal("HMCS", form.Text);
                Assert.Equal("0 x 0", Ui.Status(form, "Resolution"));

                // With filter 6, the format comes from the .tif extension.
                using (new Modals(Modals.Choose(Ui.Data("gray16.tif"), 6)))
                {
                    Ui.Click(form, "menuStripMainItemFileOpen");
                }
                Assert.Equal("Tag Image File Format", Ui.Status(form, "Info"));
            }
        }

        [Fact]
        public void SaveWritesOwnFileAndClearsStar()
        {
            string zPath = Ui.Bmp("map.bmp", 3, 2, 16, 1, 2, 3, 4, 5, 6);
            using (formMain form = Ui.Start())
            {
                // Through the BMP filter: the G16 file is written as G16 again.
                Ui.Call(form, "FileOpenFile", 1, zPath);
                // The flip marks the document changed, which the title shows with a star.
                Ui.Click(form, "menuStripMainItemAdjustFlipHorz");
                Assert.Equal("HMCS - map*", form.Text);
                Ui.Click(form, "menuStripMainItemFileSave");
                Assert.Equal("HMCS - map", form.Text);
                // Reopening through the G16 filter gives the flipped samples, so the save kept 16
                // bits.
                Ui.Call(form, "FileOpenFile", 2, zPath);
                Assert.Equal(new[] { 3, 2, 1, 6, 5, 4 }, Samples(form));
            }
        }

        [Fact]
        public void SaveAsWritesEachFormatThatOpensAgain()
        {
            int[] values = { 0, 0x1234, 0x80FF, 65535, 7, 0x0100, 300, 0xFEFE, 42 };
            string[] names = { "map.bmp", "g16.bmp", "map.r16", "map.ter", "map.tif" };
            // Formats 1 to 5 are the numbers that both FileSave and FileOpenFile take, matched to
            // names by index.
            for (int iFormat = 1; iFormat <= 5; iFormat++)
            {
                using (formMain form = Ui.Start())
                {
                    Ui.Call(form, "FileOpenFile", 2, Ui.Bmp("source.bmp", 3, 3, 16, values));
                    string zPath = Ui.Temp(names[iFormat - 1]);
                    // FileSave renames the document after the new file; the G16 file is a 54-byte
                    // header plus 3 rows of 8 = 78 bytes.
                    Ui.Call(form, "FileSave", zPath, iFormat);
                    Assert.Equal("HMCS - " + Path.GetFileNameWithoutExtension(zPath), form.Text);
                    // G16 rows of 3 samples are padded to 8 bytes.
                    if (iFormat == 2) Assert.Equal(54 + 8 * 3, new FileInfo(zPath).Length);
                    // Only raw asks for a size on open, and its dialog is accepted as offered.
                    using (new Modals(iFormat == 3 ? new[] { Modals.Ok(f => { }) } : new Action<Form>[0]))
                    {
                        // For the 24-bit BMP, 0x80FF comes back as 0x8000 and 300 as 256.
                        Ui.Call(form, "FileOpenFile", iFormat, zPath);
                    }
                    // A 24-bit BMP keeps 8 bits a sample: for a map from 0 to 65535, the top byte.
                    Assert.Equal(iFormat == 1 ? values.Select(v => v & 0xFF00) : values, Samples(form));
                }
            }
        }

        [Fact]
        public void CloseAsksToSaveChangesAndClearsViews()
        {
            using (formMain form = StartWith(1, 2, 3, 4, 5, 6))
            {
                Ui.Click(form, "menuStripMainItemAdjustFlipVert");
                // Cancel, from File > Open too, and Yes whose save fails keep the map.
                Directory.Delete(Path.GetDirectoryName(Document.FileSpec), true);
                // The replies go, in order: Cancel to Close, Cancel to the prompt from Open, Yes
                // to Close, OK to the failed save's message, and No to the last Close.
                using (Modals modals = new Modals(Modals.Reply(DialogResult.Cancel), Modals.Reply(DialogResult.Cancel),
                    Modals.Reply(DialogResult.Yes), Modals.Reply(DialogResult.OK), Modals.Reply(DialogResult.No)))
                {
                    Ui.Click(form, "menuStripMainItemFileClose");
                    Ui.Click(form, "menuStripMainItemFileOpen");
                    Ui.Click(form, "menuStripMainItemFileClose");
                    Assert.Equal("HMCS - map*", form.Text);
                    Ui.Click(form, "menuStripMainItemFileClose");
                    Assert.Equal("The current file is unsaved. Save the file before closing?", modals.Seen[4]);
                }
                Assert.Equal("HMCS", form.Text);
                Assert.Equal("HMCS Version 2.0", Ui.Status(form, "Info"));
                Assert.Equal("Low: 0  High: 0", Ui.Status(form, "Altitude"));
                // After No, the document is emptied and none of the three viewports draws.
                Assert.False(Ui.Drawn(form, "panelViewportMain") || Ui.Drawn(form, "panelViewportFront") || Ui.Drawn(form, "panelViewportPerspective"));
            }
        }

        [Fact]
        public void ExitOffersSaveThenAsksAndNoKeepsWindow()
        {
            formMain form = StartWith(1, 2, 3, 4, 5, 6);
            Ui.Click(form, "menuStripMainItemAdjustFlipVert");
            // First close: Cancel at the save prompt. Second close: No at the prompt, then No at
            // the exit question, so the window stays. The third close is answered with the
            // remaining Yes, after which the form is disposed.
            using (Modals modals = new Modals(Modals.Reply(DialogResult.Cancel), Modals.Reply(DialogResult.No), Modals.Reply(DialogResult.No), Modals.Reply(DialogResult.Yes)))
            {
                form.Close();
                Assert.Equal("HMCS - map*", form.Text);
                form.Close();
                Assert.True(form.Visible);
                Assert.Equal(new[] { "The current file is unsaved. Save the file before closing?",
                    "The current file is unsaved. Save the file before closing?", "Save any changes?" }, modals.Seen);
                form.Close();
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void ZoomTogglesMenuToolbarAndViewport()
        {
            using (formMain form = StartWith(1, 2, 3, 4, 5, 6))
            {
                foreach (bool fZoom in new[] { true, false })
                {
                    // Each click sets the menu item, the toolbar button and the main viewport
                    // together, so two clicks return all three to off.
                    Ui.Click(form, "menuStripMainItemViewZoom");
                    Assert.Equal(fZoom, Ui.Get<ToolStripMenuItem>(form, "menuStripMainItemViewZoom").Checked);
                    Assert.Equal(fZoom, Ui.Get<ToolStripButton>(form, "toolStripMainButtonZoom").Checked);
                    Assert.Equal(fZoom, Ui.Get<PanelViewport>(form, "panelViewportMain").Zoom);
                }
            }
        }

        [Fact]
        public void FlipMirrorsSamples()
        {
            using (formMain form = StartWith(1, 2, 3, 4, 5, 6))
            {
                Ui.Click(form, "toolStripMainButtonFlipHorz");
                // Rows 1 2 3 / 4 5 6 are mirrored within each row to 3 2 1 / 6 5 4.
                Assert.Equal(new[] { 3, 2, 1, 6, 5, 4 }, Samples(form));
                Assert.Equal("HMCS - map*", form.Text);
                // The vertical flip then swaps the two rows.
                Ui.Click(form, "menuStripMainItemAdjustFlipVert");
                Assert.Equal(new[] { 6, 5, 4, 3, 2, 1 }, Samples(form));
                Assert.Equal("3 x 2", Ui.Status(form, "Resolution"));
            }
        }

        [Fact]
        public void RotateTurnsSamplesAndSwapsSize()
        {
            using (formMain form = StartWith(1, 2, 3, 4, 5, 6))
            {
                Ui.Click(form, "menuStripMainItemAdjustRotateCw");
                Assert.Equal("2 x 3", Ui.Status(form, "Resolution"));
                // Clockwise turns the 3 × 2 rows 1 2 3 / 4 5 6 into the 2-wide rows 4 1 / 5 2 / 6
                // 3.
                Assert.Equal(new[] { 4, 1, 5, 2, 6, 3 }, Samples(form));
                // The first counter-clockwise turn undoes the clockwise one, and the toolbar's
                // turn then gives rows 3 6 / 2 5 / 1 4.
                Ui.Click(form, "menuStripMainItemAdjustRotateCcw");
                Ui.Click(form, "toolStripMainButtonRotateCCw");
                Assert.Equal("2 x 3", Ui.Status(form, "Resolution"));
                Assert.Equal(new[] { 3, 6, 2, 5, 1, 4 }, Samples(form));
            }
        }

        [Fact]
        public void AltitudeRescalesToNewHighAndLow()
        {
            using (formMain form = StartWith(0, 500, 1000, 250, 750, 1000))
            {
                using (new Modals(Modals.Ok(f =>
                {
                    Assert.Equal("1000", Ui.Get<Label>(f, "labelHighOriginal").Text);
                    Assert.Equal("0", Ui.Get<Label>(f, "labelLowOriginal").Text);
                    Ui.Get<NumericUpDown>(f, "numericUpDownHigh").Value = 2100;
                    Ui.Get<NumericUpDown>(f, "numericUpDownLow").Value = 100;
                })))
                {
                    Ui.Click(form, "menuStripMainItemAdjustAltitude");
                }
                // 0 to 1000 is mapped onto 100 to 2100, so each v becomes 100 + 2v: 250 becomes
                // 600 and 750 becomes 1600.
                Assert.Equal(new[] { 100, 1100, 2100, 600, 1600, 2100 }, Samples(form));
                Assert.Equal("Low: 100  High: 2100", Ui.Status(form, "Altitude"));
            }
        }

        [Fact]
        public void ResampleShowsSizeAndResizes()
        {
            using (formMain form = StartWith(1, 2, 3, 4, 5, 6))
            {
                using (new Modals(Modals.Ok(f =>
                {
                    // Load shows the original width 3 and presets the height spin box to 2.
                    Assert.Equal("3", Ui.Get<Label>(f, "labelWidthOriginal").Text);
                    Assert.Equal(2m, Ui.Get<NumericUpDown>(f, "numericUpDownHeight").Value);
                    Ui.Get<NumericUpDown>(f, "numericUpDownWidth").Value = 6;
                    Ui.Get<NumericUpDown>(f, "numericUpDownHeight").Value = 1;
                })))
                {
                    Ui.Click(form, "toolStripMainButtonResample");
                }
                Assert.Equal("6 x 1", Ui.Status(form, "Resolution"));
                // Only the first row's values 1, 2 and 3 appear in the one-row result.
                Assert.Equal(new[] { 1, 2, 2, 3, 3, 3 }, Samples(form));
            }
        }

        [Fact]
        public void LicenseShowsText()
        {
            using (formMain form = Ui.Start())
            using (Modals modals = new Modals(Modals.Ok(f =>
                Assert.Contains("Copyright ©2009 Example Software Works", Ui.Get<TextBox>(f, "textBoxLicense").Text))))
            {
                // The license dialog is the only modal shown, and Seen records its caption.
                Ui.Click(form, "menuStripMainItemHelpLicense");
                Assert.Equal("License", modals.Seen.Single());
            }
        }

        [Fact]
        public void AboutShowsProductAndLicenseNotice()
        {
            using (formMain form = Ui.Start())
            using (Modals modals = new Modals(Modals.Ok(f =>
            {
                Assert.Equal("Version 2.0.0 - Build 090620.01", Ui.Get<Label>(f, "labelVersion").Text);
                Assert.Contains("HMCS", Ui.Get<TextBox>(f, "textBoxLicense").Text);
                // labelOS includes the running system's version string.
                Assert.Contains(Environment.OSVersion.VersionString, Ui.Get<Label>(f, "labelOS").Text);
            })))
            {
                Ui.Click(form, "menuStripMainItemHelpAbout");
                Assert.Equal("About HMCS", modals.Seen.Single());
            }
        }
    }
}
