using Fenmelin.UI_Library;

namespace RDE300i_ConfigMgr
{
    partial class ConfigureOptionsDialog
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureOptionsDialog));
            this.labelTitle = new System.Windows.Forms.Label();
            this.dataGridViewConfigOptions = new System.Windows.Forms.DataGridView();
            this.Setting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Options = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.buttonAdvHelp = new System.Windows.Forms.Button();
            this.LabelUpdating = new Fenmelin.UI_Library.SolrizoOrangeLabel();
            this.textBoxInstructions = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfigOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(20)))), ((int)(((byte)(110)))));
            this.labelTitle.Location = new System.Drawing.Point(14, 47);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(747, 36);
            this.labelTitle.TabIndex = 17;
            this.labelTitle.Text = "Advanced Configuration Options";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridViewConfigOptions
            // 
            this.dataGridViewConfigOptions.AllowUserToAddRows = false;
            this.dataGridViewConfigOptions.AllowUserToDeleteRows = false;
            this.dataGridViewConfigOptions.AllowUserToResizeColumns = false;
            this.dataGridViewConfigOptions.AllowUserToResizeRows = false;
            this.dataGridViewConfigOptions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewConfigOptions.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewConfigOptions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(20)))), ((int)(((byte)(110)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewConfigOptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewConfigOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConfigOptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Setting,
            this.Options});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(20)))), ((int)(((byte)(110)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewConfigOptions.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewConfigOptions.EnableHeadersVisualStyles = false;
            this.dataGridViewConfigOptions.GridColor = System.Drawing.Color.Black;
            this.dataGridViewConfigOptions.Location = new System.Drawing.Point(12, 116);
            this.dataGridViewConfigOptions.MultiSelect = false;
            this.dataGridViewConfigOptions.Name = "dataGridViewConfigOptions";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewConfigOptions.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewConfigOptions.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.dataGridViewConfigOptions.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewConfigOptions.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewConfigOptions.RowTemplate.Height = 53;
            this.dataGridViewConfigOptions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridViewConfigOptions.Size = new System.Drawing.Size(749, 290);
            this.dataGridViewConfigOptions.TabIndex = 31;
            this.dataGridViewConfigOptions.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConfigOptions_CellLeave);
            this.dataGridViewConfigOptions.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewConfigOptions_CellPainting);
            this.dataGridViewConfigOptions.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConfigOptions_CellValueChanged);
            this.dataGridViewConfigOptions.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewConfigOptions_CurrentCellDirtyStateChanged);
            // 
            // buttonAdvHelp
            // 
            this.buttonAdvHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAdvHelp.ForeColor = System.Drawing.Color.Black;
            this.buttonAdvHelp.Location = new System.Drawing.Point(615, 412);
            this.buttonAdvHelp.Name = "buttonAdvHelp";
            this.buttonAdvHelp.Size = new System.Drawing.Size(146, 42);
            this.buttonAdvHelp.TabIndex = 48;
            this.buttonAdvHelp.Text = "Help";
            this.buttonAdvHelp.UseVisualStyleBackColor = true;
            this.buttonAdvHelp.Click += new System.EventHandler(this.buttonAdvHelp_Click);
            // 
            // LabelUpdating
            // 
            this.LabelUpdating.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F);
            this.LabelUpdating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(67)))), ((int)(((byte)(2)))));
            this.LabelUpdating.Location = new System.Drawing.Point(12, 234);
            this.LabelUpdating.Name = "LabelUpdating";
            this.LabelUpdating.Size = new System.Drawing.Size(749, 56);
            this.LabelUpdating.TabIndex = 32;
            this.LabelUpdating.Text = "Updating...";
            this.LabelUpdating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelUpdating.Visible = false;
            // 
            // textBoxInstructions
            // 
            this.textBoxInstructions.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.textBoxInstructions.Location = new System.Drawing.Point(12, 460);
            this.textBoxInstructions.Multiline = true;
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.Size = new System.Drawing.Size(749, 118);
            this.textBoxInstructions.TabIndex = 51;
            this.textBoxInstructions.Text = "To save the selected options: \r\n\r\nExit this form and press \"Apply\" on the System t" +
    "ab";
            this.textBoxInstructions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Setting
            // 
            this.Setting.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Setting.HeaderText = "Option Name";
            this.Setting.MinimumWidth = 448;
            this.Setting.Name = "Setting";
            this.Setting.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Setting.Width = 448;
            // 
            // Options
            // 
            this.Options.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Options.HeaderText = "Setting";
            this.Options.MinimumWidth = 300;
            this.Options.Name = "Options";
            this.Options.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Options.Width = 300;
            // 
            // ConfigureOptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(773, 830);
            this.Controls.Add(this.textBoxInstructions);
            this.Controls.Add(this.buttonAdvHelp);
            this.Controls.Add(this.LabelUpdating);
            this.Controls.Add(this.dataGridViewConfigOptions);
            this.Controls.Add(this.labelTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigureOptionsDialog";
            this.Text = "Configuration Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigureOptionsDialog_FormClosing);
            this.Shown += new System.EventHandler(this.ConfigureOptionsDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfigOptions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.DataGridView dataGridViewConfigOptions;
        private SolrizoOrangeLabel LabelUpdating;
        private System.Windows.Forms.Button buttonAdvHelp;
        private System.Windows.Forms.TextBox textBoxInstructions;
        private System.Windows.Forms.DataGridViewTextBoxColumn Setting;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Options;
    }
}
