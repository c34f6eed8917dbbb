/*
 * Lets the user edit a level's palette mapping at three levels: each screen picks one of the
 * level's palettes, each level palette points at a game-wide palette, and each game palette entry
 * holds an NES color index. Combo boxes choose what is edited, and their SelectedIndexChanged
 * handlers write straight into _currentLevel.LoadedPalette, call the level's UpdateFromPalettes
 * and ask the owning Main form to redraw. When the code changes combo selections itself, it wraps
 * the change in _supressEvents so the handlers do not write those values back. CurrentLevel must
 * be set before any panel paints, because every paint handler reads the loaded palette.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gimmick {
	public partial class PaletteEditor : Form {
		private Level _currentLevel;
		/// <summary>
		/// Starts true so the selections made in the constructor do not reach the edit handlers.
		/// Each helper below sets it back to false when it finishes.
		/// </summary>
		private bool   _supressEvents = true;
		/// <summary>
		/// NES color index picked from either panel (0 to 63 when picked from the NES panel).
		/// Right-clicking the game palette writes it into an entry.
		/// </summary>
		private int    _selectedColor;

		public PaletteEditor() {
			InitializeComponent();
			// screens
			for(int s = 0; s < Map.ScreensTotal; s++) {
				ScreenCombo_Screens.Items.Add(s.ToString("X"));
			}
			ScreenCombo_Screens.SelectedIndex = 0;
			// level palette
			for(int l = 0; l < Palette.PalettesPerLevel; l++) {
				LevelCombo_PaletteIndex.Items.Add(l.ToString("X"));
			}
			LevelCombo_PaletteIndex.SelectedIndex = 0;
			// global palette
			for(int g = 0; g < Palette.TotalPalettes; g++) {
				GameCombo_Palette.Items.Add(g.ToString("X"));
			}
			GameCombo_Palette.SelectedIndex = 0;
		}

		/// <summary>
		///     The loaded level.
		/// </summary>
		public Level CurrentLevel {
			// The labels are rebuilt and the game-palette list is filled before any selection is
			// set. SetLevelComboGamePalette selects an item in LevelCombo_Palette, and setting
			// SelectedIndex on an empty list throws ArgumentOutOfRangeException.
			set {
				_currentLevel = value;
				PopulateScreenPaletteSelect();
				PopulateLevelGamePalette();
				SetScreenComboLevelPalette();
				SetLevelComboGamePalette();
				DBP_GamePalette.Invalidate();
			}
		}

		/// <summary>
		/// Closing only hides the window, so the same instance can be shown again. It is disposed
		/// only when the owner form closes, or the application or the system ends.
		/// </summary>
		private void PaletteEditor_FormClosing(object sender, FormClosingEventArgs e) {
			if(e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown) {
				return;
			}
			e.Cancel = true;
			Visible = false;
		}

		private void PaletteEditor_Shown(object sender, EventArgs e) {
			// force trigger
			_supressEvents = true;
			// SelectedIndexChanged fires only if the index really changes. Ending with false is
			// what lets later user edits through.
			ScreenCombo_Screens.SelectedIndex = 0;
			_supressEvents = false;
		}

		private void PopulateScreenPaletteSelect() {
			_supressEvents = true;
			// Keeps the current choice across the rebuild. On the first call the list is empty and
			// index is -1, which SelectedIndex accepts. A label such as "2 [1A]" means level
			// palette 2 points at game palette 0x1A.
			int index = ScreenCombo_PaletteIndex.SelectedIndex;
			ScreenCombo_PaletteIndex.Items.Clear();
			for(int l = 0; l < Palette.PalettesPerLevel; l++) {
				ScreenCombo_PaletteIndex.Items.Add(l.ToString("X") + " [" + _currentLevel.LoadedPalette.LevelIndexes[l].ToString("X") + "]");
			}
			ScreenCombo_PaletteIndex.SelectedIndex = index;
			_supressEvents = false;
		}

		/// <summary>
		/// This handler only shows the chosen screen's palette index and writes nothing, so it does
		/// not check _supressEvents.
		/// </summary>
		private void ScreenCombo_Screens_SelectedIndexChanged(object sender, EventArgs e) {
			if(_currentLevel == null) {
				return;
			}
			SetScreenComboLevelPalette();
		}

		private void ScreenCombo_PaletteIndex_SelectedIndexChanged(object sender, EventArgs e) {
			if(_currentLevel == null || _supressEvents) {
				return;
			}
			// Stores the screen's palette choice and then passes only that screen's index to
			// UpdateFromPalettes.
			_currentLevel.LoadedPalette.ScreenIndexes[ScreenCombo_Screens.SelectedIndex] = (byte)ScreenCombo_PaletteIndex.SelectedIndex;
			_currentLevel.UpdateFromPalettes(ScreenCombo_Screens.SelectedIndex);
			InvalidateMain();
		}

		private void SetScreenComboLevelPalette() {
			_supressEvents = true;
			ScreenCombo_PaletteIndex.SelectedIndex = _currentLevel.LoadedPalette.ScreenIndexes[ScreenCombo_Screens.SelectedIndex];
			_supressEvents = false;
		}

		private void SetLevelComboGamePalette() {
			_supressEvents = true;
			LevelCombo_Palette.SelectedIndex = _currentLevel.LoadedPalette.LevelIndexes[LevelCombo_PaletteIndex.SelectedIndex];
			_supressEvents = false;
		}

		private void PopulateLevelGamePalette() {
			_supressEvents = true;
			LevelCombo_Palette.Items.Clear();
			for(int p = 0; p < Palette.TotalPalettes; p++) {
				LevelCombo_Palette.Items.Add(p.ToString("X"));
			}
			_supressEvents = false;
		}

		private void LevelCombo_Palette_SelectedIndexChanged(object sender, EventArgs e) {
			if(_supressEvents) {
				return;
			}
			_currentLevel.LoadedPalette.LevelIndexes[LevelCombo_PaletteIndex.SelectedIndex] = (byte)LevelCombo_Palette.SelectedIndex;
			// A level-palette change uses the parameterless UpdateFromPalettes. The screen tab
			// labels are rebuilt because they show each level palette's game palette.
			_currentLevel.UpdateFromPalettes();
			PopulateScreenPaletteSelect();
			InvalidateMain();
		}

		private void LevelCombo_PaletteIndex_SelectedIndexChanged(object sender, EventArgs e) {
			if(_supressEvents) {
				return;
			}
			SetLevelComboGamePalette();
		}

		private void GameCombo_Palette_SelectedIndexChanged(object sender, EventArgs e) {
			DBP_GamePalette.Invalidate();
		}

		private void DBP_GamePalette_Paint(object sender, PaintEventArgs e) {
			// Draws the 32 entries of the chosen game palette as two rows of sixteen 16-pixel
			// cells. This layout must match the index formula in DBP_GamePalette_MouseDown.
			Color[] paletteColors = _currentLevel.LoadedPalette.GetGamePaletteColorArray(GameCombo_Palette.SelectedIndex);
			for(int pY = 0; pY < 2; pY++) {
				for(int pX = 0; pX < 16; pX++) {
					using(SolidBrush brush = new SolidBrush(paletteColors[pX + pY * 16])) {
						e.Graphics.FillRectangle(brush, pX * 16, pY * 16, 16, 16);
					}
				}
			}
		}

		private void DBP_NESPalette_Paint(object sender, PaintEventArgs e) {
			// 64 NES colors in four rows of 16, with the same cell size used by
			// DBP_NESPalette_MouseDown.
			for(int pY = 0; pY < 4; pY++) {
				for(int pX = 0; pX < 16; pX++) {
					using(SolidBrush brush = new SolidBrush(_currentLevel.LoadedPalette.NESColors[pX + pY * 16])) {
						e.Graphics.FillRectangle(brush, pX * 16, pY * 16, 16, 16);
					}
				}
			}
		}

		private void DBP_GamePalette_MouseDown(object sender, MouseEventArgs e) {
			// Maps a click to its cell. A click at (40, 20) gives 40/16 + (20/16)*16 = 2 + 16 =
			// 18.
			int index = e.X / 16 + e.Y / 16 * 16;
			if(e.Button == MouseButtons.Left) {
				_selectedColor = _currentLevel.LoadedPalette.GlobalPalettes[GameCombo_Palette.SelectedIndex][index];
				DBP_Selected.Invalidate();
				return;
			}
			if(e.Button == MouseButtons.Right) {
				// Entries at multiples of four (0, 4, … 28) are written together, so editing one
				// of them sets all eight to the same color. Any other entry changes on its own.
				if(index % 4 == 0) {
					for(int i = 0; i < 8; i++) {
						_currentLevel.LoadedPalette.GlobalPalettes[GameCombo_Palette.SelectedIndex][i * 4] = (byte)_selectedColor;
					}
				} else {
					_currentLevel.LoadedPalette.GlobalPalettes[GameCombo_Palette.SelectedIndex][index] = (byte)_selectedColor;
				}
				_currentLevel.UpdateFromPalettes();
				// Refresh repaints the panel at once instead of waiting for the next paint
				// message.
				DBP_GamePalette.Refresh();
				InvalidateMain();
			}
		}

		private void DBP_NESPalette_MouseDown(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				_selectedColor = e.X / 16 + e.Y / 16 * 16;
				DBP_Selected.Invalidate();
			}
		}

		private void DBP_Selected_Paint(object sender, PaintEventArgs e) {
			e.Graphics.Clear(_currentLevel.LoadedPalette.NESColors[_selectedColor]);
		}

		private void InvalidateMain() {
			((Main)Owner).InvalidateGraphicalForms();
		}
	}
}
