/*
 * Edits level blocks, each made of four tiles plus a palette attribute kept in the level's map.
 * The left panels show all blocks as a grid of 16-pixel cells and a zoom of the selected block;
 * the right panels show the 256-tile set and a zoom of the selected tile. Clicks set
 * _selectedBlock and _selectedTile; a right click on the block zoom writes the tile into one
 * quarter of the block, then clears that block's cached bitmaps and repaints here and, through the
 * owning Main form, elsewhere. The paint handlers read the level without a null check, so
 * CurrentLevel must be set before they run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Gimmick
{
	public class BlockGraphicsEditor : Form
	{


#region Variables
		private Level		_currentLevel;

		/// <summary>
		/// Tile index copied into a block quarter on a right click in the block zoom; set by a left
		/// click in the tileset or in the block zoom.
		/// </summary>
		private byte		_selectedTile;
		/// <summary>
		/// Block whose tiles and palette attribute the block zoom and the set-palette box edit;
		/// clicks only change it to an index below Map.TotalBlocks.
		/// </summary>
		private byte		_selectedBlock;
		/// <summary>
		/// When true the tileset grid is transposed: tile n is drawn in column n / 16 and row n %
		/// 16, and GetTilesetTile maps clicks the same way.
		/// </summary>
		private bool _isAlternateTilesetView;
#endregion//Variables

		public Level	CurrentLevel
		{
			// Each assignment repaints all four panels so they show the new level's graphics.
			set {
				_currentLevel = value;

				DBP_Blocks.Invalidate();
				DBP_BlockSelect.Invalidate();
				DBP_Tileset.Invalidate();
				DBP_TilesetSelect.Invalidate();
			}
		}

#region Constructors
		public BlockGraphicsEditor()
		{
			this.InitializeComponent();

			// Screen indices are listed in hex; a block preview index is later split into index /
			// Map.ScreensY and index % Map.ScreensY for GetBlockBitmap.
			for (int s = 0; s < Map.ScreensTotal; s++) {
				Combo_BlockScreenPreview.Items.Add(s.ToString("X"));
				Combo_TileScreenPreview.Items.Add(s.ToString("X"));
			}

			// Only the first half of Palette.NESPalettes is offered, for both the tile preview and
			// a block's attribute.
			for (int p = 0; p < (Palette.NESPalettes / 2); p++) {
				Combo_TilePalettePreview.Items.Add(p.ToString("X"));
				Combo_BlockSetPalette.Items.Add(p.ToString("X"));
			}

			// Setting Combo_BlockSetPalette here raises its change handler before any level
			// exists, which is why that handler returns early on a null level.
			Combo_TilePalettePreview.SelectedIndex = 0;
			Combo_BlockScreenPreview.SelectedIndex = 0;
			Combo_TileScreenPreview.SelectedIndex = 0;
			Combo_BlockSetPalette.SelectedIndex = 0;
		}
#endregion//Constructors


#region Forms
		//Hide instead of close
		private void BlockGraphicsEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close caused by the owner, the application or the system is let through so the
			// application can exit. Any other close only hides the form.
			if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown) {
				return;
			}
			e.Cancel = true;
			Visible = false;
		}

		//Block editor panels
		private void DBP_Blocks_Paint(object sender, PaintEventArgs e)
		{
			// Row i and column b give block b + i * 16 at pixel (b * 16, i * 16); for example
			// block 0x23 is drawn at (48, 32).
			for (int i = 0; i < 16; i++) {
				for (int b = 0; b < 16; b++) {
					if (b + i * 16 < Map.TotalBlocks) {
						e.Graphics.DrawImage(_currentLevel.GetBlockBitmap(Combo_BlockScreenPreview.SelectedIndex / Map.ScreensY,
													Combo_BlockScreenPreview.SelectedIndex % Map.ScreensY,
													(byte)(b + i * 16)),
												b * 16, i * 16);
					} else //Draw rectangles to signify unused blocks
					{
						// Cells past Map.TotalBlocks get a checkerboard fill; the brush is created
						// and disposed for each cell.
						using (TextureBrush unusedBrush = new TextureBrush(Gimmick.Properties.Resources.checkerboard))
							e.Graphics.FillRectangle(unusedBrush, b * 16, i * 16, 16, 16);
					}
				}
			}
		}

		//Tileset editor panels
		private void DBP_Tileset_Paint(object sender, PaintEventArgs e)
		{
			// The tileset is 16x 16tiles. So a 2:1 zoom would produce a 256x256 image
			using (Bitmap img = new Bitmap(DBP_Tileset.Width / 2, DBP_Tileset.Height / 2)) {
				// Tiles are drawn at 8 pixels into a half-size bitmap which is then stretched onto
				// the panel, so each tile covers 16 panel pixels and a click maps back by dividing
				// by 16.
				using (Graphics g = Graphics.FromImage(img)) {
					Byte u, v;
					for (u = 0; u < 16; u++) {
						for (v = 0; v < 16; v++) {
							// Normal view puts tile v + u * 16 at column v, row u; the alternate
							// view swaps the roles so tile numbers run down the columns.
							if (!_isAlternateTilesetView) {
								g.DrawImage(_currentLevel.LoadedTiles.GetTileBitmapBG(v + u * 16,
																		Combo_TilePalettePreview.SelectedIndex,
																		Combo_TileScreenPreview.SelectedIndex,
																		_currentLevel.LoadedPalette.GetSinglePalette(Combo_TilePalettePreview.SelectedIndex,
																													Combo_TileScreenPreview.SelectedIndex)),
															v * 8, u * 8);
							} else {
								g.DrawImage(_currentLevel.LoadedTiles.GetTileBitmapBG(u + v * 16,
																		Combo_TilePalettePreview.SelectedIndex,
																		Combo_TileScreenPreview.SelectedIndex,
																		_currentLevel.LoadedPalette.GetSinglePalette(Combo_TilePalettePreview.SelectedIndex,
																													Combo_TileScreenPreview.SelectedIndex)),
															v * 8, u * 8);
							}
						}
					}
					e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
					e.Graphics.DrawImage(img, 0, 0, DBP_Tileset.Width, DBP_Tileset.Height);
				}
			}
		}
		private void DBP_TilesetSelect_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			e.Graphics.DrawImage(_currentLevel.LoadedTiles.GetTileBitmapBG(_selectedTile,
																Combo_TilePalettePreview.SelectedIndex,
																Combo_TileScreenPreview.SelectedIndex,
																_currentLevel.LoadedPalette.GetSinglePalette(Combo_TilePalettePreview.SelectedIndex,
																											Combo_TileScreenPreview.SelectedIndex)),
													0, 0, DBP_TilesetSelect.Width, DBP_TilesetSelect.Height);
		}

		//Block select editor panels
		private void DBP_BlockSelect_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			e.Graphics.DrawImage(_currentLevel.GetBlockBitmap(Combo_BlockScreenPreview.SelectedIndex / Map.ScreensY,
													Combo_BlockScreenPreview.SelectedIndex % Map.ScreensY, _selectedBlock),
													0, 0, DBP_BlockSelect.Width, DBP_BlockSelect.Height);
		}
#endregion//Forms

		//Event handlers
#region Event handlers
		private void DBP_Tileset_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				_selectedTile = GetTilesetTile(e.Location);
				Label_TileSelect.Text = _selectedTile.ToString("X");
				DBP_TilesetSelect.Invalidate();
			} else if (e.Button == MouseButtons.Right) {
				_isAlternateTilesetView = !_isAlternateTilesetView;
				DBP_Tileset.Invalidate();
			}
		}
		/// <summary>
		/// Converts a panel point to a tile index matching the current view, e.g. (40, 20) gives 2
		/// + 16 = 0x12 in normal view and 1 + 32 = 0x21 in the alternate view.
		/// </summary>
		private byte GetTilesetTile(Point e) {
			if (!_isAlternateTilesetView) {
				return (byte)(e.X / 16 + (e.Y / 16 * 16));
			} else {
				return (byte)(e.Y / 16 + (e.X / 16 * 16));
			}
		}

		private void DBP_Blocks_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.X / 16 + (e.Y / 16 * 16) >= Map.TotalBlocks) {
				return;
			}//Block outside of block editor, do nothing
			if (e.Button == MouseButtons.Left) {
				_selectedBlock = (byte)(e.X / 16 + (e.Y / 16 * 16));
				// Setting the palette box to the block's stored attribute raises its change
				// handler when the index actually changes, which writes that attribute back and
				// clears the block's cache.
				Combo_BlockSetPalette.SelectedIndex = _currentLevel.LoadedMap.GetAttribute(_selectedBlock);
				Label_BlockSelect.Text = _selectedBlock.ToString("X");
				DBP_BlockSelect.Invalidate();
			}
		}
		private void DBP_BlockSelect_MouseDown(object sender, MouseEventArgs e)
		{
			// The 32x32 zoom splits into 16-pixel quarters numbered down each column: top-left 0,
			// bottom-left 1, top-right 2, bottom-right 3.
			int quarterBlock = ((e.X / 16) * 2) + (e.Y / 16);

			if (e.Button == MouseButtons.Left) {
				_selectedTile = _currentLevel.LoadedMap.BlockTiles[_selectedBlock][quarterBlock];
				Label_TileSelect.Text = _selectedTile.ToString("X");
				DBP_TilesetSelect.Invalidate();
			} else if (e.Button == MouseButtons.Right) {
				_currentLevel.LoadedMap.BlockTiles[_selectedBlock][quarterBlock] = _selectedTile;
				// The block's cached bitmaps are cleared for every screen so the next paint
				// rebuilds them with the new tile.
				_currentLevel.ClearBlockCacheAllScreens(_selectedBlock);
				DBP_Blocks.Invalidate();
				DBP_BlockSelect.Invalidate();
				//Update bigger image aswell
				InvalidateMain();
			}
		}

		private void Combo_TileScreenPreview_SelectedIndexChanged(object sender, EventArgs e)
		{
			DBP_Tileset.Invalidate();
			DBP_TilesetSelect.Invalidate();
		}
		private void Combo_TilePalettePreview_SelectedIndexChanged(object sender, EventArgs e)
		{
			DBP_Tileset.Invalidate();
			DBP_TilesetSelect.Invalidate();
		}

		private void Combo_BlockScreenPreview_SelectedIndexChanged(object sender, EventArgs e)
		{
			DBP_Blocks.Invalidate();
			DBP_BlockSelect.Invalidate();
		}
		//Block set palette
		private void Combo_BlockSetPalette_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_currentLevel == null) {
				return;
			}
			// The palette index is stored as the selected block's attribute; block bitmaps depend
			// on it, so the cache is cleared next.
			_currentLevel.LoadedMap.SetAttribute(_selectedBlock, (byte)Combo_BlockSetPalette.SelectedIndex);

			_currentLevel.ClearBlockCacheAllScreens(_selectedBlock);

			DBP_Blocks.Invalidate();
			DBP_BlockSelect.Invalidate();

			InvalidateMain();
		}

		//Label update on mouse over
		private void DBP_Tileset_MouseMove(object sender, MouseEventArgs e)
		{
			Label_TileHover.Text = GetTilesetTile(e.Location).ToString("X");
		}
		private void DBP_Blocks_MouseMove(object sender, MouseEventArgs e)
		{
			int block = e.X / 16 + (e.Y / 16 * 16);
			if (block >= Map.TotalBlocks) {
				return;
			}//Block outside of block editor, do nothing

			Label_BlockHover.Text = block.ToString("X");
		}

		//Clear on mouse leave
		private void DBP_Blocks_MouseLeave(object sender, EventArgs e)
		{
			Label_BlockHover.Text = "...";
		}
		private void DBP_Tileset_MouseLeave(object sender, EventArgs e)
		{
			Label_TileHover.Text = "...";
		}
#endregion

		/// <summary>
		/// Call main to invalidate images
		/// </summary>
		private void InvalidateMain()
		{
			((Main)this.Owner).InvalidateGraphicalForms();
		}

#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		//Remove designer when form closes
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		DoubleBufferPanel	DBP_Blocks;
		DoubleBufferPanel	DBP_Tileset;
		DoubleBufferPanel	DBP_BlockSelect;
		DoubleBufferPanel	DBP_TilesetSelect;
		GroupBox	groupBox1;
		GroupBox	groupBox2;
		ComboBox	Combo_BlockScreenPreview;
		Label	label3;
		Label	label1;
		ComboBox	Combo_TilePalettePreview;
		Label	label4;
		ComboBox	Combo_TileScreenPreview;
		Label	label2;
		ComboBox	Combo_BlockSetPalette;
		Label	Label_BlockSelect;
		Label	label5;
		Label	Label_BlockHover;
		Label	Label_BlockLabel;
		Label	Label_TileSelect;
		Label	label7;
		Label	Label_TileHover;
		Label	label9;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockGraphicsEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.Combo_BlockScreenPreview = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Combo_TileScreenPreview = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Combo_TilePalettePreview = new System.Windows.Forms.ComboBox();
			this.Combo_BlockSetPalette = new System.Windows.Forms.ComboBox();
			this.Label_BlockSelect = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Label_BlockHover = new System.Windows.Forms.Label();
			this.Label_BlockLabel = new System.Windows.Forms.Label();
			this.Label_TileSelect = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.Label_TileHover = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.DBP_Tileset = new DoubleBufferPanel();
			this.DBP_TilesetSelect = new DoubleBufferPanel();
			this.DBP_Blocks = new DoubleBufferPanel();
			this.DBP_BlockSelect = new DoubleBufferPanel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Label_BlockSelect);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.Label_BlockHover);
			this.groupBox1.Controls.Add(this.Label_BlockLabel);
			this.groupBox1.Controls.Add(this.Combo_BlockSetPalette);
			this.groupBox1.Controls.Add(this.Combo_BlockScreenPreview);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.DBP_Blocks);
			this.groupBox1.Controls.Add(this.DBP_BlockSelect);
			this.groupBox1.Location = new System.Drawing.Point(11, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 321);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Blocks";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Label_TileSelect);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.Label_TileHover);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.Combo_TilePalettePreview);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.Combo_TileScreenPreview);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.DBP_Tileset);
			this.groupBox2.Controls.Add(this.DBP_TilesetSelect);
			this.groupBox2.Location = new System.Drawing.Point(337, 9);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(320, 321);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Tileset";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 278);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Screen preview:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(99, 278);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Set palette:";
			// 
			// Combo_BlockScreenPreview
			// 
			this.Combo_BlockScreenPreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_BlockScreenPreview.FormattingEnabled = true;
			this.Combo_BlockScreenPreview.Location = new System.Drawing.Point(12, 294);
			this.Combo_BlockScreenPreview.Name = "Combo_BlockScreenPreview";
			this.Combo_BlockScreenPreview.Size = new System.Drawing.Size(81, 21);
			this.Combo_BlockScreenPreview.TabIndex = 6;
			this.Combo_BlockScreenPreview.SelectedIndexChanged += new System.EventHandler(this.Combo_BlockScreenPreview_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 278);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Screen preview:";
			// 
			// Combo_TileScreenPreview
			// 
			this.Combo_TileScreenPreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_TileScreenPreview.FormattingEnabled = true;
			this.Combo_TileScreenPreview.Location = new System.Drawing.Point(12, 294);
			this.Combo_TileScreenPreview.Name = "Combo_TileScreenPreview";
			this.Combo_TileScreenPreview.Size = new System.Drawing.Size(81, 21);
			this.Combo_TileScreenPreview.TabIndex = 7;
			this.Combo_TileScreenPreview.SelectedIndexChanged += new System.EventHandler(this.Combo_TileScreenPreview_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(99, 278);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(83, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Palette preview:";
			// 
			// Combo_TilePalettePreview
			// 
			this.Combo_TilePalettePreview.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_TilePalettePreview.FormattingEnabled = true;
			this.Combo_TilePalettePreview.Location = new System.Drawing.Point(102, 294);
			this.Combo_TilePalettePreview.Name = "Combo_TilePalettePreview";
			this.Combo_TilePalettePreview.Size = new System.Drawing.Size(81, 21);
			this.Combo_TilePalettePreview.TabIndex = 9;
			this.Combo_TilePalettePreview.SelectedIndexChanged += new System.EventHandler(this.Combo_TilePalettePreview_SelectedIndexChanged);
			// 
			// Combo_BlockSetPalette
			// 
			this.Combo_BlockSetPalette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo_BlockSetPalette.FormattingEnabled = true;
			this.Combo_BlockSetPalette.Location = new System.Drawing.Point(102, 294);
			this.Combo_BlockSetPalette.Name = "Combo_BlockSetPalette";
			this.Combo_BlockSetPalette.Size = new System.Drawing.Size(81, 21);
			this.Combo_BlockSetPalette.TabIndex = 10;
			this.Combo_BlockSetPalette.SelectedIndexChanged += new System.EventHandler(this.Combo_BlockSetPalette_SelectedIndexChanged);
			// 
			// Label_BlockSelect
			// 
			this.Label_BlockSelect.AutoSize = true;
			this.Label_BlockSelect.Location = new System.Drawing.Point(234, 297);
			this.Label_BlockSelect.Name = "Label_BlockSelect";
			this.Label_BlockSelect.Size = new System.Drawing.Size(16, 13);
			this.Label_BlockSelect.TabIndex = 14;
			this.Label_BlockSelect.Text = "...";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(234, 278);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(37, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Block:";
			// 
			// Label_BlockHover
			// 
			this.Label_BlockHover.AutoSize = true;
			this.Label_BlockHover.Location = new System.Drawing.Point(189, 297);
			this.Label_BlockHover.Name = "Label_BlockHover";
			this.Label_BlockHover.Size = new System.Drawing.Size(16, 13);
			this.Label_BlockHover.TabIndex = 12;
			this.Label_BlockHover.Text = "...";
			// 
			// Label_BlockLabel
			// 
			this.Label_BlockLabel.AutoSize = true;
			this.Label_BlockLabel.Location = new System.Drawing.Point(189, 278);
			this.Label_BlockLabel.Name = "Label_BlockLabel";
			this.Label_BlockLabel.Size = new System.Drawing.Size(39, 13);
			this.Label_BlockLabel.TabIndex = 11;
			this.Label_BlockLabel.Text = "Hover:";
			// 
			// Label_TileSelect
			// 
			this.Label_TileSelect.AutoSize = true;
			this.Label_TileSelect.Location = new System.Drawing.Point(234, 297);
			this.Label_TileSelect.Name = "Label_TileSelect";
			this.Label_TileSelect.Size = new System.Drawing.Size(16, 13);
			this.Label_TileSelect.TabIndex = 13;
			this.Label_TileSelect.Text = "...";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(234, 278);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(27, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "Tile:";
			// 
			// Label_TileHover
			// 
			this.Label_TileHover.AutoSize = true;
			this.Label_TileHover.Location = new System.Drawing.Point(189, 297);
			this.Label_TileHover.Name = "Label_TileHover";
			this.Label_TileHover.Size = new System.Drawing.Size(16, 13);
			this.Label_TileHover.TabIndex = 11;
			this.Label_TileHover.Text = "...";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(188, 278);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 13);
			this.label9.TabIndex = 10;
			this.label9.Text = "Hover:";
			// 
			// DBP_Tileset
			// 
			this.DBP_Tileset.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_Tileset.Location = new System.Drawing.Point(32, 19);
			this.DBP_Tileset.Name = "DBP_Tileset";
			this.DBP_Tileset.Size = new System.Drawing.Size(256, 256);
			this.DBP_Tileset.TabIndex = 1;
			this.DBP_Tileset.MouseLeave += new System.EventHandler(this.DBP_Tileset_MouseLeave);
			this.DBP_Tileset.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_Tileset_Paint);
			this.DBP_Tileset.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DBP_Tileset_MouseMove);
			this.DBP_Tileset.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DBP_Tileset_MouseDown);
			// 
			// DBP_TilesetSelect
			// 
			this.DBP_TilesetSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_TilesetSelect.Location = new System.Drawing.Point(282, 283);
			this.DBP_TilesetSelect.Name = "DBP_TilesetSelect";
			this.DBP_TilesetSelect.Size = new System.Drawing.Size(32, 32);
			this.DBP_TilesetSelect.TabIndex = 3;
			this.DBP_TilesetSelect.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_TilesetSelect_Paint);
			// 
			// DBP_Blocks
			// 
			this.DBP_Blocks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_Blocks.Location = new System.Drawing.Point(32, 19);
			this.DBP_Blocks.Name = "DBP_Blocks";
			this.DBP_Blocks.Size = new System.Drawing.Size(256, 256);
			this.DBP_Blocks.TabIndex = 0;
			this.DBP_Blocks.MouseLeave += new System.EventHandler(this.DBP_Blocks_MouseLeave);
			this.DBP_Blocks.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_Blocks_Paint);
			this.DBP_Blocks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DBP_Blocks_MouseMove);
			this.DBP_Blocks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DBP_Blocks_MouseDown);
			// 
			// DBP_BlockSelect
			// 
			this.DBP_BlockSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_BlockSelect.Location = new System.Drawing.Point(282, 283);
			this.DBP_BlockSelect.Name = "DBP_BlockSelect";
			this.DBP_BlockSelect.Size = new System.Drawing.Size(32, 32);
			this.DBP_BlockSelect.TabIndex = 2;
			this.DBP_BlockSelect.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_BlockSelect_Paint);
			this.DBP_BlockSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DBP_BlockSelect_MouseDown);
			// 
			// BlockGraphicsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(668, 338);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "BlockGraphicsEditor";
			this.Text = "Block graphics";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BlockGraphicsEditor_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
#endregion//Auto code

	}
}
