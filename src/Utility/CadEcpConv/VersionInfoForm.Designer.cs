using System.ComponentModel;

namespace Obmenix.Mems.Utility.CadEcpConv {
    partial class VersionInfoForm {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelVersion;
        private System.Windows.Forms.Panel _panelImage;
        private System.Windows.Forms.Panel _panelVersionInfo;
        private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanelButtons;
        private System.Windows.Forms.Button _buttonOK;
        private System.Windows.Forms.PictureBox _pictureBoxIcon;
        private System.Windows.Forms.Label _labelCopyright;
        private System.Windows.Forms.Label _labelCompanyName;
        private System.Windows.Forms.Label _labelProductVersion;
        private System.Windows.Forms.Label _labelProductName;
        private System.Windows.Forms.Label _labelDescription;

        #region Windows フォーム デザイナ用に生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this._tableLayoutPanelVersion = new System.Windows.Forms.TableLayoutPanel();
            this._panelImage = new System.Windows.Forms.Panel();
            this._pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this._panelVersionInfo = new System.Windows.Forms.Panel();
            this._labelDescription = new System.Windows.Forms.Label();
            this._labelCopyright = new System.Windows.Forms.Label();
            this._labelCompanyName = new System.Windows.Forms.Label();
            this._labelProductVersion = new System.Windows.Forms.Label();
            this._labelProductName = new System.Windows.Forms.Label();
            this._flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._buttonOK = new System.Windows.Forms.Button();
            this._tableLayoutPanelVersion.SuspendLayout();
            this._panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).BeginInit();
            this._panelVersionInfo.SuspendLayout();
            this._flowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanelVersion
            // 
            this._tableLayoutPanelVersion.BackColor = System.Drawing.Color.White;
            this._tableLayoutPanelVersion.ColumnCount = 1;
            this._tableLayoutPanelVersion.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelVersion.Controls.Add(this._panelImage, 0, 0);
            this._tableLayoutPanelVersion.Controls.Add(this._panelVersionInfo, 0, 1);
            this._tableLayoutPanelVersion.Controls.Add(this._flowLayoutPanelButtons, 0, 2);
            this._tableLayoutPanelVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanelVersion.Location = new System.Drawing.Point( 0, 0);
            this._tableLayoutPanelVersion.Name = "_tableLayoutPanelVersion";
            this._tableLayoutPanelVersion.RowCount = 3;
            this._tableLayoutPanelVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this._tableLayoutPanelVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelVersion.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._tableLayoutPanelVersion.Size = new System.Drawing.Size(494, 248);
            this._tableLayoutPanelVersion.TabIndex = 0;
            // 
            // _panelImage
            // 
            this._panelImage.Controls.Add(this._pictureBoxIcon);
            this._panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelImage.Location = new System.Drawing.Point( 0, 0);
            this._panelImage.Margin = new System.Windows.Forms.Padding( 0,  0,  0,  1);
            this._panelImage.Name = "_panelImage";
            this._panelImage.Size = new System.Drawing.Size(494, 79);
            this._panelImage.TabIndex = 0;
            this._panelImage.Paint += new System.Windows.Forms.PaintEventHandler(this.panelImage_Paint);
            // 
            // _pictureBoxIcon
            // 
            this._pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
            this._pictureBoxIcon.Location = new System.Drawing.Point( 10,  10);
            this._pictureBoxIcon.Name = "_pictureBoxIcon";
            this._pictureBoxIcon.Size = new System.Drawing.Size(250, 64);
            this._pictureBoxIcon.TabIndex = 0;
            this._pictureBoxIcon.TabStop = false;
            // 
            // _panelVersionInfo
            // 
            this._panelVersionInfo.BackColor = System.Drawing.Color.White;
            this._panelVersionInfo.Controls.Add(this._labelDescription);
            this._panelVersionInfo.Controls.Add(this._labelCopyright);
            this._panelVersionInfo.Controls.Add(this._labelCompanyName);
            this._panelVersionInfo.Controls.Add(this._labelProductVersion);
            this._panelVersionInfo.Controls.Add(this._labelProductName);
            this._panelVersionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelVersionInfo.Location = new System.Drawing.Point( 0,  80);
            this._panelVersionInfo.Margin = new System.Windows.Forms.Padding( 0);
            this._panelVersionInfo.Name = "_panelVersionInfo";
            this._panelVersionInfo.Size = new System.Drawing.Size(494, 133);
            this._panelVersionInfo.TabIndex = 1;
            this._panelVersionInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVersionInfo_Paint);
            // 
            // _labelDescription
            // 
            this._labelDescription.AutoSize = true;
            this._labelDescription.BackColor = System.Drawing.Color.Transparent;
            this._labelDescription.Font = new System.Drawing.Font("MS UI Gothic",  9F,  System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point,  ((byte)(128)));
            this._labelDescription.Location = new System.Drawing.Point( 9,  84);
            this._labelDescription.Margin = new System.Windows.Forms.Padding( 3,  3,  3,  3);
            this._labelDescription.Name = "_labelDescription";
            this._labelDescription.Size = new System.Drawing.Size( 31, 12);
            this._labelDescription.TabIndex = 0;
            this._labelDescription.Text = "説明";
            // 
            // _labelCopyright
            // 
            this._labelCopyright.AutoSize = true;
            this._labelCopyright.BackColor = System.Drawing.Color.Transparent;
            this._labelCopyright.Font = new System.Drawing.Font("MS UI Gothic",  9F,  System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point,  ((byte)(128)));
            this._labelCopyright.Location = new System.Drawing.Point(9,  66);
            this._labelCopyright.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._labelCopyright.Name = "_labelCopyright";
            this._labelCopyright.Size = new System.Drawing.Size(63, 12);
            this._labelCopyright.TabIndex = 0;
            this._labelCopyright.Text = "Copyright";
            // 
            // _labelCompanyName
            // 
            this._labelCompanyName.AutoSize = true;
            this._labelCompanyName.BackColor = System.Drawing.Color.Transparent;
            this._labelCompanyName.Font = new System.Drawing.Font("MS UI Gothic", 9F,  System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point,  ((byte)(128)));
            this._labelCompanyName.Location = new System.Drawing.Point(9,  48);
            this._labelCompanyName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._labelCompanyName.Name = "_labelCompanyName";
            this._labelCompanyName.Size = new System.Drawing.Size(44, 12);
            this._labelCompanyName.TabIndex = 0;
            this._labelCompanyName.Text = "会社名";
            // 
            // _labelProductVersion
            // 
            this._labelProductVersion.AutoSize = true;
            this._labelProductVersion.BackColor = System.Drawing.Color.Transparent;
            this._labelProductVersion.Font = new System.Drawing.Font("MS UI Gothic",  9F,  System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point,  ((byte)(128)));
            this._labelProductVersion.Location = new System.Drawing.Point( 8, 30);
            this._labelProductVersion.Margin = new System.Windows.Forms.Padding( 3,  3,  3,  3);
            this._labelProductVersion.Name = "_labelProductVersion";
            this._labelProductVersion.Size = new System.Drawing.Size( 68, 12);
            this._labelProductVersion.TabIndex = 0;
            this._labelProductVersion.Text = "バージョン名";
            // 
            // _labelProductName
            // 
            this._labelProductName.AutoSize = true;
            this._labelProductName.BackColor = System.Drawing.Color.Transparent;
            this._labelProductName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point,  ((byte)(128)));
            this._labelProductName.Location = new System.Drawing.Point(8, 12);
            this._labelProductName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._labelProductName.Name = "_labelProductName";
            this._labelProductName.Size = new System.Drawing.Size(44, 12);
            this._labelProductName.TabIndex = 0;
            this._labelProductName.Text = "製品名";
            // 
            // _flowLayoutPanelButtons
            // 
            this._flowLayoutPanelButtons.BackColor = System.Drawing.Color.White;
            this._flowLayoutPanelButtons.Controls.Add(this._buttonOK);
            this._flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowLayoutPanelButtons.Location = new System.Drawing.Point( 0,  213);
            this._flowLayoutPanelButtons.Margin = new System.Windows.Forms.Padding( 0);
            this._flowLayoutPanelButtons.Name = "_flowLayoutPanelButtons";
            this._flowLayoutPanelButtons.Size = new System.Drawing.Size(494, 35);
            this._flowLayoutPanelButtons.TabIndex = 2;
            this._flowLayoutPanelButtons.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanelButtons_Paint);
            // 
            // _buttonOK
            // 
            this._buttonOK.Location = new System.Drawing.Point(416,  3);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 0;
            this._buttonOK.Text = "OK";
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // VersionInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 248);
            this.Controls.Add(this._tableLayoutPanelVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CadEcpConv のバージョン情報";
            this._tableLayoutPanelVersion.ResumeLayout(false);
            this._panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).EndInit();
            this._panelVersionInfo.ResumeLayout(false);
            this._panelVersionInfo.PerformLayout();
            this._flowLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
