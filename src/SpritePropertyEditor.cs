/*
 * Form for editing one sprite's position, type, group, area, initialisation and direction in
 * place. Assigning the Sprite property loads its values into the controls. Each control's change
 * handler then writes straight into that same Sprite object. Around every write, the owning Main
 * form is asked to invalidate the sprite twice, once before the change and once after, so both its
 * old and new spot are repainted. Closing the form by the user only hides it, so one instance can
 * be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gimmick
{
    public class SpritePropertyEditor : Form
    {
        #region Windows Forms Designer Generated Code

        private IContainer components = null;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private GroupBox groupBox2;
        private Label label3;
        private ComboBox Combo_Direction;
        private Label label6;
        private ComboBox Combo_Init;
        private Label label5;
        private Label label4;
        private GroupBox groupBox3;
        private Label label8;
        /// <summary>
        /// The spin boxes show hexadecimal. Their Maximum values, set in InitializeComponent, cap
        /// what each handler can write into the sprite.
        /// </summary>
        private NumericUpDown Spin_YPos;
        private NumericUpDown Spin_XPos;
        private NumericUpDown Spin_Type;
        private NumericUpDown Spin_Group;
        private NumericUpDown Spin_Area;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SpritePropertyEditor));
            this.groupBox1 = new GroupBox();
            this.Spin_XPos = new NumericUpDown();
            this.Spin_YPos = new NumericUpDown();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.Spin_Group = new NumericUpDown();
            this.Spin_Type = new NumericUpDown();
            this.label6 = new Label();
            this.Combo_Init = new ComboBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.Combo_Direction = new ComboBox();
            this.label3 = new Label();
            this.groupBox3 = new GroupBox();
            this.label8 = new Label();
            this.Spin_Area = new NumericUpDown();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.Spin_XPos)).BeginInit();
            ((ISupportInitialize)(this.Spin_YPos)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.Spin_Group)).BeginInit();
            ((ISupportInitialize)(this.Spin_Type)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.Spin_Area)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Spin_XPos);
            this.groupBox1.Controls.Add(this.Spin_YPos);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(20, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(100, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Positions";
            // 
            // Spin_XPos
            // 
            this.Spin_XPos.Hexadecimal = true;
            this.Spin_XPos.Location = new Point(38, 18);
            this.Spin_XPos.Maximum = new decimal(new int[] { 2063, 0, 0, 0 });
            this.Spin_XPos.Name = "Spin_XPos";
            this.Spin_XPos.Size = new Size(56, 20);
            this.Spin_XPos.TabIndex = 4;
            this.Spin_XPos.ValueChanged += new EventHandler(this.Spin_XPos_ValueChanged);
            // 
            // Spin_YPos
            // 
            this.Spin_YPos.Hexadecimal = true;
            this.Spin_YPos.Location = new Point(38, 42);
            this.Spin_YPos.Maximum = new decimal(new int[] { 783, 0, 0, 0 });
            this.Spin_YPos.Name = "Spin_YPos";
            this.Spin_YPos.Size = new Size(56, 20);
            this.Spin_YPos.TabIndex = 3;
            this.Spin_YPos.ValueChanged += new EventHandler(this.Spin_YPos_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(17, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Y:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(17, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "X:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Spin_Group);
            this.groupBox2.Controls.Add(this.Spin_Type);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.Combo_Init);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.Combo_Direction);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new Point(126, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(146, 123);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Properties";
            // 
            // Spin_Group
            // 
            this.Spin_Group.Hexadecimal = true;
            this.Spin_Group.Location = new Point(67, 40);
            this.Spin_Group.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.Spin_Group.Name = "Spin_Group";
            this.Spin_Group.Size = new Size(73, 20);
            this.Spin_Group.TabIndex = 4;
            this.Spin_Group.ValueChanged += new EventHandler(this.Spin_Group_ValueChanged);
            // 
            // Spin_Type
            // 
            this.Spin_Type.Hexadecimal = true;
            this.Spin_Type.Location = new Point(67, 14);
            this.Spin_Type.Maximum = new decimal(new int[] { 192, 0, 0, 0 });
            this.Spin_Type.Name = "Spin_Type";
            this.Spin_Type.Size = new Size(73, 20);
            this.Spin_Type.TabIndex = 3;
            this.Spin_Type.ValueChanged += new EventHandler(this.Spin_Type_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(9, 95);
            this.label6.Name = "label6";
            this.label6.Size = new Size(24, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Init:";
            // 
            // Combo_Init
            // 
            this.Combo_Init.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo_Init.FormattingEnabled = true;
            this.Combo_Init.Location = new Point(67, 93);
            this.Combo_Init.Name = "Combo_Init";
            this.Combo_Init.Size = new Size(73, 21);
            this.Combo_Init.TabIndex = 6;
            this.Combo_Init.SelectedIndexChanged += new EventHandler(this.Combo_Init_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(9, 42);
            this.label5.Name = "label5";
            this.label5.Size = new Size(39, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Group:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 69);
            this.label4.Name = "label4";
            this.label4.Size = new Size(52, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Direction:";
            // 
            // Combo_Direction
            // 
            this.Combo_Direction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo_Direction.FormattingEnabled = true;
            this.Combo_Direction.Location = new Point(67, 66);
            this.Combo_Direction.Name = "Combo_Direction";
            this.Combo_Direction.Size = new Size(73, 21);
            this.Combo_Direction.TabIndex = 5;
            this.Combo_Direction.SelectedIndexChanged += new EventHandler(this.Combo_Direction_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(9, 16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(34, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Type:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Spin_Area);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new Point(20, 92);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(100, 44);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Positions";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 20);
            this.label8.Name = "label8";
            this.label8.Size = new Size(32, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Area:";
            // 
            // Spin_Area
            // 
            this.Spin_Area.Hexadecimal = true;
            this.Spin_Area.Location = new Point(38, 18);
            this.Spin_Area.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.Spin_Area.Name = "Spin_Area";
            this.Spin_Area.Size = new Size(56, 20);
            this.Spin_Area.TabIndex = 3;
            this.Spin_Area.ValueChanged += new EventHandler(this.Spin_Area_ValueChanged);
            // 
            // SpritePropertyEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 148);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SpritePropertyEditor";
            this.Text = "Sprite properties";
            this.FormClosing += new FormClosingEventHandler(this.SpritePropertyEditor_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.Spin_XPos)).EndInit();
            ((ISupportInitialize)(this.Spin_YPos)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.Spin_Group)).EndInit();
            ((ISupportInitialize)(this.Spin_Type)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.Spin_Area)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The sprite being edited. Handlers assign its members directly, so edits reach the
        /// caller's object at once.
        /// </summary>
        private Sprite _sprite;
        /// <summary>
        /// Set while the Sprite setter fills the controls, so the combo handlers skip writing those
        /// values back.
        /// </summary>
        private bool _supressEvents;

        public Sprite Sprite
        {
            set
            {
                _sprite = value;
                _supressEvents = true;
                this.Spin_XPos.Value = _sprite.X;
                this.Spin_YPos.Value = _sprite.Y;
                this.Spin_Type.Value = _sprite.Type;
                this.Spin_Group.Value = _sprite.Group;
                this.Spin_Area.Value = _sprite.Area;
                this.Combo_Init.SelectedIndex = _sprite.Initialisation;
                // Direction values 0, 1 and 255 map to list entries 0, 1 and 2. Any other value
                // leaves the previous selection showing.
                switch (_sprite.Direction)
                {
                    case 0: this.Combo_Direction.SelectedIndex = 0; break;
                    case 1: this.Combo_Direction.SelectedIndex = 1; break;
                    case 255: this.Combo_Direction.SelectedIndex = 2; break;					
                }
                _supressEvents = false;
            }
        }

        public SpritePropertyEditor()
        {
            // setup designer code
            InitializeComponent();

            // Item order must match the index mappings in the Sprite setter and the change
            // handlers.
            this.Combo_Direction.Items.AddRange(MapSprites.SpriteDirectionDescriptions);
            this.Combo_Init.Items.AddRange(MapSprites.SpriteInitDescriptions);

            // Selecting index 0 here fires the change handlers, which return early because no
            // sprite is set yet.
            this.Combo_Direction.SelectedIndex = 0;
            this.Combo_Init.SelectedIndex = 0;

            // Controls start disabled until a caller enables them through EnableEditorControls.
            EnableEditorControls(false);
        }

        private void Combo_Direction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_supressEvents || (_sprite == null)) return;
            // The call before the change repaints the area the sprite leaves, and the call after
            // repaints where it now is.
            InvalidateMain(_sprite);
            switch (this.Combo_Direction.SelectedIndex)
            {
                case 0: _sprite.Direction = 0; break;
                case 1: _sprite.Direction = 1; break;
                case 2: _sprite.Direction = 255; break;	
            }
            InvalidateMain(_sprite);
        }

        private void Combo_Init_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_supressEvents || (_sprite == null)) return;
            InvalidateMain(_sprite);
            // The list index is stored directly as the initialisation value, so the order of
            // SpriteInitDescriptions defines the values.
            _sprite.Initialisation = Combo_Init.SelectedIndex;
            InvalidateMain(_sprite);
        }

        /// <summary>
        /// Unlike the combo handlers, the spin handlers check neither _supressEvents nor null. They
        /// also run while the Sprite setter loads values, and write those same values back.
        /// </summary>
        private void Spin_XPos_ValueChanged(object sender, EventArgs e)
        {
            InvalidateMain(_sprite);
            _sprite.X = (int)this.Spin_XPos.Value;
            InvalidateMain(_sprite);
        }

        private void Spin_YPos_ValueChanged(object sender, EventArgs e)
        {
            InvalidateMain(_sprite);
            _sprite.Y = (int)this.Spin_YPos.Value;
            InvalidateMain(_sprite);
        }

        private void Spin_Type_ValueChanged(object sender, EventArgs e)
        {
            InvalidateMain(_sprite);
            _sprite.Type = (int)this.Spin_Type.Value;
            InvalidateMain(_sprite);
        }

        private void Spin_Group_ValueChanged(object sender, EventArgs e)
        {
            InvalidateMain(_sprite);
            _sprite.Group = (int)this.Spin_Group.Value;
            InvalidateMain(_sprite);
        }

        private void Spin_Area_ValueChanged(object sender, EventArgs e)
        {
            InvalidateMain(_sprite);
            _sprite.Area = (int)this.Spin_Area.Value;
            InvalidateMain(_sprite);
        }

        public void EnableEditorControls(bool enable)
        {
            this.Combo_Init.Enabled = enable;
            this.Combo_Direction.Enabled = enable;
            this.Spin_XPos.Enabled = enable;
            this.Spin_YPos.Enabled = enable;
            this.Spin_Type.Enabled = enable;
            this.Spin_Group.Enabled = enable;
            this.Spin_Area.Enabled = enable;
        }

        private void SpritePropertyEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closing by the owner, the application or the system really closes the form.
            // Otherwise it is hidden, so the same instance can be shown again.
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
                return;
            e.Cancel = true;
            this.Visible = false;	// Hide me
        }

        private void InvalidateMain(Sprite sprite)
        {
            // Without an owner nothing is repainted. If an owner is set, it must be a Main, or the
            // cast throws.
            if (this.Owner == null) return;
            ((Main)this.Owner).InvalidateSprite(sprite);
        }
    }
}
