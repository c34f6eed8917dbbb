/*
 * A fixed-size modal dialog with a level list and seven check boxes. After ShowDialog returns OK,
 * the caller reads the chosen source level and one flag per part through the read-only properties.
 * The list holds one entry per level, "Level 1" upward, so its selected index is the level number
 * counted from 0. OK and Cancel set the dialog result through their DialogResult settings, and
 * also answer Enter and Escape.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gimmick
{
    /// <summary>
    /// Asks which level to import from and which of its parts to take
    /// </summary>
    public class ImportLevelDialog : Form
    {
        #region Windows Forms Designer Generated Code

        private IContainer components = null;
        private Label label1;
        private ComboBox Combo_Level;
        private GroupBox groupBox1;
        private CheckBox Check_TileSettings;
        private CheckBox Check_Palettes;
        private CheckBox Check_Map;
        private CheckBox Check_BlockBehaviour;
        private CheckBox Check_ScrollData;
        private CheckBox Check_Checkpoints;
        private CheckBox Check_Music;
        private Button Button_OK;
        private Button Button_Cancel;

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
            this.label1 = new Label();
            this.Combo_Level = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.Check_TileSettings = new CheckBox();
            this.Check_Palettes = new CheckBox();
            this.Check_Map = new CheckBox();
            this.Check_BlockBehaviour = new CheckBox();
            this.Check_ScrollData = new CheckBox();
            this.Check_Checkpoints = new CheckBox();
            this.Check_Music = new CheckBox();
            this.Button_OK = new Button();
            this.Button_Cancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Level:";
            // 
            // Combo_Level
            // 
            this.Combo_Level.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo_Level.FormattingEnabled = true;
            this.Combo_Level.Location = new Point(60, 12);
            this.Combo_Level.Name = "Combo_Level";
            this.Combo_Level.Size = new Size(120, 21);
            this.Combo_Level.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Check_TileSettings);
            this.groupBox1.Controls.Add(this.Check_Palettes);
            this.groupBox1.Controls.Add(this.Check_Map);
            this.groupBox1.Controls.Add(this.Check_BlockBehaviour);
            this.groupBox1.Controls.Add(this.Check_ScrollData);
            this.groupBox1.Controls.Add(this.Check_Checkpoints);
            this.groupBox1.Controls.Add(this.Check_Music);
            this.groupBox1.Location = new Point(12, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(168, 186);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parts";
            // 
            // Check_TileSettings
            // 
            this.Check_TileSettings.AutoSize = true;
            this.Check_TileSettings.Location = new Point(9, 19);
            this.Check_TileSettings.Name = "Check_TileSettings";
            this.Check_TileSettings.TabIndex = 0;
            this.Check_TileSettings.Text = "Tile settings";
            // 
            // Check_Palettes
            // 
            this.Check_Palettes.AutoSize = true;
            this.Check_Palettes.Location = new Point(9, 42);
            this.Check_Palettes.Name = "Check_Palettes";
            this.Check_Palettes.TabIndex = 1;
            this.Check_Palettes.Text = "Palettes";
            // 
            // Check_Map
            // 
            this.Check_Map.AutoSize = true;
            this.Check_Map.Location = new Point(9, 65);
            this.Check_Map.Name = "Check_Map";
            this.Check_Map.TabIndex = 2;
            this.Check_Map.Text = "Map";
            // 
            // Check_BlockBehaviour
            // 
            this.Check_BlockBehaviour.AutoSize = true;
            this.Check_BlockBehaviour.Location = new Point(9, 88);
            this.Check_BlockBehaviour.Name = "Check_BlockBehaviour";
            this.Check_BlockBehaviour.TabIndex = 3;
            this.Check_BlockBehaviour.Text = "Block behaviour";
            // 
            // Check_ScrollData
            // 
            this.Check_ScrollData.AutoSize = true;
            this.Check_ScrollData.Location = new Point(9, 111);
            this.Check_ScrollData.Name = "Check_ScrollData";
            this.Check_ScrollData.TabIndex = 4;
            this.Check_ScrollData.Text = "Scroll data";
            // 
            // Check_Checkpoints
            // 
            this.Check_Checkpoints.AutoSize = true;
            this.Check_Checkpoints.Location = new Point(9, 134);
            this.Check_Checkpoints.Name = "Check_Checkpoints";
            this.Check_Checkpoints.TabIndex = 5;
            this.Check_Checkpoints.Text = "Checkpoints";
            // 
            // Check_Music
            // 
            this.Check_Music.AutoSize = true;
            this.Check_Music.Location = new Point(9, 157);
            this.Check_Music.Name = "Check_Music";
            this.Check_Music.TabIndex = 6;
            this.Check_Music.Text = "Music";
            // 
            // Button_OK
            // 
            this.Button_OK.DialogResult = DialogResult.OK;
            this.Button_OK.Location = new Point(24, 236);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new Size(75, 23);
            this.Button_OK.TabIndex = 3;
            this.Button_OK.Text = "OK";
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.DialogResult = DialogResult.Cancel;
            this.Button_Cancel.Location = new Point(105, 236);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new Size(75, 23);
            this.Button_Cancel.TabIndex = 4;
            this.Button_Cancel.Text = "Cancel";
            // 
            // ImportLevelDialog
            // 
            this.AcceptButton = this.Button_OK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.ClientSize = new Size(192, 271);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Combo_Level);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Button_OK);
            this.Controls.Add(this.Button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportLevelDialog";
            this.ShowInTaskbar = false;
            this.Text = "Import from level";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The level to import from, starting at 0
        /// </summary>
        public int SourceLevel { get { return Combo_Level.SelectedIndex; } }
        /// <summary>
        /// No check box is checked by default, so pressing OK without ticking any of them imports
        /// nothing.
        /// </summary>
        public bool TileSettings { get { return Check_TileSettings.Checked; } }
        public bool Palettes { get { return Check_Palettes.Checked; } }
        public bool MapBlocks { get { return Check_Map.Checked; } }
        public bool BlockBehaviour { get { return Check_BlockBehaviour.Checked; } }
        public bool ScrollData { get { return Check_ScrollData.Checked; } }
        public bool CheckpointPositions { get { return Check_Checkpoints.Checked; } }
        public bool LevelMusic { get { return Check_Music.Checked; } }

        public ImportLevelDialog()
        {
            InitializeComponent();

            for (int l = 0; l < Level.TotalLevels; l++)
                Combo_Level.Items.Add("Level " + (l + 1));
            // Selecting the first entry means SourceLevel names a real level even if the user
            // changes nothing.
            Combo_Level.SelectedIndex = 0;
        }
    }
}
