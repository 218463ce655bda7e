namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class frmOutput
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
            this.dgvSerialData = new System.Windows.Forms.DataGridView();
            this.ControlType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ControlGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ControlName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerialPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblPorts = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numBaudRate = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSerialData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaudRate)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSerialData
            // 
            this.dgvSerialData.AllowUserToAddRows = false;
            this.dgvSerialData.AllowUserToDeleteRows = false;
            this.dgvSerialData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSerialData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvSerialData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSerialData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ControlType,
            this.ControlGroup,
            this.ControlName,
            this.DisplayName,
            this.DisplayUnit,
            this.SerialPort});
            this.dgvSerialData.Location = new System.Drawing.Point(12, 12);
            this.dgvSerialData.Name = "dgvSerialData";
            this.dgvSerialData.Size = new System.Drawing.Size(760, 380);
            this.dgvSerialData.TabIndex = 0;
            // 
            // ControlType
            // 
            this.ControlType.HeaderText = "Control Type";
            this.ControlType.Name = "ControlType";
            this.ControlType.ReadOnly = true;
            // 
            // ControlGroup
            // 
            this.ControlGroup.HeaderText = "Control Group";
            this.ControlGroup.Name = "ControlGroup";
            this.ControlGroup.ReadOnly = true;
            // 
            // ControlName
            // 
            this.ControlName.HeaderText = "Control Name";
            this.ControlName.Name = "ControlName";
            this.ControlName.ReadOnly = true;
            // 
            // DisplayName
            // 
            this.DisplayName.HeaderText = "Display Name";
            this.DisplayName.Name = "DisplayName";
            this.DisplayName.ReadOnly = true;
            // 
            // DisplayUnit
            // 
            this.DisplayUnit.HeaderText = "Unit";
            this.DisplayUnit.Name = "DisplayUnit";
            this.DisplayUnit.ReadOnly = true;
            // 
            // SerialPort
            // 
            this.SerialPort.HeaderText = "Serial Port(s)";
            this.SerialPort.Name = "SerialPort";
            // 
            // lblPorts
            // 
            this.lblPorts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPorts.AutoSize = true;
            this.lblPorts.Location = new System.Drawing.Point(12, 402);
            this.lblPorts.Name = "lblPorts";
            this.lblPorts.Size = new System.Drawing.Size(70, 13);
            this.lblPorts.TabIndex = 1;
            this.lblPorts.Text = "Ports found:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 429);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Baud Rate:";
            // 
            // numBaudRate
            // 
            this.numBaudRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numBaudRate.Location = new System.Drawing.Point(85, 427);
            this.numBaudRate.Maximum = new decimal(new int[] {
            921600,
            0,
            0,
            0});
            this.numBaudRate.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numBaudRate.Name = "numBaudRate";
            this.numBaudRate.Size = new System.Drawing.Size(90, 20);
            this.numBaudRate.TabIndex = 3;
            this.numBaudRate.Value = new decimal(new int[] {
            9600,
            0,
            0,
            0});
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(616, 424);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(697, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 459);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.numBaudRate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPorts);
            this.Controls.Add(this.dgvSerialData);
            this.Name = "frmOutput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Serial Data";
            this.Load += new System.EventHandler(this.frmOutput_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSerialData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBaudRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvSerialData;
        private System.Windows.Forms.DataGridViewTextBoxColumn ControlType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ControlGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn ControlName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialPort;
        private System.Windows.Forms.Label lblPorts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numBaudRate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
