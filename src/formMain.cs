/*
 * Holds the main window of a heightmap editor: it loads a BMP, R16, TER or TIF file into the one
 * shared Heightmap in m_hmHeightmap, applies flips, rotations, altitude rescaling and resampling
 * to it, and writes it back in a chosen format. Document state lives in the static Document fields
 * (Open, Changed, FileSpec, FileFormat), and the SetStateDocument methods change them, then bring
 * the title, the enabled commands and the status labels into line. Each successful load and each
 * edit ends in RefreshViewports, which redraws the main viewport at full size and the two side
 * viewports from a resized copy. Menu items and toolbar buttons call the same private command
 * methods. Closing the window goes through FileClose, so unsaved changes are offered for saving
 * first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using HMCS.Properties;
namespace HMCS
{
	public partial class formMain : Form
	{
		public formMain()
		{
			this.InitializeComponent();
			// Only when App.OSVersion is 60 or more do the three strips get professional renderers
			// built on the given colour tables; otherwise they keep their default renderers.
			if (App.OSVersion >= 60)
			{
				this.menuStripMain.Renderer = new ToolStripProfessionalRenderer(new MenuStripVistaColorTable());
				this.toolStripMain.Renderer = new ToolStripProfessionalRenderer(new ToolStripVistaColorTable());
				this.statusStripMain.Renderer = new ToolStripProfessionalRenderer(new StatusStripVistaColorTable());
			}
		}
		private void formMain_Load(object sender, EventArgs e)
		{
			Application.EnableVisualStyles();
			if (App.OS64Bit)
			{
				// The designer starts this label as "x32", and it is overwritten only when
				// App.OS64Bit is set.
				this.statusStripMainLabelMode.Text = "x64";
			}
			// The front and perspective back buffers are created once, at their panel sizes, and
			// live until FormClosed. The main viewport's buffer is instead created per document by
			// RefreshViewports, at the heightmap's own size.
			this.panelViewportFront.BackBufferCreate(this.panelViewportFront.Width, this.panelViewportFront.Height);
			this.panelViewportPerspective.BackBufferCreate(this.panelViewportPerspective.Width, this.panelViewportPerspective.Height);
			// Starts with no document: commands disabled, plain title, default status text and
			// zeroed document labels.
			this.SetStateDocumentClosed();
		}
		/// <summary>
		/// Paints the form background behind the controls: a diagonal gradient from the caption
		/// colour to a darker shade, a line just above the status strip, and around each of the
		/// three viewports a one-pixel frame with a two-pixel shadow on its right and bottom.
		/// </summary>
		private void formMain_Paint(object sender, PaintEventArgs e)
		{
			Color cGradientBegin;
			if (App.OSVersion < 60)
			{
				cGradientBegin = Color.FromKnownColor(KnownColor.GradientInactiveCaption);
			}
			else
			{
				cGradientBegin = Color.FromKnownColor(KnownColor.ActiveCaption);
			}
			// All three shades come from the same base colour, darkened by 32 for the gradient
			// end, 48 for the shadow and 64 for the frame.
			Color cGradientEnd = ColorRGB.ColorDarken(cGradientBegin, 32);
			Pen penFrame = new Pen(ColorRGB.ColorDarken(cGradientBegin, 64));
			Pen penShadow = new Pen(ColorRGB.ColorDarken(cGradientBegin, 48));
			LinearGradientBrush linearGradientBrush = new LinearGradientBrush(this.ClientRectangle, cGradientBegin, cGradientEnd, LinearGradientMode.ForwardDiagonal);
			e.Graphics.FillRectangle(linearGradientBrush, this.ClientRectangle);
			linearGradientBrush.Dispose();
			e.Graphics.DrawLine(penFrame, 0, this.statusStripMain.Top - 1, this.ClientSize.Width, this.statusStripMain.Top - 1);
			// Starting one pixel up and left, with a size one more than the panel's, puts the
			// frame just outside the panel on all four sides. For panelViewportMain at (15, 64),
			// 513 by 513: iLeft 14, iTop 63, and after the sums below iRight is 528 and iBottom is
			// 577, the first column and row past the panel.
			int iLeft = this.panelViewportMain.Left - 1;
			int iTop = this.panelViewportMain.Top - 1;
			int iRight = this.panelViewportMain.Width + 1;
			int iBottom = this.panelViewportMain.Height + 1;
			e.Graphics.DrawRectangle(penFrame, iLeft, iTop, iRight, iBottom);
			// iRight and iBottom first hold the frame's size. From here they hold its right and
			// bottom edge coordinates.
			iRight += iLeft;
			iBottom += iTop;
			// These four lines form the shadow. The right lines sit one and two pixels past the
			// frame's right edge, and the bottom lines one and two pixels below its bottom edge.
			// Each shadow line starts one pixel further in than the one before, which gives the
			// shadow a stepped corner. In the main example these are x = 529 and 530, and y = 578
			// and 579.
			e.Graphics.DrawLine(penShadow, iRight + 1, iTop + 1, iRight + 1, iBottom);
			e.Graphics.DrawLine(penShadow, iRight + 2, iTop + 2, iRight + 2, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 1, iBottom + 1, iRight, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 2, iBottom + 2, iRight + 1, iBottom + 2);
			// The same frame and shadow steps are repeated for the front viewport, and then for
			// the perspective viewport.
			iLeft = this.panelViewportFront.Left - 1;
			iTop = this.panelViewportFront.Top - 1;
			iRight = this.panelViewportFront.Width + 1;
			iBottom = this.panelViewportFront.Height + 1;
			e.Graphics.DrawRectangle(penFrame, iLeft, iTop, iRight, iBottom);
			iRight += iLeft;
			iBottom += iTop;
			e.Graphics.DrawLine(penShadow, iRight + 1, iTop + 1, iRight + 1, iBottom);
			e.Graphics.DrawLine(penShadow, iRight + 2, iTop + 2, iRight + 2, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 1, iBottom + 1, iRight, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 2, iBottom + 2, iRight + 1, iBottom + 2);
			iLeft = this.panelViewportPerspective.Left - 1;
			iTop = this.panelViewportPerspective.Top - 1;
			iRight = this.panelViewportPerspective.Width + 1;
			iBottom = this.panelViewportPerspective.Height + 1;
			e.Graphics.DrawRectangle(penFrame, iLeft, iTop, iRight, iBottom);
			iRight += iLeft;
			iBottom += iTop;
			e.Graphics.DrawLine(penShadow, iRight + 1, iTop + 1, iRight + 1, iBottom);
			e.Graphics.DrawLine(penShadow, iRight + 2, iTop + 2, iRight + 2, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 1, iBottom + 1, iRight, iBottom + 1);
			e.Graphics.DrawLine(penShadow, iLeft + 2, iBottom + 2, iRight + 1, iBottom + 2);
			penFrame.Dispose();
			penShadow.Dispose();
		}
		private void formMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs before the exit question, so unsaved changes are offered for saving first. A
			// document still open after it, because the save prompt was cancelled or the save
			// failed, keeps the window without the exit question.
			this.FileClose();
			// Because of the short-circuit, the exit question is asked only once no document is
			// open. Answering No cancels the close, just as a document left open does.
			if (Document.Open || MessageBox.Show(Resources.strmsgExit, App.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				e.Cancel = true;
			}
		}
		/// <summary>
		/// The main viewport's buffer is not disposed here. Closing only goes ahead with
		/// Document.Open false, and SetStateDocumentClosed, which clears that flag, also disposes
		/// that buffer.
		/// </summary>
		private void formMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.panelViewportFront.BackBufferDispose();
			this.panelViewportPerspective.BackBufferDispose();
		}
		private void menuStripMainItemFileOpen_Click(object sender, EventArgs e)
		{
			this.FileOpen();
		}
		private void menuStripMainItemFileClose_Click(object sender, EventArgs e)
		{
			this.FileClose();
		}
		/// <summary>
		/// Save reuses the stored FileSpec and FileFormat, so the file is rewritten where it was
		/// opened or last saved, in that format. A BMP detected as G16 on load is saved as G16.
		/// </summary>
		private void menuStripMainItemFileSave_Click(object sender, EventArgs e)
		{
			this.FileSave(Document.FileSpec, Document.FileFormat);
		}
		private void menuStripMainItemFileSaveAs_Click(object sender, EventArgs e)
		{
			this.FileSaveAs();
		}
		private void menuStripMainItemFileExit_Click(object sender, EventArgs e)
		{
			this.FileExit();
		}
		private void menuStripMainItemViewZoom_Click(object sender, EventArgs e)
		{
			this.ViewZoom();
		}
		private void menuStripMainItemAdjustFlipHorz_Click(object sender, EventArgs e)
		{
			this.AdjustFlipHorz();
		}
		private void menuStripMainItemAdjustFlipVert_Click(object sender, EventArgs e)
		{
			this.AdjustFlipVert();
		}
		private void menuStripMainItemAdjustRotateCcw_Click(object sender, EventArgs e)
		{
			this.AdjustRotateCcw();
		}
		private void menuStripMainItemAdjustRotateCw_Click(object sender, EventArgs e)
		{
			this.AdjustRotateCw();
		}
		private void menuStripMainItemAdjustAltitude_Click(object sender, EventArgs e)
		{
			this.AdjustAltitude();
		}
		private void menuStripMainItemAdjustResample_Click(object sender, EventArgs e)
		{
			this.AdjustResample();
		}
		private void menuStripMainItemHelpLicense_Click(object sender, EventArgs e)
		{
			this.HelpLicense();
		}
		private void menuStripMainItemHelpAbout_Click(object sender, EventArgs e)
		{
			this.HelpAbout();
		}
		private void toolStripMainButtonOpen_Click(object sender, EventArgs e)
		{
			this.FileOpen();
		}
		private void toolStripMainButtonClose_Click(object sender, EventArgs e)
		{
			this.FileClose();
		}
		private void toolStripMainButtonSave_Click(object sender, EventArgs e)
		{
			this.FileSave(Document.FileSpec, Document.FileFormat);
		}
		private void toolStripMainButtonSaveAs_Click(object sender, EventArgs e)
		{
			this.FileSaveAs();
		}
		private void toolStripMainButtonZoom_Click(object sender, EventArgs e)
		{
			this.ViewZoom();
		}
		private void toolStripMainButtonFlipHorz_Click(object sender, EventArgs e)
		{
			this.AdjustFlipHorz();
		}
		private void toolStripMainButtonFlipVert_Click(object sender, EventArgs e)
		{
			this.AdjustFlipVert();
		}
		private void toolStripMainButtonRotateCCw_Click(object sender, EventArgs e)
		{
			this.AdjustRotateCcw();
		}
		private void toolStripMainButtonRotateCw_Click(object sender, EventArgs e)
		{
			this.AdjustRotateCw();
		}
		private void toolStripMainButtonAltitude_Click(object sender, EventArgs e)
		{
			this.AdjustAltitude();
		}
		private void toolStripMainButtonResample_Click(object sender, EventArgs e)
		{
			this.AdjustResample();
		}
		/// <summary>
		/// Closes any current document first, and stops if it is still open, for example after a
		/// cancelled save prompt. The dialog's FilterIndex is 1-based and is used directly as a
		/// Document.FileFormats value, so the order of the filter entries must match the enum
		/// values. The two lists have to be changed together.
		/// </summary>
		private void FileOpen()
		{
			this.FileClose();
			if (Document.Open)
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("BMP 8/24bit Image (*.bmp)|*.bmp|");
			stringBuilder.Append("Unreal G16 Heightmap (*.bmp)|*.bmp|");
			stringBuilder.Append("Raw 16bit Binary Heightmap (*.r16)|*.r16|");
			stringBuilder.Append("Terragen Terrain (*.ter)|*.ter|");
			stringBuilder.Append("TIF 8/16/24bit Image (*.tif)|*.tif|");
			stringBuilder.Append("All Files (*.*)|*.*");
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter = stringBuilder.ToString();
				openFileDialog.FilterIndex = Document.LastOpenFilter;
				openFileDialog.InitialDirectory = Document.LastOpenFolder;
				openFileDialog.Title = Resources.strzFileOpen;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Repaints the window where the dialog was before the loading work starts.
					this.Refresh();
					FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
					// An empty file is rejected before any loader runs. The last folder and filter
					// are remembered only for files that pass this check.
					if (fileInfo.Length == 0)
					{
						MessageBox.Show(Resources.strmsgFileLengthZeroError, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						Document.LastOpenFolder = fileInfo.DirectoryName;
						Document.LastOpenFilter = openFileDialog.FilterIndex;
						int iFileFormat;
						// With "All Files" chosen, the format comes from the lowercased extension:
						// "Map.TER" gives ".ter" and so TER. An extension that is not listed gives
						// None, and FileOpenFile then shows its unknown-format message.
						if (openFileDialog.FilterIndex != (int)Document.FileFormats.All)
						{
							iFileFormat = openFileDialog.FilterIndex;
						}
						else
						{
							string zExtension = Path.GetExtension(openFileDialog.FileName).ToLower();
							switch (zExtension)
							{
							case ".bmp":
								iFileFormat = (int)Document.FileFormats.BMP;
								break;
							case ".r16":
								iFileFormat = (int)Document.FileFormats.R16;
								break;
							case ".ter":
								iFileFormat = (int)Document.FileFormats.TER;
								break;
							case ".tif":
								iFileFormat = (int)Document.FileFormats.TIF;
								break;
							default:
								iFileFormat = (int)Document.FileFormats.None;
								break;
							}
						}
						// This is set before loading is tried. On success, SetStateDocumentOpen
						// sets FileFormat again, possibly to BMPG16.
						Document.FileFormat = iFileFormat;
						this.FileOpenFile(iFileFormat, openFileDialog.FileName);
					}
				}
			}
		}
		/// <summary>
		/// In each branch, reading properties, checking dimensions, allocating and loading are
		/// chained with &amp;&amp;, so the first step that fails stops the rest. Only full success
		/// calls SetStateDocumentOpen. After a failure the document stays closed, because FileOpen
		/// closed it beforehand.
		/// </summary>
		private void FileOpenFile(int iFileFormatIndex, string zFilespec)
		{
			switch (iFileFormatIndex)
			{
			case (int)Document.FileFormats.BMP:
			case (int)Document.FileFormats.BMPG16:
			{
				FileBMP fileBMP = new FileBMP();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				if (fileBMP.GetProperties(zFilespec) && Document.ValidateDimensions(fileBMP.Width, fileBMP.Height) && this.m_hmHeightmap.Allocate(fileBMP.Width, fileBMP.Height) && fileBMP.LoadHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentOpen(zFilespec, fileBMP.Format == (int)FileBMP.Formats.Grayscale16 ? (int)Document.FileFormats.BMPG16 : iFileFormatIndex);
					// Both BMP menu entries share one loader, so the Format it reports after
					// reading decides the status text, and a G16 file is saved as G16. Grayscale16
					// is the format FileSave writes for the G16 entry.
					if (fileBMP.Format == (int)FileBMP.Formats.Grayscale16)
					{
						this.StatusInformationSet(Resources.strzFormatBmpG16);
					}
					else
					{
						this.StatusInformationSet(Resources.strzFormatBmp);
					}
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.R16:
			{
				// The result of GetProperties is not checked here. ImportDialog decides whether to
				// go on, and the wait cursor is shown only after it returns true, so it does not
				// appear while the dialog is up.
				FileRAW fileRAW = new FileRAW();
				fileRAW.GetProperties(zFilespec, (int)FileRAW.Formats.Raw16);
				if (fileRAW.ImportDialog(zFilespec, (int)FileRAW.Formats.Raw16))
				{
					Cursor.Current = Cursors.WaitCursor;
					this.Refresh();
					if (Document.ValidateDimensions(fileRAW.Width, fileRAW.Height) && this.m_hmHeightmap.Allocate(fileRAW.Width, fileRAW.Height) && fileRAW.LoadHeightmap(zFilespec, this.m_hmHeightmap))
					{
						this.SetStateDocumentOpen(zFilespec, iFileFormatIndex);
						this.StatusInformationSet(Resources.strzFormatRaw);
					}
					Cursor.Current = Cursors.Default;
				}
				break;
			}
			case (int)Document.FileFormats.TER:
			{
				FileTER fileTER = new FileTER();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				// This is the only loader that is given Document.MaximumWidth along with the path.
				if (fileTER.GetProperties(zFilespec, Document.MaximumWidth) && Document.ValidateDimensions(fileTER.Width, fileTER.Height) && this.m_hmHeightmap.Allocate(fileTER.Width, fileTER.Height) && fileTER.LoadHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentOpen(zFilespec, iFileFormatIndex);
					this.StatusInformationSet(Resources.strzFormatTer);
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.TIF:
			{
				FileTIF fileTIF = new FileTIF();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				if (fileTIF.GetProperties(zFilespec) && Document.ValidateDimensions(fileTIF.Width, fileTIF.Height) && this.m_hmHeightmap.Allocate(fileTIF.Width, fileTIF.Height) && fileTIF.LoadHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentOpen(zFilespec, iFileFormatIndex);
					this.StatusInformationSet(Resources.strzFormatTif);
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			default:
				// Reached for None, which comes from an unlisted extension under "All Files".
				MessageBox.Show(Resources.strzFileOpenUnknown, App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				break;
			}
		}
		/// <summary>
		/// A Cancel answer, or a Yes whose save fails, returns before SetStateDocumentClosed, which
		/// leaves the document open.
		/// </summary>
		private void FileClose()
		{
			if (Document.Open)
			{
				if (Document.Changed)
				{
					DialogResult dialogResult = MessageBox.Show(Resources.strmsgFileSave, App.Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (dialogResult == DialogResult.Cancel)
					{
						return;
					}
					if (dialogResult == DialogResult.Yes)
					{
						this.FileSave(Document.FileSpec, Document.FileFormat);
						// Only a successful save clears Changed, through SetStateDocumentSaved. A
						// flag still set here means the save failed, and closing is abandoned so
						// the data is kept.
						if (Document.Changed)
						{
							return;
						}
					}
				}
				// Answering No comes straight here, which discards the unsaved changes.
				this.SetStateDocumentClosed();
			}
		}
		/// <summary>
		/// Picks a writer by format. On success, SetStateDocumentSaved stores the new path and
		/// format, so a later plain Save goes to the same place. On failure the info label is reset
		/// and Changed stays set. A format that matches no case, such as None, writes nothing.
		/// </summary>
		private void FileSave(string zFilespec, int iFileFormat)
		{
			Cursor.Current = Cursors.WaitCursor;
			switch (iFileFormat)
			{
			case (int)Document.FileFormats.BMP:
			{
				FileBMP fileBMP = new FileBMP();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				// The plain BMP entry always writes 24-bit BGR, even when the file was read as
				// 8-bit.
				fileBMP.Format = (int)FileBMP.Formats.BGR24;
				if (fileBMP.SaveHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentSaved(zFilespec, iFileFormat);
					this.StatusInformationSet(Resources.strzFormatBmp);
				}
				else
				{
					this.StatusInformationReset();
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.BMPG16:
			{
				FileBMP fileBMP = new FileBMP();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				// The G16 entry writes the Grayscale16 format, which the loader reports back as
				// BMPG16 on the next open.
				fileBMP.Format = (int)FileBMP.Formats.Grayscale16;
				if (fileBMP.SaveHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentSaved(zFilespec, iFileFormat);
					this.StatusInformationSet(Resources.strzFormatBmpG16);
				}
				else
				{
					this.StatusInformationReset();
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.R16:
			{
				FileRAW fileRAW = new FileRAW();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				fileRAW.Format = (int)FileRAW.Formats.Raw16;
				if (fileRAW.SaveHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentSaved(zFilespec, iFileFormat);
					this.StatusInformationSet(Resources.strzFormatRaw);
				}
				else
				{
					this.StatusInformationReset();
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.TER:
			{
				FileTER fileTER = new FileTER();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				// No format is set for TER, so the writer's default is used.
				if (fileTER.SaveHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentSaved(zFilespec, iFileFormat);
					this.StatusInformationSet(Resources.strzFormatTer);
				}
				else
				{
					this.StatusInformationReset();
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			case (int)Document.FileFormats.TIF:
			{
				FileTIF fileTIF = new FileTIF();
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				// TIF is always written as 16-bit grey, whatever depth it was read at.
				fileTIF.Format = (int)FileTIF.Formats.Gray16;
				if (fileTIF.SaveHeightmap(zFilespec, this.m_hmHeightmap))
				{
					this.SetStateDocumentSaved(zFilespec, iFileFormat);
					this.StatusInformationSet(Resources.strzFormatTif);
				}
				else
				{
					this.StatusInformationReset();
				}
				Cursor.Current = Cursors.Default;
				break;
			}
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// This filter has no "All Files" entry. Its five entries sit at the same 1-based positions
		/// as the first five open filters, so FilterIndex is passed straight on as the format. The
		/// third entry gives 3, the index that also selects R16 when opening.
		/// </summary>
		private void FileSaveAs()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("BMP 24bit Image (*.bmp)|*.bmp|");
			stringBuilder.Append("Unreal G16 Heightmap (*.bmp)|*.bmp|");
			stringBuilder.Append("Raw 16bit Binary Heightmap (*.r16)|*.r16|");
			stringBuilder.Append("Terragen Terrain (*.ter)|*.ter|");
			stringBuilder.Append("TIF 16bit Grayscale Image (*.tif)|*.tif");
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = stringBuilder.ToString();
				saveFileDialog.Title = Resources.strzFileSave;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.Refresh();
					this.FileSave(saveFileDialog.FileName, saveFileDialog.FilterIndex);
				}
			}
		}
		/// <summary>
		/// Application.Exit raises FormClosing, so the save prompt and the exit question still
		/// apply and can stop the exit.
		/// </summary>
		private void FileExit()
		{
			Application.Exit();
		}
		/// <summary>
		/// Toggles the main viewport's Zoom and keeps the menu check and the toolbar check in step
		/// with it. Invalidate repaints the viewport in its new mode.
		/// </summary>
		private void ViewZoom()
		{
			if (!this.panelViewportMain.Zoom)
			{
				this.menuStripMainItemViewZoom.Checked = true;
				this.toolStripMainButtonZoom.Checked = true;
				this.panelViewportMain.Zoom = true;
			}
			else
			{
				this.menuStripMainItemViewZoom.Checked = false;
				this.toolStripMainButtonZoom.Checked = false;
				this.panelViewportMain.Zoom = false;
			}
			this.panelViewportMain.Invalidate();
		}
		/// <summary>
		/// A flip keeps the width and length, so unlike rotation it leaves the status labels as
		/// they are.
		/// </summary>
		private void AdjustFlipHorz()
		{
			Cursor.Current = Cursors.WaitCursor;
			HeightmapFlip heightmapFlip = new HeightmapFlip();
			if (heightmapFlip.FlipHorz(this.m_hmHeightmap))
			{
				this.RefreshViewports();
			}
			this.SetStateDocumentChanged();
			Cursor.Current = Cursors.Default;
		}
		private void AdjustFlipVert()
		{
			Cursor.Current = Cursors.WaitCursor;
			HeightmapFlip heightmapFlip = new HeightmapFlip();
			if (heightmapFlip.FlipVert(this.m_hmHeightmap))
			{
				this.RefreshViewports();
			}
			this.SetStateDocumentChanged();
			Cursor.Current = Cursors.Default;
		}
		private void AdjustRotateCcw()
		{
			Cursor.Current = Cursors.WaitCursor;
			HeightmapRotate heightmapRotate = new HeightmapRotate();
			if (heightmapRotate.RotateCcw(this.m_hmHeightmap))
			{
				this.RefreshViewports();
			}
			// The status labels are refreshed because a 90-degree turn can exchange the
			// heightmap's Width and Length, which the resolution label shows.
			this.ShowDocumentInfo();
			this.SetStateDocumentChanged();
			Cursor.Current = Cursors.Default;
		}
		private void AdjustRotateCw()
		{
			Cursor.Current = Cursors.WaitCursor;
			HeightmapRotate heightmapRotate = new HeightmapRotate();
			if (heightmapRotate.RotateCw(this.m_hmHeightmap))
			{
				this.RefreshViewports();
			}
			this.ShowDocumentInfo();
			this.SetStateDocumentChanged();
			Cursor.Current = Cursors.Default;
		}
		private void AdjustAltitude()
		{
			// The dialog reads the current heightmap through altHeightmap and gives back altHigh
			// and altLow. Cancelling leaves the heightmap untouched and does not mark the document
			// changed.
			using (formAltitude formAltitude = new formAltitude())
			{
				formAltitude.altHeightmap = this.m_hmHeightmap;
				if (formAltitude.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					this.Refresh();
					HeightmapAltitude heightmapAltitude = new HeightmapAltitude();
					heightmapAltitude.Altitude(this.m_hmHeightmap, formAltitude.altHigh, formAltitude.altLow);
					// CalculateProperties must run before RefreshViewports and ShowDocumentInfo,
					// because the altitude label reads the values it works out.
					this.m_hmHeightmap.CalculateProperties();
					this.RefreshViewports();
					this.ShowDocumentInfo();
					this.SetStateDocumentChanged();
					Cursor.Current = Cursors.Default;
				}
			}
		}
		private void AdjustResample()
		{
			// Works like AdjustAltitude, except the dialog gives back resWidth and resHeight.
			// After resampling, RefreshViewports recreates the main back buffer at the new size.
			using (formResample formResample = new formResample())
			{
				formResample.resHeightmap = this.m_hmHeightmap;
				if (formResample.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					this.Refresh();
					HeightmapResample heightmapResample = new HeightmapResample();
					heightmapResample.Resample(this.m_hmHeightmap, formResample.resWidth, formResample.resHeight);
					this.m_hmHeightmap.CalculateProperties();
					this.RefreshViewports();
					this.ShowDocumentInfo();
					this.SetStateDocumentChanged();
					Cursor.Current = Cursors.Default;
				}
			}
		}
		private void HelpLicense()
		{
			using (formLicense formLicense = new formLicense())
			{
				formLicense.ShowDialog();
			}
		}
		private void HelpAbout()
		{
			using (formAbout formAbout = new formAbout())
			{
				formAbout.ShowDialog();
			}
		}
		/// <summary>
		/// The order of steps matters here. The Document fields are set before SetInterfaceTitle,
		/// which reads Open and FileSpec, and CalculateProperties runs before RefreshViewports and
		/// ShowDocumentInfo use its results.
		/// </summary>
		private void SetStateDocumentOpen(string zFileSpec, int iFileFormat)
		{
			Document.Open = true;
			Document.FileSpec = zFileSpec;
			Document.FileFormat = iFileFormat;
			this.m_hmHeightmap.CalculateProperties();
			this.RefreshViewports();
			this.SetInterfaceOpen(true);
			this.SetInterfaceTitle();
			this.ShowDocumentInfo();
		}
		private void SetStateDocumentChanged()
		{
			// The title is rebuilt so the "*" marker appears at once.
			Document.Changed = true;
			this.SetInterfaceTitle();
		}
		private void SetStateDocumentSaved(string zFileSpec, int iFileFormat)
		{
			// Clearing Changed is what FileClose checks to tell a successful save.
			Document.Changed = false;
			Document.FileSpec = zFileSpec;
			Document.FileFormat = iFileFormat;
			this.SetInterfaceTitle();
		}
		/// <summary>
		/// The main viewport's buffer is disposed, because RefreshViewports recreates it for each
		/// document. The side viewports are only cleared, because their buffers last as long as the
		/// form. FileFormat goes back to None.
		/// </summary>
		private void SetStateDocumentClosed()
		{
			this.panelViewportMain.BackBufferDispose();
			this.panelViewportMain.Invalidate();
			this.panelViewportFront.Clear();
			this.panelViewportFront.Invalidate();
			this.panelViewportPerspective.Clear();
			this.panelViewportPerspective.Invalidate();
			Document.Open = false;
			Document.Changed = false;
			Document.FileSpec = "";
			Document.FileFormat = (int)Document.FileFormats.None;
			this.SetInterfaceOpen(false);
			this.SetInterfaceTitle();
			this.StatusInformationReset();
			this.ShowDocumentInfo();
		}
		/// <summary>
		/// Switches every command that needs an open document, in both the menu and the toolbar.
		/// Open, Exit, License and About stay enabled. A new document command has to be added to
		/// both lists here, or it stays enabled with no document open.
		/// </summary>
		private void SetInterfaceOpen(bool fOpen)
		{
			this.menuStripMainItemFileClose.Enabled = fOpen;
			this.menuStripMainItemFileSave.Enabled = fOpen;
			this.menuStripMainItemFileSaveAs.Enabled = fOpen;
			this.menuStripMainItemViewZoom.Enabled = fOpen;
			this.menuStripMainItemAdjustFlipHorz.Enabled = fOpen;
			this.menuStripMainItemAdjustFlipVert.Enabled = fOpen;
			this.menuStripMainItemAdjustRotateCcw.Enabled = fOpen;
			this.menuStripMainItemAdjustRotateCw.Enabled = fOpen;
			this.menuStripMainItemAdjustAltitude.Enabled = fOpen;
			this.menuStripMainItemAdjustResample.Enabled = fOpen;
			this.toolStripMainButtonClose.Enabled = fOpen;
			this.toolStripMainButtonSave.Enabled = fOpen;
			this.toolStripMainButtonSaveAs.Enabled = fOpen;
			this.toolStripMainButtonZoom.Enabled = fOpen;
			this.toolStripMainButtonFlipHorz.Enabled = fOpen;
			this.toolStripMainButtonFlipVert.Enabled = fOpen;
			this.toolStripMainButtonRotateCCw.Enabled = fOpen;
			this.toolStripMainButtonRotateCw.Enabled = fOpen;
			this.toolStripMainButtonAltitude.Enabled = fOpen;
			this.toolStripMainButtonResample.Enabled = fOpen;
		}
		/// <summary>
		/// With a document open, the title is the name without its extension, plus "*" while there
		/// are unsaved changes. For example, a changed "...\valley.ter" shows App.Name + " -
		/// valley*".
		/// </summary>
		private void SetInterfaceTitle()
		{
			string zTitle;
			if (!Document.Open)
			{
				zTitle = App.Name;
			}
			else
			{
				zTitle = App.Name + " - " + Path.GetFileNameWithoutExtension(Document.FileSpec);
				if (Document.Changed)
				{
					zTitle += "*";
				}
			}
			this.Text = zTitle;
		}
		/// <summary>
		/// With no document, the labels show zero placeholders. Otherwise they show the memory size
		/// from MemoryUsage, the resolution as "Width x Length", and the low and high altitudes
		/// worked out by CalculateProperties.
		/// </summary>
		private void ShowDocumentInfo()
		{
			if (!Document.Open)
			{
				this.statusStripMainLabelFileSize.Text = "0MB";
				this.statusStripMainLabelResolution.Text = "0 x 0";
				this.statusStripMainLabelAltitude.Text = "Low: 0  High: 0";
				return;
			}
			this.statusStripMainLabelFileSize.Text = Conversion.IntToMemorySize(this.m_hmHeightmap.MemoryUsage);
			this.statusStripMainLabelResolution.Text = Convert.ToString(this.m_hmHeightmap.Width) + " x " + Convert.ToString(this.m_hmHeightmap.Length);
			this.statusStripMainLabelAltitude.Text = "Low: " + Convert.ToString(this.m_hmHeightmap.AltitudeLow) + "  High: " + Convert.ToString(this.m_hmHeightmap.AltitudeHigh);
		}
		private void StatusInformationReset()
		{
			// This is the idle text, shown after a close and after a failed save.
			this.statusStripMainLabelInfo.Text = App.Name + " Version 2.0";
		}
		private void StatusInformationSet(string zText)
		{
			this.statusStripMainLabelInfo.Text = zText;
		}
		/// <summary>
		/// The main viewport's back buffer is rebuilt at the heightmap's full size on each call, so
		/// a resample or rotation is shown at its new size. The side viewports get a temporary
		/// copy: 256 by 256 for the front view, and the size from GetScaledWidth and
		/// GetScaledLength with 96, 96 for the perspective view.
		/// </summary>
		private void RefreshViewports()
		{
			Heightmap heightmap = new Heightmap();
			HeightmapResample heightmapResample = new HeightmapResample();
			this.panelViewportMain.BackBufferDispose();
			this.panelViewportMain.BackBufferCreate(this.m_hmHeightmap.Width, this.m_hmHeightmap.Length);
			this.panelViewportMain.RenderHeightmap(this.m_hmHeightmap);
			this.panelViewportMain.Invalidate();
			heightmap.Allocate(256, 256);
			// When the sizes already match, a copy is made with Clone instead of Resample. A 256
			// by 256 heightmap is copied this way for the front view.
			if (this.m_hmHeightmap.SizeIsEqual(heightmap))
			{
				this.m_hmHeightmap.Clone(heightmap);
			}
			else
			{
				heightmapResample.Resample(this.m_hmHeightmap, heightmap);
			}
			this.panelViewportFront.Clear();
			this.panelViewportFront.RenderHeightmap(heightmap);
			this.panelViewportFront.Invalidate();
			// The same temporary heightmap is allocated again at the perspective size and disposed
			// after its second use.
			heightmap.Allocate(this.m_hmHeightmap.GetScaledWidth(96, 96), this.m_hmHeightmap.GetScaledLength(96, 96));
			if (this.m_hmHeightmap.SizeIsEqual(heightmap))
			{
				this.m_hmHeightmap.Clone(heightmap);
			}
			else
			{
				heightmapResample.Resample(this.m_hmHeightmap, heightmap);
			}
			this.panelViewportPerspective.Clear();
			this.panelViewportPerspective.RenderHeightmap(heightmap);
			this.panelViewportPerspective.Invalidate();
			heightmap.Dispose();
		}
	}
}
