namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class AssignLevers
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvLevers = new System.Windows.Forms.DataGridView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.mnuRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAssignControllerAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteControllerAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.Lever = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JoystickGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JoystickName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JoystickAxis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReverseDirection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLevers)).BeginInit();
            this.mnuRightClick.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvLevers
            // 
            this.dgvLevers.AllowUserToAddRows = false;
            this.dgvLevers.AllowUserToDeleteRows = false;
            this.dgvLevers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLevers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvLevers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLevers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Lever,
            this.JoystickGuid,
            this.JoystickName,
            this.JoystickAxis,
            this.ReverseDirection});
            this.dgvLevers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvLevers.Location = new System.Drawing.Point(15, 20);
            this.dgvLevers.MultiSelect = false;
            this.dgvLevers.Name = "dgvLevers";
            this.dgvLevers.Size = new System.Drawing.Size(645, 468);
            this.dgvLevers.TabIndex = 0;
            this.dgvLevers.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvLevers_CellMouseUp);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(467, 508);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(573, 508);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // mnuRightClick
            // 
            this.mnuRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAssignControllerAxis,
            this.mnuDeleteControllerAxis});
            this.mnuRightClick.Name = "mnuRightClick";
            this.mnuRightClick.Size = new System.Drawing.Size(190, 48);
            // 
            // mnuAssignControllerAxis
            // 
            this.mnuAssignControllerAxis.Name = "mnuAssignControllerAxis";
            this.mnuAssignControllerAxis.Size = new System.Drawing.Size(189, 22);
            this.mnuAssignControllerAxis.Text = "Assign Controller Axis";
            this.mnuAssignControllerAxis.Click += new System.EventHandler(this.mnuAssignControllerAxis_Click);
            // 
            // mnuDeleteControllerAxis
            // 
            this.mnuDeleteControllerAxis.Name = "mnuDeleteControllerAxis";
            this.mnuDeleteControllerAxis.Size = new System.Drawing.Size(189, 22);
            this.mnuDeleteControllerAxis.Text = "Delete Controller Axis";
            this.mnuDeleteControllerAxis.Click += new System.EventHandler(this.mnuDeleteControllerAxis_Click);
            // 
            // Lever
            // 
            this.Lever.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Lever.HeaderText = "Loco Lever";
            this.Lever.MinimumWidth = 150;
            this.Lever.Name = "Lever";
            this.Lever.Width = 150;
            // 
            // JoystickGuid
            // 
            this.JoystickGuid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.JoystickGuid.HeaderText = "JoystickGuid";
            this.JoystickGuid.MinimumWidth = 100;
            this.JoystickGuid.Name = "JoystickGuid";
            this.JoystickGuid.Visible = false;
            // 
            // JoystickName
            // 
            this.JoystickName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.JoystickName.HeaderText = "Joystick Name";
            this.JoystickName.MinimumWidth = 200;
            this.JoystickName.Name = "JoystickName";
            this.JoystickName.Width = 200;
            // 
            // JoystickAxis
            // 
            this.JoystickAxis.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.JoystickAxis.HeaderText = "Joystick Axis";
            this.JoystickAxis.MinimumWidth = 100;
            this.JoystickAxis.Name = "JoystickAxis";
            // 
            // ReverseDirection
            // 
            this.ReverseDirection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "false";
            this.ReverseDirection.DefaultCellStyle = dataGridViewCellStyle2;
            this.ReverseDirection.FalseValue = "false";
            this.ReverseDirection.HeaderText = "Reverse Direction";
            this.ReverseDirection.MinimumWidth = 150;
            this.ReverseDirection.Name = "ReverseDirection";
            this.ReverseDirection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ReverseDirection.TrueValue = "true";
            this.ReverseDirection.Width = 150;
            // 
            // AssignLevers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 543);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.dgvLevers);
            this.Name = "AssignLevers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Levers";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AssignLevers_FormClosing);
            this.Load += new System.EventHandler(this.AssignLevers_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLevers)).EndInit();
            this.mnuRightClick.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvLevers;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ContextMenuStrip mnuRightClick;
        private System.Windows.Forms.ToolStripMenuItem mnuAssignControllerAxis;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteControllerAxis;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lever;
        private System.Windows.Forms.DataGridViewTextBoxColumn JoystickGuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn JoystickName;
        private System.Windows.Forms.DataGridViewTextBoxColumn JoystickAxis;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ReverseDirection;
    }
}
