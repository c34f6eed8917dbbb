/*
 * Hosts the map of the opened ROM image's current level and keeps the editor windows pointed at
 * it. Loading a level builds a Level from the ROM bytes, hands it to the block graphics and
 * palette editors, and enables the menus, which are disabled until then. The map panel draws block
 * bitmaps, sprites, checkpoints and the yellow selection outline. A left click picks a sprite or
 * starts a dragged block selection, and also picks the screen whose scroll lock the side list
 * shows and edits. Edits stay in the Level until SaveChanges writes them into the ROM image, on
 * Save and before switching levels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Gimmick
{
    /// <summary>
    /// The main window: shows the open level's map and owns the three editor windows, which all
    /// work on the same level.
    /// </summary>
    public class Main : Form
    {
        #region Windows Forms Designer Generated Code

        private IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem MenuItem_File;
        private ToolStripMenuItem MenuItem_Open;
        private ToolStripMenuItem MenuItem_Save;
        private ToolStripMenuItem MenuItem_Exit;
        private ToolStripMenuItem MenuItem_Edit;
        private ToolStripMenuItem MenuItem_Copy;
        private ToolStripMenuItem MenuItem_Paste;
        private ToolStripMenuItem MenuItem_Level;
        private ToolStripMenuItem MenuItem_View;
        private ToolStripMenuItem MenuItem_BlockNumbers;
        private ToolStripMenuItem MenuItem_SpriteNumbers;
        private ToolStripMenuItem MenuItem_Animate;
        private ToolStripMenuItem MenuItem_Tools;
        private ToolStripMenuItem MenuItem_BlockGraphics;
        private ToolStripMenuItem MenuItem_Palettes;
        private ToolStripMenuItem MenuItem_SpriteProperties;
        private ToolStripMenuItem MenuItem_Import;
        private Panel Panel_Map;
        private DoubleBufferPanel DBP_Map;
        private Panel Panel_Side;
        private GroupBox groupBox1;
        private Label Label_Screen;
        private ComboBox Combo_ScreenScroll;
        private GroupBox groupBox2;
        private DoubleBufferPanel DBP_SpritePicture;
        private Timer Timer_Animate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.menuStrip1 = new MenuStrip();
            this.MenuItem_File = new ToolStripMenuItem();
            this.MenuItem_Open = new ToolStripMenuItem();
            this.MenuItem_Save = new ToolStripMenuItem();
            this.MenuItem_Exit = new ToolStripMenuItem();
            this.MenuItem_Edit = new ToolStripMenuItem();
            this.MenuItem_Copy = new ToolStripMenuItem();
            this.MenuItem_Paste = new ToolStripMenuItem();
            this.MenuItem_Level = new ToolStripMenuItem();
            this.MenuItem_View = new ToolStripMenuItem();
            this.MenuItem_BlockNumbers = new ToolStripMenuItem();
            this.MenuItem_SpriteNumbers = new ToolStripMenuItem();
            this.MenuItem_Animate = new ToolStripMenuItem();
            this.MenuItem_Tools = new ToolStripMenuItem();
            this.MenuItem_BlockGraphics = new ToolStripMenuItem();
            this.MenuItem_Palettes = new ToolStripMenuItem();
            this.MenuItem_SpriteProperties = new ToolStripMenuItem();
            this.MenuItem_Import = new ToolStripMenuItem();
            this.Panel_Map = new Panel();
            this.DBP_Map = new DoubleBufferPanel();
            this.Panel_Side = new Panel();
            this.groupBox1 = new GroupBox();
            this.Label_Screen = new Label();
            this.Combo_ScreenScroll = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.DBP_SpritePicture = new DoubleBufferPanel();
            this.Timer_Animate = new Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.Panel_Map.SuspendLayout();
            this.Panel_Side.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.MenuItem_File, this.MenuItem_Edit, this.MenuItem_Level, this.MenuItem_View, this.MenuItem_Tools });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // MenuItem_File
            // 
            this.MenuItem_File.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItem_Open, this.MenuItem_Save, this.MenuItem_Exit });
            this.MenuItem_File.Name = "MenuItem_File";
            this.MenuItem_File.Text = "&File";
            // 
            // MenuItem_Open
            // 
            this.MenuItem_Open.Name = "MenuItem_Open";
            this.MenuItem_Open.ShortcutKeys = Keys.Control | Keys.O;
            this.MenuItem_Open.Text = "&Open...";
            this.MenuItem_Open.Click += new EventHandler(this.MenuItem_Open_Click);
            // 
            // MenuItem_Save
            // 
            this.MenuItem_Save.Enabled = false;
            this.MenuItem_Save.Name = "MenuItem_Save";
            this.MenuItem_Save.ShortcutKeys = Keys.Control | Keys.S;
            this.MenuItem_Save.Text = "&Save";
            this.MenuItem_Save.Click += new EventHandler(this.MenuItem_Save_Click);
            // 
            // MenuItem_Exit
            // 
            this.MenuItem_Exit.Name = "MenuItem_Exit";
            this.MenuItem_Exit.Text = "E&xit";
            this.MenuItem_Exit.Click += new EventHandler(this.MenuItem_Exit_Click);
            // 
            // MenuItem_Edit
            // 
            this.MenuItem_Edit.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItem_Copy, this.MenuItem_Paste });
            this.MenuItem_Edit.Enabled = false;
            this.MenuItem_Edit.Name = "MenuItem_Edit";
            this.MenuItem_Edit.Text = "&Edit";
            // 
            // MenuItem_Copy
            // 
            this.MenuItem_Copy.Name = "MenuItem_Copy";
            this.MenuItem_Copy.ShortcutKeys = Keys.Control | Keys.C;
            this.MenuItem_Copy.Text = "&Copy blocks";
            this.MenuItem_Copy.Click += new EventHandler(this.MenuItem_Copy_Click);
            // 
            // MenuItem_Paste
            // 
            this.MenuItem_Paste.Name = "MenuItem_Paste";
            this.MenuItem_Paste.ShortcutKeys = Keys.Control | Keys.V;
            this.MenuItem_Paste.Text = "&Paste blocks";
            this.MenuItem_Paste.Click += new EventHandler(this.MenuItem_Paste_Click);
            // 
            // MenuItem_Level
            // 
            this.MenuItem_Level.Enabled = false;
            this.MenuItem_Level.Name = "MenuItem_Level";
            this.MenuItem_Level.Text = "&Level";
            // 
            // MenuItem_View
            // 
            this.MenuItem_View.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItem_BlockNumbers, this.MenuItem_SpriteNumbers, this.MenuItem_Animate });
            this.MenuItem_View.Enabled = false;
            this.MenuItem_View.Name = "MenuItem_View";
            this.MenuItem_View.Text = "&View";
            // 
            // MenuItem_BlockNumbers
            // 
            this.MenuItem_BlockNumbers.CheckOnClick = true;
            this.MenuItem_BlockNumbers.Name = "MenuItem_BlockNumbers";
            this.MenuItem_BlockNumbers.Text = "&Block numbers";
            this.MenuItem_BlockNumbers.CheckedChanged += new EventHandler(this.MenuItem_Numbers_CheckedChanged);
            // 
            // MenuItem_SpriteNumbers
            // 
            this.MenuItem_SpriteNumbers.CheckOnClick = true;
            this.MenuItem_SpriteNumbers.Name = "MenuItem_SpriteNumbers";
            this.MenuItem_SpriteNumbers.Text = "&Sprite numbers";
            this.MenuItem_SpriteNumbers.CheckedChanged += new EventHandler(this.MenuItem_Numbers_CheckedChanged);
            // 
            // MenuItem_Animate
            // 
            this.MenuItem_Animate.CheckOnClick = true;
            this.MenuItem_Animate.Name = "MenuItem_Animate";
            this.MenuItem_Animate.Text = "&Animate";
            this.MenuItem_Animate.CheckedChanged += new EventHandler(this.MenuItem_Animate_CheckedChanged);
            // 
            // MenuItem_Tools
            // 
            this.MenuItem_Tools.DropDownItems.AddRange(new ToolStripItem[] {
                this.MenuItem_BlockGraphics, this.MenuItem_Palettes, this.MenuItem_SpriteProperties, this.MenuItem_Import });
            this.MenuItem_Tools.Enabled = false;
            this.MenuItem_Tools.Name = "MenuItem_Tools";
            this.MenuItem_Tools.Text = "&Tools";
            // 
            // MenuItem_BlockGraphics
            // 
            this.MenuItem_BlockGraphics.Name = "MenuItem_BlockGraphics";
            this.MenuItem_BlockGraphics.Text = "&Block graphics";
            this.MenuItem_BlockGraphics.Click += new EventHandler(this.MenuItem_BlockGraphics_Click);
            // 
            // MenuItem_Palettes
            // 
            this.MenuItem_Palettes.Name = "MenuItem_Palettes";
            this.MenuItem_Palettes.Text = "&Palettes";
            this.MenuItem_Palettes.Click += new EventHandler(this.MenuItem_Palettes_Click);
            // 
            // MenuItem_SpriteProperties
            // 
            this.MenuItem_SpriteProperties.Name = "MenuItem_SpriteProperties";
            this.MenuItem_SpriteProperties.Text = "&Sprite properties";
            this.MenuItem_SpriteProperties.Click += new EventHandler(this.MenuItem_SpriteProperties_Click);
            // 
            // MenuItem_Import
            // 
            this.MenuItem_Import.Name = "MenuItem_Import";
            this.MenuItem_Import.Text = "&Import from level...";
            this.MenuItem_Import.Click += new EventHandler(this.MenuItem_Import_Click);
            // 
            // Panel_Map
            // 
            this.Panel_Map.AutoScroll = true;
            this.Panel_Map.Controls.Add(this.DBP_Map);
            this.Panel_Map.Dock = DockStyle.Fill;
            this.Panel_Map.Name = "Panel_Map";
            this.Panel_Map.TabIndex = 1;
            // 
            // DBP_Map
            // 
            this.DBP_Map.Location = new Point(0, 0);
            this.DBP_Map.Name = "DBP_Map";
            this.DBP_Map.Size = new Size(2048, 768);
            this.DBP_Map.TabIndex = 0;
            this.DBP_Map.Paint += new PaintEventHandler(this.DBP_Map_Paint);
            this.DBP_Map.MouseDown += new MouseEventHandler(this.DBP_Map_MouseDown);
            this.DBP_Map.MouseMove += new MouseEventHandler(this.DBP_Map_MouseMove);
            this.DBP_Map.MouseUp += new MouseEventHandler(this.DBP_Map_MouseUp);
            // 
            // Panel_Side
            // 
            this.Panel_Side.Controls.Add(this.groupBox2);
            this.Panel_Side.Controls.Add(this.groupBox1);
            this.Panel_Side.Dock = DockStyle.Right;
            this.Panel_Side.Name = "Panel_Side";
            this.Panel_Side.Size = new Size(180, 537);
            this.Panel_Side.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label_Screen);
            this.groupBox1.Controls.Add(this.Combo_ScreenScroll);
            this.groupBox1.Location = new Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(168, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scroll lock";
            // 
            // Label_Screen
            // 
            this.Label_Screen.AutoSize = true;
            this.Label_Screen.Location = new Point(6, 20);
            this.Label_Screen.Name = "Label_Screen";
            this.Label_Screen.Size = new Size(53, 13);
            this.Label_Screen.TabIndex = 0;
            this.Label_Screen.Text = "Screen: 0";
            // 
            // Combo_ScreenScroll
            // 
            this.Combo_ScreenScroll.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo_ScreenScroll.Enabled = false;
            this.Combo_ScreenScroll.FormattingEnabled = true;
            this.Combo_ScreenScroll.Location = new Point(6, 38);
            this.Combo_ScreenScroll.Name = "Combo_ScreenScroll";
            this.Combo_ScreenScroll.Size = new Size(156, 21);
            this.Combo_ScreenScroll.TabIndex = 1;
            this.Combo_ScreenScroll.SelectedIndexChanged += new EventHandler(this.Combo_ScreenScroll_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DBP_SpritePicture);
            this.groupBox2.Location = new Point(6, 82);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(168, 86);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sprite";
            // 
            // DBP_SpritePicture
            // 
            this.DBP_SpritePicture.BorderStyle = BorderStyle.FixedSingle;
            this.DBP_SpritePicture.Location = new Point(52, 20);
            this.DBP_SpritePicture.Name = "DBP_SpritePicture";
            this.DBP_SpritePicture.Size = new Size(58, 58);
            this.DBP_SpritePicture.TabIndex = 0;
            this.DBP_SpritePicture.Paint += new PaintEventHandler(this.DBP_SpritePicture_Paint);
            // 
            // Timer_Animate
            // 
            this.Timer_Animate.Interval = 200;
            this.Timer_Animate.Tick += new EventHandler(this.Timer_Animate_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 561);
            this.Controls.Add(this.Panel_Map);
            this.Controls.Add(this.Panel_Side);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Main";
            this.Text = "Level editor";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.Panel_Map.ResumeLayout(false);
            this.Panel_Side.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The side of a block on the map, in pixels. It turns mouse and clip pixels into block
        /// coordinates and back, and is also the size of a sprite's hit box.
        /// </summary>
        private const int _blockSize = 16;

        private ROM _rom = new ROM();
        /// <summary>
        /// This is null until the first ROM opens. Handlers reached only through menus that start
        /// disabled rely on LoadLevel having set it, while the paint and mouse-down handlers check
        /// for null themselves.
        /// </summary>
        private Level _currentLevel;
        private BlockGraphicsEditor _blockGraphicsEditor = new BlockGraphicsEditor();
        private PaletteEditor _paletteEditor = new PaletteEditor();
        private SpritePropertyEditor _spritePropertyEditor = new SpritePropertyEditor();

        /// <summary>
        /// The selected blocks, in blocks; empty when nothing is selected
        /// </summary>
        private Rectangle _selection;
        /// <summary>
        /// The block where the current drag began. The selection always spans from this block to
        /// the block under the mouse.
        /// </summary>
        private Point _dragStart;
        /// <summary>
        /// True from a left press on an empty part of the map until the mouse is released. Only
        /// during that time do mouse moves resize the selection.
        /// </summary>
        private bool _dragging;
        /// <summary>
        /// Holds the last copied area and its block numbers, row by row. Paste checks whether
        /// PasteBlocks is null to tell if anything has been copied yet.
        /// </summary>
        private BlockPasteInfo _copiedBlocks;
        /// <summary>
        /// A screen index counted down each column of screens first. It is not reset by LoadLevel,
        /// so ShowLevelParts reselects the same screen number in the new level.
        /// </summary>
        private int _selectedScreen;
        private Sprite _selectedSprite;

        internal ROM ROM { get { return _rom; } }
        internal Level CurrentLevel { get { return _currentLevel; } }

        public Main()
        {
            InitializeComponent();

            for (int l = 0; l < Level.TotalLevels; l++)
            {
                ToolStripMenuItem levelItem = new ToolStripMenuItem("Level " + (l + 1));
                levelItem.Name = "MenuItem_Level" + (l + 1);
                // The Tag holds the level number from 0. LoadLevel compares it to tick the current
                // level's item, and the click handler passes it on.
                levelItem.Tag = l;
                levelItem.Click += new EventHandler(this.MenuItem_LevelNumber_Click);
                this.MenuItem_Level.DropDownItems.Add(levelItem);
            }
            // The list's item order must match the scroll values, because the selected index is
            // stored as a screen's scroll byte and read back as the index.
            this.Combo_ScreenScroll.Items.AddRange(Scrolling.ScrollDescriptions);

            // the editors call back through their owner
            AddOwnedForm(_blockGraphicsEditor);
            AddOwnedForm(_paletteEditor);
            AddOwnedForm(_spritePropertyEditor);
        }

        /// <summary>
        /// Loads a level from the ROM image and hands it to the map and the editor windows
        /// </summary>
        internal void LoadLevel(int level)
        {
            // Builds a fresh Level from the ROM image, so edits not yet written into the image by
            // SaveChanges are not carried over. This is why switching levels saves first.
            _currentLevel = new Level(_rom.ROMStore, level);
            // Applies the View menu's current number settings to the new Level before anything
            // draws it.
            SetDrawModes();

            foreach (ToolStripMenuItem levelItem in MenuItem_Level.DropDownItems)
                levelItem.Checked = (int)levelItem.Tag == level;
            // These start disabled in the designer and stay enabled once any level has been
            // loaded.
            MenuItem_Save.Enabled = MenuItem_Edit.Enabled = MenuItem_Level.Enabled = true;
            MenuItem_View.Enabled = MenuItem_Tools.Enabled = Combo_ScreenScroll.Enabled = true;
            Text = "Level editor - level " + (level + 1);

            // The selection and the picked sprite belong to the previous level. They are cleared,
            // and the sprite editor's controls are disabled until a sprite is clicked again.
            _selection = Rectangle.Empty;
            _selectedSprite = null;
            _spritePropertyEditor.EnableEditorControls(false);
            ShowLevelParts();
        }

        /// <summary>
        /// Shows the current level's parts again after they were loaded or imported
        /// </summary>
        private void ShowLevelParts()
        {
            _blockGraphicsEditor.CurrentLevel = _currentLevel;
            _paletteEditor.CurrentLevel = _currentLevel;
            // Reselecting refreshes the scroll list from the level's scroll data, which an import
            // may have replaced. If the index changes, SelectedIndexChanged fires and only writes
            // back the value just read.
            SelectScreen(_selectedScreen);
            InvalidateGraphicalForms();
        }

        /// <summary>
        /// Repaints the level view and the open editor windows
        /// </summary>
        public void InvalidateGraphicalForms()
        {
            DBP_Map.Invalidate();
            DBP_SpritePicture.Invalidate();
            // Only owned forms that are visible are asked to repaint, along with their child
            // controls.
            foreach (Form editor in OwnedForms)
            {
                if (editor.Visible)
                    editor.Invalidate(true);
            }
        }

        /// <summary>
        /// Repaints the sprite's area of the level view
        /// </summary>
        public void InvalidateSprite(Sprite sprite)
        {
            // Sprite positions are in pixels, so only the sprite's 16x16 area is redrawn instead
            // of the whole map.
            DBP_Map.Invalidate(new Rectangle(sprite.X, sprite.Y, _blockSize, _blockSize));
            DBP_SpritePicture.Invalidate();
        }

        #region Menu

        private void MenuItem_Open_Click(object sender, EventArgs e)
        {
            // a rejected file leaves the open ROM and level as they were
            if (_rom.OpenROM())
                LoadLevel(0);
        }

        private void MenuItem_Save_Click(object sender, EventArgs e)
        {
            // The level's edits must be written into the ROM image before SaveROM writes the image
            // out.
            _currentLevel.SaveChanges(_rom.ROMStore);
            _rom.SaveROM();
        }

        private void MenuItem_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MenuItem_LevelNumber_Click(object sender, EventArgs e)
        {
            // keep the current level's edits in the ROM image before leaving it
            _currentLevel.SaveChanges(_rom.ROMStore);
            // sender is the clicked level item, and its Tag holds the level number from 0.
            LoadLevel((int)((ToolStripMenuItem)sender).Tag);
        }

        private void MenuItem_Copy_Click(object sender, EventArgs e)
        {
            if (_selection.IsEmpty)
                return;
            // Block numbers are stored row by row at index x + y * width. A 3x2 selection gives 6
            // bytes, with block (2,1) at index 5.
            byte[] blocks = new byte[_selection.Width * _selection.Height];
            for (int y = 0; y < _selection.Height; y++)
                for (int x = 0; x < _selection.Width; x++)
                    blocks[x + y * _selection.Width] = _currentLevel.LoadedMap.GetBlock(_selection.X + x, _selection.Y + y);
            _copiedBlocks = new BlockPasteInfo(_selection, blocks);
        }

        private void MenuItem_Paste_Click(object sender, EventArgs e)
        {
            // Pasting needs both a copy and a selection. The selection's top-left corner is the
            // target, and its size does not matter.
            if (_copiedBlocks.PasteBlocks == null || _selection.IsEmpty)
                return;
            // pasted at the selection's top-left corner, clipped to the level
            Rectangle copied = _copiedBlocks.PasteLocation;
            // The level size in blocks is screens times blocks per screen. Rows and columns past
            // the right or bottom edge are skipped, while the source index still uses the copied
            // width.
            int levelWidth = Map.ScreensX * Map.ScreenWidth;
            int levelHeight = Map.ScreensY * Map.ScreenHeight;
            for (int y = 0; y < copied.Height && _selection.Y + y < levelHeight; y++)
                for (int x = 0; x < copied.Width && _selection.X + x < levelWidth; x++)
                    _currentLevel.LoadedMap.SetBlock(_selection.X + x, _selection.Y + y, _copiedBlocks.PasteBlocks[x + y * copied.Width]);
            DBP_Map.Invalidate();
        }

        private void MenuItem_Numbers_CheckedChanged(object sender, EventArgs e)
        {
            SetDrawModes();
            InvalidateGraphicalForms();
        }

        /// <summary>
        /// Draws blocks and sprites as the View menu's number items say
        /// </summary>
        private void SetDrawModes()
        {
            _currentLevel.SetBlockDrawMode(MenuItem_BlockNumbers.Checked ? LevelDrawMode.Numbers : LevelDrawMode.TilesAndPalettes);
            _currentLevel.SetSpriteDrawMode(MenuItem_SpriteNumbers.Checked ? LevelDrawMode.Numbers : LevelDrawMode.TilesAndPalettes);
        }

        private void MenuItem_Animate_CheckedChanged(object sender, EventArgs e)
        {
            // The timer, set to 200 ms, runs only while Animate is checked.
            Timer_Animate.Enabled = MenuItem_Animate.Checked;
        }

        private void Timer_Animate_Tick(object sender, EventArgs e)
        {
            // Each tick steps the level's animated tile bank, then repaints every view that shows
            // tiles.
            _currentLevel.AdvanceAnimatingBank();
            InvalidateGraphicalForms();
        }

        private void MenuItem_BlockGraphics_Click(object sender, EventArgs e)
        {
            _blockGraphicsEditor.Show();
        }

        private void MenuItem_Palettes_Click(object sender, EventArgs e)
        {
            _paletteEditor.Show();
        }

        private void MenuItem_SpriteProperties_Click(object sender, EventArgs e)
        {
            _spritePropertyEditor.Show();
        }

        private void MenuItem_Import_Click(object sender, EventArgs e)
        {
            using (ImportLevelDialog importDialog = new ImportLevelDialog())
            {
                if (importDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // Only the parts whose boxes were ticked are taken from the source level in the
                // ROM image into the current Level.
                _currentLevel.MapSourceImport(_rom.ROMStore, importDialog.SourceLevel, importDialog.TileSettings, importDialog.Palettes,
                    importDialog.MapBlocks, importDialog.BlockBehaviour, importDialog.ScrollData, importDialog.CheckpointPositions, importDialog.LevelMusic);
            }
            // This is reached only after OK, and refreshes the editors, the scroll list and the
            // views with the imported parts.
            ShowLevelParts();
        }

        #endregion

        #region Map

        private void DBP_Map_Paint(object sender, PaintEventArgs e)
        {
            if (_currentLevel == null)
                return;

            // only the blocks inside the clip are drawn
            Rectangle clip = e.ClipRectangle;
            // Clip edges round outward to whole blocks and are capped at the level size. For a
            // clip from pixel 20 to 50 across, blocks 1 to 3 are drawn, since 20 / 16 = 1 and (50
            // + 15) / 16 = 4 is the exclusive end.
            int right = Math.Min((clip.Right + _blockSize - 1) / _blockSize, Map.ScreensX * Map.ScreenWidth);
            int bottom = Math.Min((clip.Bottom + _blockSize - 1) / _blockSize, Map.ScreensY * Map.ScreenHeight);
            for (int y = Math.Max(clip.Top / _blockSize, 0); y < bottom; y++)
                for (int x = Math.Max(clip.Left / _blockSize, 0); x < right; x++)
                    e.Graphics.DrawImage(_currentLevel.GetBlockBitmap(x, y), x * _blockSize, y * _blockSize);

            // Sprites and checkpoints are drawn after the blocks so that they lie on top of them.
            _currentLevel.DrawLevelSprites(e.Graphics);
            _currentLevel.DrawLevelCheckpoints(e.Graphics);

            if (!_selection.IsEmpty)
            {
                // DrawRectangle covers width + 1 pixels, so one is subtracted to keep the outline
                // inside the area. A 2x1 selection at block (3,4) is drawn from (48,64), 31 by 15
                // pixels.
                e.Graphics.DrawRectangle(Pens.Yellow, _selection.X * _blockSize, _selection.Y * _blockSize,
                    _selection.Width * _blockSize - 1, _selection.Height * _blockSize - 1);
            }
        }

        private void DBP_Map_MouseDown(object sender, MouseEventArgs e)
        {
            if (_currentLevel == null || e.Button != MouseButtons.Left)
                return;

            Point block = BlockAt(e.Location);
            // Screens are numbered down each column first. Block (x, y) lies in screen y /
            // ScreenHeight + (x / ScreenWidth) * ScreensY.
            SelectScreen(block.Y / Map.ScreenHeight + (block.X / Map.ScreenWidth) * Map.ScreensY);

            // a click on a sprite picks it, anywhere else starts a block selection
            Sprite sprite = SpriteAt(e.Location);
            if (sprite != null)
            {
                // A sprite click leaves the block selection as it is and does not start a drag.
                _selectedSprite = sprite;
                _spritePropertyEditor.Sprite = sprite;
                _spritePropertyEditor.EnableEditorControls(true);
                DBP_SpritePicture.Invalidate();
                return;
            }
            _dragStart = block;
            _dragging = true;
            SelectBlocks(block);
        }

        private void DBP_Map_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
                SelectBlocks(BlockAt(e.Location));
        }

        private void DBP_Map_MouseUp(object sender, MouseEventArgs e)
        {
            _dragging = false;
        }

        /// <summary>
        /// The block under a point of the map, kept inside the level
        /// </summary>
        private Point BlockAt(Point location)
        {
            // Clamping keeps a drag past the panel's edge, including negative mouse positions, on
            // a real block. Pixel X = 40 gives block 2, and pixel X = -20 gives block 0.
            return new Point(Math.Max(0, Math.Min(location.X / _blockSize, Map.ScreensX * Map.ScreenWidth - 1)),
                             Math.Max(0, Math.Min(location.Y / _blockSize, Map.ScreensY * Map.ScreenHeight - 1)));
        }

        /// <summary>
        /// The topmost sprite drawn under a point of the map, or null
        /// </summary>
        private Sprite SpriteAt(Point location)
        {
            Sprite[] sprites = _currentLevel.LoadedSprites.Sprites;
            // The search runs from the highest index down, so among overlapping sprites the
            // highest index wins. Only the first TotalLevelSprites entries are tried.
            for (int i = _currentLevel.LoadedSprites.TotalLevelSprites - 1; i >= 0; i--)
            {
                if (new Rectangle(sprites[i].X, sprites[i].Y, _blockSize, _blockSize).Contains(location))
                    return sprites[i];
            }
            return null;
        }

        /// <summary>
        /// Selects the blocks from the drag's start to the given block
        /// </summary>
        private void SelectBlocks(Point block)
        {
            // The old outline's area is invalidated before the rectangle changes and the new one
            // after, so a shrinking selection leaves no stale outline behind.
            InvalidateSelection();
            // The +1 makes both end blocks part of the selection whichever way the drag goes.
            // Dragging from (5,2) to (3,4) gives X 3, Y 2, width 3 and height 3.
            _selection = Rectangle.FromLTRB(Math.Min(_dragStart.X, block.X), Math.Min(_dragStart.Y, block.Y),
                                            Math.Max(_dragStart.X, block.X) + 1, Math.Max(_dragStart.Y, block.Y) + 1);
            InvalidateSelection();
        }

        private void InvalidateSelection()
        {
            DBP_Map.Invalidate(new Rectangle(_selection.X * _blockSize, _selection.Y * _blockSize,
                                             _selection.Width * _blockSize, _selection.Height * _blockSize));
        }

        #endregion

        #region Side panel

        /// <summary>
        /// Shows a screen's scroll lock in the list
        /// </summary>
        private void SelectScreen(int screen)
        {
            _selectedScreen = screen;
            // The screen number is shown in hexadecimal.
            Label_Screen.Text = "Screen: " + screen.ToString("X");
            // The scroll byte is used directly as the list index. It must be below the number of
            // ScrollDescriptions entries, or setting SelectedIndex throws.
            Combo_ScreenScroll.SelectedIndex = _currentLevel.LoadedScrolling.ScreenScroll[screen];
        }

        private void Combo_ScreenScroll_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen index as the screen's scroll byte. This also runs when
            // SelectScreen changes the index.
            _currentLevel.LoadedScrolling.ScreenScroll[_selectedScreen] = (byte)Combo_ScreenScroll.SelectedIndex;
        }

        private void DBP_SpritePicture_Paint(object sender, PaintEventArgs e)
        {
            if (_selectedSprite == null)
                return;
            // Nearest-neighbour sampling with a half-pixel offset keeps the sprite's pixels sharp
            // and aligned when it is scaled to 48x48. The image sits 5 pixels in from each side of
            // the 58-pixel box.
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            e.Graphics.DrawImage(_currentLevel.GetSpriteBitmap(_selectedSprite.Type), 5, 5, 48, 48);
        }

        #endregion
    }
}
