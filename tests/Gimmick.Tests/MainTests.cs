/*
 * Tests that open a generated ROM in the main window and drive it by menu-item clicks, control
 * values and handlers invoked through reflection, then check the drawn pixels, the ROM bytes in
 * memory and the saved file. Each test starts with Open, which writes a TestRom body behind a
 * 16-byte header, shows Main, opens that file and loads level 0. Saved-file offsets are therefore
 * body offsets plus 16. OnNextDialog has to be armed before the call that opens a modal window,
 * because that call does not return until the window closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Gimmick.Tests
{
    /// <summary>
    /// Drives the main window through its menus, controls and mouse events, as a user would
    /// </summary>
    public class MainTests
    {
        /// <summary>
        /// Returns a shown window with level 0 loaded; path receives the temp file, so later saves
        /// can be read back from disk.
        /// </summary>
        static Main Open(byte[] body, out string path)
        {
            path = TestRom.WriteFile(body);
            Main main = new Main();
            main.Show();
            // what File > Open does with the file its dialog picked
            Assert.True(main.ROM.OpenROM(path));
            main.LoadLevel(0);
            return main;
        }

        /// <summary>
        /// Searches all nested children; Single throws on zero or several matches, so a renamed or
        /// duplicated control fails the test.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Looks only one level below each top menu; every item with the name is clicked, and a
        /// name with no match does nothing.
        /// </summary>
        static void Click(Main main, string name)
        {
            foreach (ToolStripMenuItem menu in main.MainMenuStrip.Items)
                foreach (ToolStripItem item in menu.DropDownItems)
                    if (item.Name == name)
                        item.PerformClick();
        }

        /// <summary>
        /// Invokes a protected Control handler such as OnMouseDown directly with a single left
        /// click at x, y, so no real cursor or focus is needed.
        /// </summary>
        static void Mouse(Control control, string method, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Bitmap coordinates match the control's own coordinates, so map pixels are found as block
        /// * 16 plus an offset within the block.
        /// </summary>
        static Bitmap Picture(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>
        /// Runs the action on the next modal window once it is open
        /// </summary>
        static void OnNextDialog(Action<Form> action)
        {
            // The Windows Forms timer ticks on the UI thread, so it keeps firing while the modal
            // window's loop runs; it polls every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Stopping before the action makes it run once, even if the action itself opens
                // another modal window.
                timer.Stop();
                action(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Raises the form's closing event for the reason; true when the close was cancelled
        /// </summary>
        static bool Closing(Form form, CloseReason reason)
        {
            // Cancel starts false, so a true result means a closing handler set it.
            FormClosingEventArgs args = new FormClosingEventArgs(reason, false);
            typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { args });
            return args.Cancel;
        }

        /// <summary>
        /// Throws unless exactly one owned window has the type.
        /// </summary>
        static T Editor<T>(Main main) where T : Form
        {
            return main.OwnedForms.OfType<T>().Single();
        }

        [Fact]
        public void OpenShowsLevelOneAndABadFileChangesNothing()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            Assert.Equal(0, main.CurrentLevel.LevelID);
            // Holds the array reference so the failed open can be shown not to replace it.
            byte[] store = main.ROM.ROMStore;

            string bad = Path.GetTempFileName();
            File.WriteAllBytes(bad, new byte[100]);
            string caption = null;
            // Armed first, because OpenROM blocks while its error window is up.
            OnNextDialog(dialog => { caption = dialog.Text; dialog.Close(); });
            Assert.False(main.ROM.OpenROM(bad));
            Assert.Equal("Error", caption);
            Assert.Same(store, main.ROM.ROMStore);

            // a later save still writes the ROM that is open
            Find<ComboBox>(main, "Combo_ScreenScroll").SelectedIndex = 3;
            Click(main, "MenuItem_Save");
            // The bad file is untouched, and the save goes to the ROM that opened successfully.
            Assert.Equal(new byte[100], File.ReadAllBytes(bad));
            // Scroll index 3 sits in the top two bits, so level 0's screen 0 byte changes from the
            // fixture's 0x15 to 0xD5.
            Assert.Equal(0xC0, File.ReadAllBytes(path)[16 + 0x1BE0] & 0xC0);
        }

        [Fact]
        public void PickingALevelKeepsTheEditsThenShowsTheLevel()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            main.CurrentLevel.LoadedMap.SetBlock(0, 0, 0x42);
            Click(main, "MenuItem_Level3");

            Assert.Equal(2, main.CurrentLevel.LevelID);
            // Level 0's map starts at body offset 0, so block 0,0 is byte 0 and the edit reaches
            // the ROM when the level changes.
            Assert.Equal(0x42, main.ROM.ROMStore[0]);
            Click(main, "MenuItem_Level1");
            // Coming back reloads the level from the ROM, and the edit is still there.
            Assert.Equal(0x42, main.CurrentLevel.LoadedMap.GetBlock(0, 0));
        }

        [Fact]
        public void MapShowsBlocksSpritesAndCheckpoints()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            Bitmap map = Picture(Find<DoubleBufferPanel>(main, "DBP_Map"));
            Level level = main.CurrentLevel;

            // block x 70, y 30 and its top-right tile
            Assert.Equal(level.GetBlockBitmap(70, 30).GetPixel(12, 2).ToArgb(), map.GetPixel(70 * 16 + 12, 30 * 16 + 2).ToArgb());
            // Level 0's sprite 0 sits at 0x30, 0x50 in the fixture; this is pixel 2, 12 inside it.
            Assert.Equal(level.LoadedPalette.GetSinglePalette(4, 0)[1].ToArgb(), map.GetPixel(0x30 + 2, 0x50 + 12).ToArgb());
            // Fixture checkpoint 2 of level 0 is at 0x100 * 2 + 0x20, 0x40 * 2 + 0x10, which is
            // 0x220, 0x90; this checks the bottom-right pixel of its 16 x 16 marker.
            Assert.Equal(Color.Purple.ToArgb(), map.GetPixel(0x220 + 15, 0x90 + 15).ToArgb());
        }

        [Fact]
        public void ViewMenuSwitchesNumbersAndAnimation()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            DoubleBufferPanel panel = Find<DoubleBufferPanel>(main, "DBP_Map");

            Click(main, "MenuItem_BlockNumbers");
            // With block numbers on, block 5,5's bottom-right pixel is green.
            Assert.Equal(Color.Green.ToArgb(), Picture(panel).GetPixel(5 * 16 + 15, 5 * 16 + 15).ToArgb());
            Click(main, "MenuItem_SpriteNumbers");
            Assert.Equal(Color.Red.ToArgb(), Picture(panel).GetPixel(0x30 + 15, 0x50 + 15).ToArgb());
            // A second click turns block numbers off again.
            Click(main, "MenuItem_BlockNumbers");
            Assert.NotEqual(Color.Green.ToArgb(), Picture(panel).GetPixel(5 * 16 + 15, 5 * 16 + 15).ToArgb());

            Click(main, "MenuItem_Animate");
            // Waits up to three seconds, pumping messages so the animation timer can tick.
            DateTime end = DateTime.Now.AddSeconds(3);
            while (main.CurrentLevel.LoadedTiles.CHRAnimationIndex == 0 && DateTime.Now < end)
                Application.DoEvents();
            Assert.NotEqual(0, main.CurrentLevel.LoadedTiles.CHRAnimationIndex);
        }

        [Fact]
        public void EditorWindowsWorkOnTheShownLevelAndRepaintTheMap()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            Click(main, "MenuItem_Palettes");
            PaletteEditor palettes = Editor<PaletteEditor>(main);
            Assert.True(palettes.Visible);

            Click(main, "MenuItem_Level2");
            // The Level2 item loads level index 1, and the editor's list follows it.
            Assert.Equal("0 [4]", Find<ComboBox>(palettes, "ScreenCombo_PaletteIndex").Items[0]);

            // level 2's screen 0 uses slot 1; point that slot at game palette 0x1F
            Find<ComboBox>(palettes, "LevelCombo_PaletteIndex").SelectedIndex = 1;
            Find<ComboBox>(palettes, "LevelCombo_Palette").SelectedIndex = 0x1F;
            Level level = main.CurrentLevel;
            // Pixel 2,2 is in block 0,0, whose top-left fixture tile is solid colour 1. Game
            // palette 0x1F holds NES colours 0x1F + i, so colour attribute * 4 + 1 is looked up,
            // wrapped to 64 entries.
            Color expected = level.LoadedPalette.NESColors[(0x1F + level.LoadedMap.GetAttribute(level.LoadedMap.GetBlock(0, 0)) * 4 + 1) & 0x3F];
            Assert.Equal(expected.ToArgb(), Picture(Find<DoubleBufferPanel>(main, "DBP_Map")).GetPixel(2, 2).ToArgb());
        }

        [Fact]
        public void EditorWindowsHideWhenClosedButLetTheApplicationEnd()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            Click(main, "MenuItem_BlockGraphics");
            Click(main, "MenuItem_Palettes");
            Click(main, "MenuItem_SpriteProperties");
            Assert.Equal(3, main.OwnedForms.Length);
            foreach (Form editor in main.OwnedForms)
            {
                // Closing by the user is cancelled and only hides the editor; closes for other
                // reasons go through.
                Assert.True(Closing(editor, CloseReason.UserClosing));
                Assert.False(editor.Visible);
                Assert.False(Closing(editor, CloseReason.ApplicationExitCall));
                Assert.False(Closing(editor, CloseReason.WindowsShutDown));
            }
        }

        [Fact]
        public void ClickingASpriteShowsItAndItsEditsMoveIt()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            DoubleBufferPanel panel = Find<DoubleBufferPanel>(main, "DBP_Map");
            SpritePropertyEditor editor = Editor<SpritePropertyEditor>(main);
            NumericUpDown x = Find<NumericUpDown>(editor, "Spin_XPos");

            // A click inside sprite 0 selects it and fills the editor.
            Mouse(panel, "OnMouseDown", 0x30 + 4, 0x50 + 4);
            Assert.Equal(0x30, x.Value);
            Assert.True(x.Enabled);

            // Moving the sprite through the editor updates the sprite and repaints it at its new
            // x.
            x.Value = 0x400;
            Sprite sprite = main.CurrentLevel.LoadedSprites.Sprites[0];
            Assert.Equal(0x400, sprite.X);
            Assert.Equal(main.CurrentLevel.LoadedPalette.GetSinglePalette(4, 16)[1].ToArgb(), Picture(panel).GetPixel(0x400 + 2, 0x50 + 12).ToArgb());
        }

        [Fact]
        public void SaveWritesTheBodyBehindTheHeader()
        {
            string path;
            byte[] body = TestRom.Build();
            Main main = Open(body, out path);
            byte[] before = File.ReadAllBytes(path);
            main.CurrentLevel.LoadedSprites.Sprites[1].Group = 0x99;
            Click(main, "MenuItem_Save");

            byte[] after = File.ReadAllBytes(path);
            Assert.Equal(before.Take(16), after.Take(16));
            // The body offset is 0x3D000 for level 0's list, plus 1 count byte, plus 9 for record
            // 1, plus field 5, where the fixture holds 0x21.
            Assert.Equal(0x99, after[16 + 0x3D000 + 1 + 9 + 5]);
            // The save changes exactly one byte in the whole file.
            Assert.Equal(1, after.Where((b, i) => b != before[i]).Count());
            // Skip removes the header, because Open adds its own.
            Main reopened = Open(after.Skip(16).ToArray(), out path);
            Assert.Equal(0x99, reopened.CurrentLevel.LoadedSprites.Sprites[1].Group);
        }

        [Fact]
        public void DraggedBlocksAreCopiedAndPastedClippedToTheLevel()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            DoubleBufferPanel panel = Find<DoubleBufferPanel>(main, "DBP_Map");
            Map map = main.CurrentLevel.LoadedMap;
            byte[] source = { map.GetBlock(3, 4), map.GetBlock(4, 4), map.GetBlock(3, 5), map.GetBlock(4, 5) };

            // The drag goes from block 5,6 back to 3,4, so the selection's top-left corner is
            // block 3,4.
            Mouse(panel, "OnMouseDown", 5 * 16 + 1, 6 * 16 + 1);
            Mouse(panel, "OnMouseMove", 3 * 16 + 1, 4 * 16 + 1);
            Mouse(panel, "OnMouseUp", 3 * 16 + 1, 4 * 16 + 1);
            Click(main, "MenuItem_Copy");
            // The 128 x 48 fixture map leaves room for only two columns and two rows from block
            // 126,46, so only that corner of the selection is compared.
            Mouse(panel, "OnMouseDown", 126 * 16, 46 * 16);
            Mouse(panel, "OnMouseUp", 126 * 16, 46 * 16);
            Click(main, "MenuItem_Paste");

            Assert.Equal(source, new[] { map.GetBlock(126, 46), map.GetBlock(127, 46), map.GetBlock(126, 47), map.GetBlock(127, 47) });
        }

        [Fact]
        public void ScrollLockListShowsAndSetsTheClickedScreen()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            ComboBox scroll = Find<ComboBox>(main, "Combo_ScreenScroll");
            Assert.Equal(Scrolling.ScrollDescriptions, scroll.Items.Cast<string>());

            // screen 5 is screen column 1, row 1
            Mouse(Find<DoubleBufferPanel>(main, "DBP_Map"), "OnMouseDown", 264, 200);
            // The fixture scroll byte for screen 5 of level 0 has (5 & 3) = 1 in its top bits.
            Assert.Equal(1, scroll.SelectedIndex);
            scroll.SelectedIndex = 2;
            Click(main, "MenuItem_Save");
            // Index 2 in the top bits turns 0x55 into 0x95.
            Assert.Equal(0x95, File.ReadAllBytes(path)[16 + 0x1BE0 + 5]);
        }

        [Fact]
        public void ImportTakesTheTickedPartsFromTheChosenLevel()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            OnNextDialog(dialog =>
            {
                // Level index 4, with only the map part ticked.
                Find<ComboBox>(dialog, "Combo_Level").SelectedIndex = 4;
                Find<CheckBox>(dialog, "Check_Map").Checked = true;
                Find<Button>(dialog, "Button_OK").PerformClick();
            });
            Click(main, "MenuItem_Import");

            // A level read fresh from the ROM at index 4 gives the expected blocks.
            Level other = new Level(main.ROM.ROMStore, 4);
            Assert.Equal(other.LoadedMap.GetBlock(9, 9), main.CurrentLevel.LoadedMap.GetBlock(9, 9));
            Assert.Equal(0, main.CurrentLevel.LoadedScrolling.ScreenScroll[0]);
            Click(main, "MenuItem_Save");
            // Level 4's map bank starts at body offset 4 * 0x2000; after the save, level 0's map
            // bytes match it.
            Assert.Equal(File.ReadAllBytes(path).Skip(16 + 0x8000).Take(0x1800), File.ReadAllBytes(path).Skip(16).Take(0x1800));
        }

        [Fact]
        public void SelectedSpritesPictureIsShownBesideTheMap()
        {
            string path;
            Main main = Open(TestRom.Build(), out path);
            Mouse(Find<DoubleBufferPanel>(main, "DBP_Map"), "OnMouseDown", 0x30 + 4, 0x50 + 4);

            // the 16 x 16 picture is drawn three times larger at 5, 5: tile 1 is bottom-left
            Bitmap picture = Picture(Find<DoubleBufferPanel>(main, "DBP_SpritePicture"));
            // Tile 1 starts 24 pixels down the drawn picture, and offset 6 is source pixel 2.
            Assert.Equal(main.CurrentLevel.LoadedPalette.GetSinglePalette(4, 0)[1].ToArgb(), picture.GetPixel(5 + 6, 5 + 24 + 6).ToArgb());
        }
    }
}
