namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class SplitAxis
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAxis = new System.Windows.Forms.Label();
            this.rdoWhole = new System.Windows.Forms.RadioButton();
            this.rdoNegative = new System.Windows.Forms.RadioButton();
            this.rdoPositive = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAxis
            // 
            this.lblAxis.Location = new System.Drawing.Point(12, 9);
            this.lblAxis.Name = "lblAxis";
            this.lblAxis.Size = new System.Drawing.Size(260, 23);
            this.lblAxis.TabIndex = 0;
            // 
            // rdoWhole
            // 
            this.rdoWhole.Checked = true;
            this.rdoWhole.Location = new System.Drawing.Point(24, 35);
            this.rdoWhole.Name = "rdoWhole";
            this.rdoWhole.Size = new System.Drawing.Size(240, 24);
            this.rdoWhole.TabIndex = 1;
            this.rdoWhole.TabStop = true;
            this.rdoWhole.Text = "The whole axis";
            this.rdoWhole.UseVisualStyleBackColor = true;
            // 
            // rdoNegative
            // 
            this.rdoNegative.Location = new System.Drawing.Point(24, 61);
            this.rdoNegative.Name = "rdoNegative";
            this.rdoNegative.Size = new System.Drawing.Size(240, 24);
            this.rdoNegative.TabIndex = 2;
            this.rdoNegative.Text = "The negative half (-)";
            this.rdoNegative.UseVisualStyleBackColor = true;
            // 
            // rdoPositive
            // 
            this.rdoPositive.Location = new System.Drawing.Point(24, 87);
            this.rdoPositive.Name = "rdoPositive";
            this.rdoPositive.Size = new System.Drawing.Size(240, 24);
            this.rdoPositive.TabIndex = 3;
            this.rdoPositive.Text = "The positive half (+)";
            this.rdoPositive.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(116, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SplitAxis
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 159);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rdoPositive);
            this.Controls.Add(this.rdoNegative);
            this.Controls.Add(this.rdoWhole);
            this.Controls.Add(this.lblAxis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplitAxis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Use Axis As Button";
            this.Load += new System.EventHandler(this.SplitAxis_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblAxis;
        private System.Windows.Forms.RadioButton rdoWhole;
        private System.Windows.Forms.RadioButton rdoNegative;
        private System.Windows.Forms.RadioButton rdoPositive;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
