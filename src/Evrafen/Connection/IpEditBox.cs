/*
 * Edits a dotted four-part address in four three-character text boxes separated by dot labels.
 * SubAddress maps positions 1 to 4 onto the boxes, and each box's Tag holds its position, so the
 * shared TextChanged and KeyDown handlers know which box fired and which neighbour to focus. Typed
 * text is normalized to a whole number from 0 to 255. Address joins the boxes when read, and when
 * written splits a dotted string across them, which runs the same per-box validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evrafen.Connection
{
    public class IPEditBox : UserControl
    {
        /// <summary>
        /// Holds the last value read or written; the getter always rebuilds it from the boxes.
        /// </summary>
        String address = "0.0.0.0";
        /// <summary>
        /// Slot 0 is unused so that indexes 1 to 4 match the position numbers stored in each box's
        /// Tag.
        /// </summary>
        public TextBox[] SubAddress = new TextBox[5];

        #region Windows Form Designer generated code
        private System.Windows.Forms.TextBox tbAddress1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbAddress2;
        private System.Windows.Forms.TextBox tbAddress3;
        private System.Windows.Forms.TextBox tbAddress4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties

        public string Address
        {
            get
            {
                string addr = tbAddress1.Text + "." + tbAddress2.Text + "." + tbAddress3.Text + "." + tbAddress4.Text;

                // Only all-empty boxes map to the default, so a partly filled address such as
                // "10..1." is returned as it stands.
                if (addr == "...") addr = "0.0.0.0";

                address = addr;
                return address;

            }
            set
            {
                address = value;

                int position = 0;
                int tokenlength;

                for (int i = 1; i <= 3; i++)
                {
                    tokenlength = (address.IndexOf('.', position, address.Length - position)) - position;
                    // With no dot left, the rest of the text is this octet and the boxes after it
                    // are emptied.
                    if (tokenlength < 0) tokenlength = address.Length - position;
                    // Each assignment raises Address_TextChanged, so an octet that does not parse
                    // or exceeds 255 ends up empty.
                    SubAddress[i].Text = address.Substring(position, tokenlength);
                    position = Math.Min(address.Length, position + tokenlength + 1);
                }

                SubAddress[4].Text = address.Substring(position);
            }
        }
        #endregion

        public IPEditBox()
        {
            InitializeComponent();

            SubAddress[1] = tbAddress1;
            SubAddress[2] = tbAddress2;
            SubAddress[3] = tbAddress3;
            SubAddress[4] = tbAddress4;

            // The designer stores the tags as strings, but the handlers unbox Tag with a short
            // cast, so this overwrite must follow InitializeComponent.
            for (short i = 1; i <= 4; i++) SubAddress[i].Tag = i;
        }

        private void IPEditBox_Resize(object sender, EventArgs e)
        {
            tbAddress1.Height = this.Height - 4;
            tbAddress2.Height = this.Height - 4;
            tbAddress3.Height = this.Height - 4;
            tbAddress4.Height = this.Height - 4;

            label1.Height = this.Height - 4;
            label2.Height = this.Height - 4;
            label3.Height = this.Height - 4;
        }

        #region Control Functions

        private void Address_TextChanged(object sender, EventArgs e)
        {
            TextBox subaddress = (TextBox)sender;
            short index = (short)subaddress.Tag;

            // Check entry for 255 or less
            ushort val;
            // "256" is cleared, and "012" is rewritten as "12", which also keeps it from
            // advancing.
            if (!ushort.TryParse(SubAddress[index].Text, out val) || val > 255) SubAddress[index].Text = "";
            else SubAddress[index].Text = val.ToString();

            // MaxLength is 3, so three characters means the box is full.
            if (SubAddress[index].Text.Length == 3)
                if (index < 4) SubAddress[index + 1].Focus();

        }

        private void Address_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox subaddress = (TextBox)sender;
            short index = (short)subaddress.Tag;

            short position = (short)SubAddress[index].SelectionStart;
            short length = (short)SubAddress[index].Text.Length;


            switch (e.KeyCode)
            {
                case Keys.Left:
                    // Moves to the end of the previous box only when the caret is already at the
                    // start.
                    if ((position == 0) && (index > 1))
                    {
                        SubAddress[index - 1].Focus();
                        SubAddress[index - 1].SelectionStart = SubAddress[index - 1].Text.Length;
                        SubAddress[index - 1].SelectionLength = 0;
                    }
                    break;

                case Keys.Back:
                    // Backspace in an empty box steps back into the previous one.
                    if ((length == 0) && (index > 1))
                    {
                        SubAddress[index - 1].Focus();
                        SubAddress[index - 1].SelectionStart = SubAddress[index - 1].Text.Length;
                        SubAddress[index - 1].SelectionLength = 0;
                    }
                    break;

                case Keys.Right:
                    if ((position == length) && (index < 4))
                        SubAddress[index + 1].Focus();
                    break;

                case Keys.Up:
                    break;
            }
        }
        #endregion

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
            this.tbAddress1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbAddress2 = new System.Windows.Forms.TextBox();
            this.tbAddress3 = new System.Windows.Forms.TextBox();
            this.tbAddress4 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbAddress1
            // 
            this.tbAddress1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddress1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAddress1.Location = new System.Drawing.Point(2, 0);
            this.tbAddress1.MaxLength = 3;
            this.tbAddress1.Name = "tbAddress1";
            this.tbAddress1.Size = new System.Drawing.Size(35, 15);
            this.tbAddress1.TabIndex = 0;
            this.tbAddress1.Tag = "1";
            this.tbAddress1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAddress1.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.tbAddress1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Address_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(39, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbAddress2
            // 
            this.tbAddress2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddress2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAddress2.Location = new System.Drawing.Point(55, 0);
            this.tbAddress2.MaxLength = 3;
            this.tbAddress2.Name = "tbAddress2";
            this.tbAddress2.Size = new System.Drawing.Size(35, 15);
            this.tbAddress2.TabIndex = 1;
            this.tbAddress2.Tag = "2";
            this.tbAddress2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAddress2.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.tbAddress2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Address_KeyDown);
            // 
            // tbAddress3
            // 
            this.tbAddress3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddress3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAddress3.Location = new System.Drawing.Point(108, 0);
            this.tbAddress3.MaxLength = 3;
            this.tbAddress3.Name = "tbAddress3";
            this.tbAddress3.Size = new System.Drawing.Size(35, 15);
            this.tbAddress3.TabIndex = 2;
            this.tbAddress3.Tag = "3";
            this.tbAddress3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAddress3.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.tbAddress3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Address_KeyDown);
            // 
            // tbAddress4
            // 
            this.tbAddress4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddress4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbAddress4.Location = new System.Drawing.Point(161, 0);
            this.tbAddress4.MaxLength = 3;
            this.tbAddress4.Name = "tbAddress4";
            this.tbAddress4.Size = new System.Drawing.Size(35, 15);
            this.tbAddress4.TabIndex = 3;
            this.tbAddress4.Tag = "4";
            this.tbAddress4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAddress4.WordWrap = false;
            this.tbAddress4.TextChanged += new System.EventHandler(this.Address_TextChanged);
            this.tbAddress4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Address_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(92, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(12, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(145, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = ".";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IPEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbAddress4);
            this.Controls.Add(this.tbAddress3);
            this.Controls.Add(this.tbAddress2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbAddress1);
            this.Name = "IPEditBox";
            this.Size = new System.Drawing.Size(197, 22);
            this.Resize += new System.EventHandler(this.IPEditBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
