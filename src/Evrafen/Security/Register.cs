/*
 * Fixed-size dialog with a prompt, one text box and an OK button that closes it; the caller reads
 * the typed text through GetCode.
 */
using System;
using System.Windows.Forms;

namespace Evrafen.Security
{
	/// <summary>
	/// Asks for the registration code of the unit. GetCode returns what was typed.
	/// </summary>
	public class Register : Form
	{
		private Label Prompt;
		private TextBox Code;
		private Button OK;

		private System.ComponentModel.IContainer components = null;

		public Register()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The code typed, or "" for nothing.
		/// </summary>
		public string GetCode()
		{
			return Code.Text;
		}

		private void OK_Click(object sender, EventArgs e)
		{
			// Enter reaches here too, as OK is the form's AcceptButton.
			Close();
		}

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
			this.Prompt = new System.Windows.Forms.Label();
			this.Code = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Prompt
			// 
			this.Prompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Prompt.Location = new System.Drawing.Point(12, 9);
			this.Prompt.Name = "Prompt";
			this.Prompt.Size = new System.Drawing.Size(360, 48);
			this.Prompt.TabIndex = 0;
			this.Prompt.Text = "Enter the registration code for this unit:";
			this.Prompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Code
			// 
			this.Code.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Code.Location = new System.Drawing.Point(12, 60);
			this.Code.Name = "Code";
			this.Code.Size = new System.Drawing.Size(360, 26);
			this.Code.TabIndex = 1;
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(147, 100);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(90, 32);
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.UseVisualStyleBackColor = true;
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Register
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 144);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Code);
			this.Controls.Add(this.Prompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Register";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Registration";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
