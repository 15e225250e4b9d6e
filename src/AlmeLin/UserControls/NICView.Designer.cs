namespace AlmeLin.UserControls
{
    partial class NICView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxNIC = new System.Windows.Forms.GroupBox();
            this.comboBoxNIC = new System.Windows.Forms.ComboBox();
            this.groupBoxNICDetails = new System.Windows.Forms.GroupBox();
            this.dataGridViewNICDetails = new System.Windows.Forms.DataGridView();
            this.groupBoxNIC.SuspendLayout();
            this.groupBoxNICDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNICDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxNIC
            // 
            this.groupBoxNIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxNIC.Controls.Add(this.comboBoxNIC);
            this.groupBoxNIC.Enabled = false;
            this.groupBoxNIC.Location = new System.Drawing.Point(9, 13);
            this.groupBoxNIC.Name = "groupBoxNIC";
            this.groupBoxNIC.Size = new System.Drawing.Size(482, 48);
            this.groupBoxNIC.TabIndex = 1;
            this.groupBoxNIC.TabStop = false;
            this.groupBoxNIC.Text = "Network Interface Controller";
            // 
            // comboBoxNIC
            // 
            this.comboBoxNIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxNIC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNIC.FormattingEnabled = true;
            this.comboBoxNIC.Location = new System.Drawing.Point(6, 19);
            this.comboBoxNIC.Name = "comboBoxNIC";
            this.comboBoxNIC.Size = new System.Drawing.Size(470, 21);
            this.comboBoxNIC.TabIndex = 0;
            this.comboBoxNIC.SelectedIndexChanged += new System.EventHandler(this.comboBoxNIC_SelectedIndexChanged);
            // 
            // groupBoxNICDetails
            // 
            this.groupBoxNICDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxNICDetails.Controls.Add(this.dataGridViewNICDetails);
            this.groupBoxNICDetails.Enabled = false;
            this.groupBoxNICDetails.Location = new System.Drawing.Point(9, 67);
            this.groupBoxNICDetails.Name = "groupBoxNICDetails";
            this.groupBoxNICDetails.Size = new System.Drawing.Size(482, 319);
            this.groupBoxNICDetails.TabIndex = 2;
            this.groupBoxNICDetails.TabStop = false;
            this.groupBoxNICDetails.Text = "Network Interface Controller details";
            // 
            // dataGridViewNICDetails
            // 
            this.dataGridViewNICDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewNICDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewNICDetails.EnableHeadersVisualStyles = false;
            this.dataGridViewNICDetails.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewNICDetails.Name = "dataGridViewNICDetails";
            this.dataGridViewNICDetails.ReadOnly = true;
            this.dataGridViewNICDetails.Size = new System.Drawing.Size(470, 294);
            this.dataGridViewNICDetails.TabIndex = 0;
            // 
            // NICView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxNICDetails);
            this.Controls.Add(this.groupBoxNIC);
            this.Name = "NICView";
            this.Size = new System.Drawing.Size(500, 400);
            this.groupBoxNIC.ResumeLayout(false);
            this.groupBoxNICDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewNICDetails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBoxNIC;
        private System.Windows.Forms.ComboBox comboBoxNIC;
        private System.Windows.Forms.GroupBox groupBoxNICDetails;
        private System.Windows.Forms.DataGridView dataGridViewNICDetails;
    }
}
