namespace Gimmick {
	partial class PaletteEditor {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaletteEditor));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.TabPage_Screens = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ScreenCombo_PaletteIndex = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ScreenCombo_Screens = new System.Windows.Forms.ComboBox();
			this.TabPage_Level = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.LevelCombo_Palette = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.LevelCombo_PaletteIndex = new System.Windows.Forms.ComboBox();
			this.TabPage_Game = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.GameCombo_Palette = new System.Windows.Forms.ComboBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.DBP_Selected = new Gimmick.DoubleBufferPanel();
			this.DBP_GamePalette = new Gimmick.DoubleBufferPanel();
			this.DBP_NESPalette = new Gimmick.DoubleBufferPanel();
			this.tabControl1.SuspendLayout();
			this.TabPage_Screens.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.TabPage_Level.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.TabPage_Game.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.TabPage_Screens);
			this.tabControl1.Controls.Add(this.TabPage_Level);
			this.tabControl1.Controls.Add(this.TabPage_Game);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(319, 234);
			this.tabControl1.TabIndex = 0;
			// 
			// TabPage_Screens
			// 
			this.TabPage_Screens.Controls.Add(this.groupBox2);
			this.TabPage_Screens.Controls.Add(this.groupBox1);
			this.TabPage_Screens.Location = new System.Drawing.Point(4, 22);
			this.TabPage_Screens.Name = "TabPage_Screens";
			this.TabPage_Screens.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage_Screens.Size = new System.Drawing.Size(311, 208);
			this.TabPage_Screens.TabIndex = 0;
			this.TabPage_Screens.Text = "Screens";
			this.TabPage_Screens.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ScreenCombo_PaletteIndex);
			this.groupBox2.Location = new System.Drawing.Point(158, 70);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(84, 68);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Palette index";
			// 
			// ScreenCombo_PaletteIndex
			// 
			this.ScreenCombo_PaletteIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ScreenCombo_PaletteIndex.FormattingEnabled = true;
			this.ScreenCombo_PaletteIndex.Location = new System.Drawing.Point(6, 32);
			this.ScreenCombo_PaletteIndex.Name = "ScreenCombo_PaletteIndex";
			this.ScreenCombo_PaletteIndex.Size = new System.Drawing.Size(72, 21);
			this.ScreenCombo_PaletteIndex.TabIndex = 2;
			this.ScreenCombo_PaletteIndex.SelectedIndexChanged += new System.EventHandler(this.ScreenCombo_PaletteIndex_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ScreenCombo_Screens);
			this.groupBox1.Location = new System.Drawing.Point(68, 70);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(84, 68);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Screen";
			// 
			// ScreenCombo_Screens
			// 
			this.ScreenCombo_Screens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ScreenCombo_Screens.FormattingEnabled = true;
			this.ScreenCombo_Screens.Location = new System.Drawing.Point(6, 32);
			this.ScreenCombo_Screens.Name = "ScreenCombo_Screens";
			this.ScreenCombo_Screens.Size = new System.Drawing.Size(72, 21);
			this.ScreenCombo_Screens.TabIndex = 0;
			this.ScreenCombo_Screens.SelectedIndexChanged += new System.EventHandler(this.ScreenCombo_Screens_SelectedIndexChanged);
			// 
			// TabPage_Level
			// 
			this.TabPage_Level.Controls.Add(this.groupBox3);
			this.TabPage_Level.Controls.Add(this.groupBox4);
			this.TabPage_Level.Location = new System.Drawing.Point(4, 22);
			this.TabPage_Level.Name = "TabPage_Level";
			this.TabPage_Level.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage_Level.Size = new System.Drawing.Size(311, 208);
			this.TabPage_Level.TabIndex = 1;
			this.TabPage_Level.Text = "Level";
			this.TabPage_Level.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.LevelCombo_Palette);
			this.groupBox3.Location = new System.Drawing.Point(158, 70);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(84, 68);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Game palette";
			// 
			// LevelCombo_Palette
			// 
			this.LevelCombo_Palette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LevelCombo_Palette.FormattingEnabled = true;
			this.LevelCombo_Palette.Location = new System.Drawing.Point(6, 32);
			this.LevelCombo_Palette.Name = "LevelCombo_Palette";
			this.LevelCombo_Palette.Size = new System.Drawing.Size(72, 21);
			this.LevelCombo_Palette.TabIndex = 6;
			this.LevelCombo_Palette.SelectedIndexChanged += new System.EventHandler(this.LevelCombo_Palette_SelectedIndexChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.LevelCombo_PaletteIndex);
			this.groupBox4.Location = new System.Drawing.Point(68, 70);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(84, 68);
			this.groupBox4.TabIndex = 8;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Palette index";
			// 
			// LevelCombo_PaletteIndex
			// 
			this.LevelCombo_PaletteIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LevelCombo_PaletteIndex.FormattingEnabled = true;
			this.LevelCombo_PaletteIndex.Location = new System.Drawing.Point(6, 32);
			this.LevelCombo_PaletteIndex.Name = "LevelCombo_PaletteIndex";
			this.LevelCombo_PaletteIndex.Size = new System.Drawing.Size(72, 21);
			this.LevelCombo_PaletteIndex.TabIndex = 4;
			this.LevelCombo_PaletteIndex.SelectedIndexChanged += new System.EventHandler(this.LevelCombo_PaletteIndex_SelectedIndexChanged);
			// 
			// TabPage_Game
			// 
			this.TabPage_Game.Controls.Add(this.groupBox5);
			this.TabPage_Game.Controls.Add(this.groupBox6);
			this.TabPage_Game.Location = new System.Drawing.Point(4, 22);
			this.TabPage_Game.Name = "TabPage_Game";
			this.TabPage_Game.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage_Game.Size = new System.Drawing.Size(311, 208);
			this.TabPage_Game.TabIndex = 2;
			this.TabPage_Game.Text = "Game";
			this.TabPage_Game.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.DBP_Selected);
			this.groupBox5.Controls.Add(this.DBP_GamePalette);
			this.groupBox5.Controls.Add(this.GameCombo_Palette);
			this.groupBox5.Location = new System.Drawing.Point(16, 6);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(279, 92);
			this.groupBox5.TabIndex = 12;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Game palette";
			// 
			// GameCombo_Palette
			// 
			this.GameCombo_Palette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.GameCombo_Palette.FormattingEnabled = true;
			this.GameCombo_Palette.Location = new System.Drawing.Point(11, 19);
			this.GameCombo_Palette.Name = "GameCombo_Palette";
			this.GameCombo_Palette.Size = new System.Drawing.Size(61, 21);
			this.GameCombo_Palette.TabIndex = 8;
			this.GameCombo_Palette.SelectedIndexChanged += new System.EventHandler(this.GameCombo_Palette_SelectedIndexChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.DBP_NESPalette);
			this.groupBox6.Location = new System.Drawing.Point(16, 104);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(275, 91);
			this.groupBox6.TabIndex = 13;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "NES palette";
			// 
			// DBP_Selected
			// 
			this.DBP_Selected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_Selected.Location = new System.Drawing.Point(96, 19);
			this.DBP_Selected.Name = "DBP_Selected";
			this.DBP_Selected.Size = new System.Drawing.Size(170, 16);
			this.DBP_Selected.TabIndex = 11;
			this.DBP_Selected.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_Selected_Paint);
			// 
			// DBP_GamePalette
			// 
			this.DBP_GamePalette.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_GamePalette.Location = new System.Drawing.Point(11, 46);
			this.DBP_GamePalette.Name = "DBP_GamePalette";
			this.DBP_GamePalette.Size = new System.Drawing.Size(257, 33);
			this.DBP_GamePalette.TabIndex = 10;
			this.DBP_GamePalette.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_GamePalette_Paint);
			this.DBP_GamePalette.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DBP_GamePalette_MouseDown);
			// 
			// DBP_NESPalette
			// 
			this.DBP_NESPalette.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.DBP_NESPalette.Location = new System.Drawing.Point(9, 16);
			this.DBP_NESPalette.Name = "DBP_NESPalette";
			this.DBP_NESPalette.Size = new System.Drawing.Size(257, 65);
			this.DBP_NESPalette.TabIndex = 11;
			this.DBP_NESPalette.Paint += new System.Windows.Forms.PaintEventHandler(this.DBP_NESPalette_Paint);
			this.DBP_NESPalette.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DBP_NESPalette_MouseDown);
			// 
			// PaletteEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(343, 258);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "PaletteEditor";
			this.Text = "Palettes";
			this.Shown += new System.EventHandler(this.PaletteEditor_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaletteEditor_FormClosing);
			this.tabControl1.ResumeLayout(false);
			this.TabPage_Screens.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.TabPage_Level.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.TabPage_Game.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage TabPage_Screens;
		private System.Windows.Forms.TabPage TabPage_Level;
		private System.Windows.Forms.TabPage TabPage_Game;
		private System.Windows.Forms.ComboBox ScreenCombo_Screens;
		private System.Windows.Forms.ComboBox ScreenCombo_PaletteIndex;
		private System.Windows.Forms.ComboBox LevelCombo_Palette;
		private System.Windows.Forms.ComboBox LevelCombo_PaletteIndex;
		private System.Windows.Forms.ComboBox GameCombo_Palette;
		private DoubleBufferPanel DBP_NESPalette;
		private DoubleBufferPanel DBP_GamePalette;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private DoubleBufferPanel DBP_Selected;
	}
}
