namespace AccessScanner
{
    public partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.scanFolderTextBox = new System.Windows.Forms.TextBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.scanButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.scanProgress = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.hideUninterestingCheckBox = new System.Windows.Forms.CheckBox();
            this.scanOwnersCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.hideSystemAccountsCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // scanFolderTextBox
            // 
            this.scanFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scanFolderTextBox.Location = new System.Drawing.Point(13, 13);
            this.scanFolderTextBox.Name = "scanFolderTextBox";
            this.scanFolderTextBox.Size = new System.Drawing.Size(416, 20);
            this.scanFolderTextBox.TabIndex = 0;
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.Location = new System.Drawing.Point(13, 81);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(900, 575);
            this.webBrowser.TabIndex = 6;
            // 
            // scanButton
            // 
            this.scanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scanButton.Location = new System.Drawing.Point(838, 13);
            this.scanButton.Name = "scanButton";
            this.scanButton.Size = new System.Drawing.Size(75, 23);
            this.scanButton.TabIndex = 3;
            this.scanButton.Text = "S&can";
            this.scanButton.UseVisualStyleBackColor = true;
            this.scanButton.Click += new System.EventHandler(this.scanButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(838, 662);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 7;
            this.saveButton.Text = "&Save...";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // scanProgress
            // 
            this.scanProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scanProgress.Location = new System.Drawing.Point(12, 52);
            this.scanProgress.Name = "scanProgress";
            this.scanProgress.Size = new System.Drawing.Size(900, 23);
            this.scanProgress.TabIndex = 5;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(56, 35);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(24, 13);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Idle";
            // 
            // hideUninterestingCheckBox
            // 
            this.hideUninterestingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hideUninterestingCheckBox.AutoSize = true;
            this.hideUninterestingCheckBox.Checked = true;
            this.hideUninterestingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hideUninterestingCheckBox.Location = new System.Drawing.Point(531, 15);
            this.hideUninterestingCheckBox.Name = "hideUninterestingCheckBox";
            this.hideUninterestingCheckBox.Size = new System.Drawing.Size(162, 17);
            this.hideUninterestingCheckBox.TabIndex = 2;
            this.hideUninterestingCheckBox.Text = "Hide uninteresting directories";
            this.hideUninterestingCheckBox.UseVisualStyleBackColor = true;
            // 
            // scanOwnersCheckBox
            // 
            this.scanOwnersCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scanOwnersCheckBox.AutoSize = true;
            this.scanOwnersCheckBox.Location = new System.Drawing.Point(437, 15);
            this.scanOwnersCheckBox.Name = "scanOwnersCheckBox";
            this.scanOwnersCheckBox.Size = new System.Drawing.Size(88, 17);
            this.scanOwnersCheckBox.TabIndex = 1;
            this.scanOwnersCheckBox.Text = "Scan owners";
            this.scanOwnersCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Status:";
            // 
            // hideSystemAccountsCheckBox
            // 
            this.hideSystemAccountsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hideSystemAccountsCheckBox.AutoSize = true;
            this.hideSystemAccountsCheckBox.Checked = true;
            this.hideSystemAccountsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hideSystemAccountsCheckBox.Location = new System.Drawing.Point(702, 15);
            this.hideSystemAccountsCheckBox.Name = "hideSystemAccountsCheckBox";
            this.hideSystemAccountsCheckBox.Size = new System.Drawing.Size(130, 17);
            this.hideSystemAccountsCheckBox.TabIndex = 9;
            this.hideSystemAccountsCheckBox.Text = "Hide system accounts";
            this.hideSystemAccountsCheckBox.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AcceptButton = this.scanButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 697);
            this.Controls.Add(this.hideSystemAccountsCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.scanOwnersCheckBox);
            this.Controls.Add(this.hideUninterestingCheckBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.scanProgress);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.scanButton);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.scanFolderTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "AccessScanner";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox scanFolderTextBox;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Button scanButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.ProgressBar scanProgress;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.CheckBox hideUninterestingCheckBox;
        private System.Windows.Forms.CheckBox scanOwnersCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox hideSystemAccountsCheckBox;
    }
}
