namespace Obmenix.Mems.Utility.CadEcpConv
{
	partial class CadEcpConvForm
	{
		/// <summary>
		/// 必要なデザイナ変数です｡
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします｡
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true 、破棄されない場合は false です｡</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです｡このメソッドの内容を
		/// コード エディタで変更しないでください｡
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CadEcpConvForm));
            this._labelDeviceName = new System.Windows.Forms.Label();
            this._textBoxDeviceName = new System.Windows.Forms.TextBox();
            this._labelViewDir = new System.Windows.Forms.Label();
            this._comboBoxViewDir = new System.Windows.Forms.ComboBox();
            this._labelComponentTable = new System.Windows.Forms.Label();
            this._dataGridViewComponentTable = new System.Windows.Forms.DataGridView();
            this._componentNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._componentTypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._cadFileNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._rotateFlipTypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._buttonExecuteColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this._parameterSetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._alignmentInformationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._commentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEcpViewer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpCompList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorHelp1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemVersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripContainerMain = new System.Windows.Forms.ToolStripContainer();
            this._tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._flowLayoutPanelBottomButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._buttonExportCadFile = new System.Windows.Forms.Button();
            this._buttonViewJointTable = new System.Windows.Forms.Button();
            this._panelBackBoad = new System.Windows.Forms.Panel();
            this._buttonImportCadFile = new System.Windows.Forms.Button();
            this._buttonAutoRename = new System.Windows.Forms.Button();
            this._buttonAllExecute = new System.Windows.Forms.Button();
            this._buttonAddRow = new System.Windows.Forms.Button();
            this._buttonDeleteRow = new System.Windows.Forms.Button();
            this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewComponentTable)).BeginInit();
            this._menuStripMain.SuspendLayout();
            this._toolStripContainerMain.ContentPanel.SuspendLayout();
            this._toolStripContainerMain.TopToolStripPanel.SuspendLayout();
            this._toolStripContainerMain.SuspendLayout();
            this._tableLayoutPanelMain.SuspendLayout();
            this._flowLayoutPanelBottomButtons.SuspendLayout();
            this._panelBackBoad.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelDeviceName
            // 
            this._labelDeviceName.AutoSize = true;
            this._labelDeviceName.Location = new System.Drawing.Point(174, 9);
            this._labelDeviceName.Name = "_labelDeviceName";
            this._labelDeviceName.Size = new System.Drawing.Size(55, 12);
            this._labelDeviceName.TabIndex = 2;
            this._labelDeviceName.Text = "デバイス名";
            // 
            // _textBoxDeviceName
            // 
            this._textBoxDeviceName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._textBoxDeviceName.Location = new System.Drawing.Point(232, 3);
            this._textBoxDeviceName.Name = "_textBoxDeviceName";
            this._textBoxDeviceName.Size = new System.Drawing.Size(164, 19);
            this._textBoxDeviceName.TabIndex = 3;
            this._textBoxDeviceName.Leave += new System.EventHandler(this.textBoxDeviceName_Leave);
            // 
            // _labelViewDir
            // 
            this._labelViewDir.AutoSize = true;
            this._labelViewDir.Location = new System.Drawing.Point(6, 9);
            this._labelViewDir.Name = "_labelViewDir";
            this._labelViewDir.Size = new System.Drawing.Size(55, 12);
            this._labelViewDir.TabIndex = 0;
            this._labelViewDir.Text = "ビュー方向";
            // 
            // _comboBoxViewDir
            // 
            this._comboBoxViewDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxViewDir.FormattingEnabled = true;
            this._comboBoxViewDir.Location = new System.Drawing.Point(64, 3);
            this._comboBoxViewDir.Name = "_comboBoxViewDir";
            this._comboBoxViewDir.Size = new System.Drawing.Size(101, 20);
            this._comboBoxViewDir.TabIndex = 1;
            this._comboBoxViewDir.SelectedIndexChanged += new System.EventHandler(this.comboBoxViewDir_SelectedIndexChanged);
            // 
            // _labelComponentTable
            // 
            this._labelComponentTable.AutoSize = true;
            this._labelComponentTable.Location = new System.Drawing.Point(6, 39);
            this._labelComponentTable.Name = "_labelComponentTable";
            this._labelComponentTable.Size = new System.Drawing.Size(107, 12);
            this._labelComponentTable.TabIndex = 4;
            this._labelComponentTable.Text = "コンポーネントテーブル";
            // 
            // _dataGridViewComponentTable
            // 
            this._dataGridViewComponentTable.AllowUserToAddRows = false;
            this._dataGridViewComponentTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dataGridViewComponentTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridViewComponentTable.BackgroundColor = System.Drawing.Color.White;
            this._dataGridViewComponentTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._dataGridViewComponentTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridViewComponentTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._componentNameColumn,
            this._componentTypeColumn,
            this._cadFileNameColumn,
            this._rotateFlipTypeColumn,
            this._buttonExecuteColumn,
            this._parameterSetColumn,
            this._alignmentInformationColumn,
            this._commentColumn});
            this._dataGridViewComponentTable.GridColor = System.Drawing.Color.Gray;
            this._dataGridViewComponentTable.Location = new System.Drawing.Point(3, 54);
            this._dataGridViewComponentTable.Name = "_dataGridViewComponentTable";
            this._dataGridViewComponentTable.RowHeadersVisible = false;
            this._dataGridViewComponentTable.RowTemplate.Height = 21;
            this._dataGridViewComponentTable.Size = new System.Drawing.Size(882, 314);
            this._dataGridViewComponentTable.TabIndex = 5;
            this._dataGridViewComponentTable.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewComponentTable_CellDoubleClick);
            this._dataGridViewComponentTable.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewComponentTable_RowsAdded);
            this._dataGridViewComponentTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewComponentTable_CellEndEdit);
            this._dataGridViewComponentTable.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewComponentTable_CellClick);
            this._dataGridViewComponentTable.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewComponentTable_EditingControlShowing);
            this._dataGridViewComponentTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewComponentTable_KeyDown);
            this._dataGridViewComponentTable.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewComponentTable_RowsRemoved);
            // 
            // _componentNameColumn
            // 
            this._componentNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._componentNameColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this._componentNameColumn.FillWeight = 23.59125F;
            this._componentNameColumn.HeaderText = "コンポーネント名";
            this._componentNameColumn.Name = "_componentNameColumn";
            this._componentNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _componentTypeColumn
            // 
            this._componentTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._componentTypeColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this._componentTypeColumn.HeaderText = "コンポーネントタイプ";
            this._componentTypeColumn.MaxDropDownItems = 15;
            this._componentTypeColumn.MinimumWidth = 110;
            this._componentTypeColumn.Name = "_componentTypeColumn";
            this._componentTypeColumn.Width = 110;
            // 
            // _cadFileNameColumn
            // 
            this._cadFileNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._cadFileNameColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this._cadFileNameColumn.FillWeight = 23.59125F;
            this._cadFileNameColumn.HeaderText = "3D CAD ファイル名";
            this._cadFileNameColumn.Name = "_cadFileNameColumn";
            this._cadFileNameColumn.ReadOnly = true;
            this._cadFileNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._cadFileNameColumn.Width = 150;
            // 
            // _rotateFlipTypeColumn
            // 
            this._rotateFlipTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._rotateFlipTypeColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this._rotateFlipTypeColumn.HeaderText = "反転回転";
            this._rotateFlipTypeColumn.MinimumWidth = 80;
            this._rotateFlipTypeColumn.Name = "_rotateFlipTypeColumn";
            this._rotateFlipTypeColumn.Width = 80;
            // 
            // _buttonExecuteColumn
            // 
            this._buttonExecuteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this._buttonExecuteColumn.HeaderText = "パラメータ抽出";
            this._buttonExecuteColumn.MinimumWidth = 60;
            this._buttonExecuteColumn.Name = "_buttonExecuteColumn";
            this._buttonExecuteColumn.ReadOnly = true;
            this._buttonExecuteColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._buttonExecuteColumn.ToolTipText = "実行";
            this._buttonExecuteColumn.Width = 60;
            // 
            // _parameterSetColumn
            // 
            this._parameterSetColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._parameterSetColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this._parameterSetColumn.HeaderText = "パラメータ";
            this._parameterSetColumn.MinimumWidth = 30;
            this._parameterSetColumn.Name = "_parameterSetColumn";
            this._parameterSetColumn.ReadOnly = true;
            this._parameterSetColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._parameterSetColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _alignmentInformationColumn
            // 
            this._alignmentInformationColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._alignmentInformationColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this._alignmentInformationColumn.HeaderText = "幾何配置情報";
            this._alignmentInformationColumn.MinimumWidth = 60;
            this._alignmentInformationColumn.Name = "_alignmentInformationColumn";
            this._alignmentInformationColumn.ReadOnly = true;
            this._alignmentInformationColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _commentColumn
            // 
            this._commentColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._commentColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this._commentColumn.FillWeight = 23.59125F;
            this._commentColumn.HeaderText = "コメント";
            this._commentColumn.Name = "_commentColumn";
            this._commentColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _saveFileDialog
            // 
            this._saveFileDialog.Title = "保存";
            // 
            // _menuStripMain
            // 
            this._menuStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this._menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemView,
            this.toolStripMenuItemHelp});
            this._menuStripMain.Location = new System.Drawing.Point(0, 0);
            this._menuStripMain.Name = "_menuStripMain";
            this._menuStripMain.Size = new System.Drawing.Size(892, 24);
            this._menuStripMain.TabIndex = 9;
            this._menuStripMain.Text = "menuStrip1";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFileNew,
            this.toolStripMenuItemFileOpen,
            this.toolStripSeparatorFile1,
            this.toolStripMenuItemFileSave,
            this.toolStripMenuItemFileSaveAs,
            this.toolStripSeparatorFile2,
            this.toolStripMenuItemFileExit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            this.toolStripMenuItemFile.Size = new System.Drawing.Size(66, 20);
            this.toolStripMenuItemFile.Text = "ファイル(&F)";
            // 
            // toolStripMenuItemFileNew
            // 
            this.toolStripMenuItemFileNew.Image = global::Obmenix.Mems.Utility.CadEcpConv.Properties.Resources.NewDocumentHS;
            this.toolStripMenuItemFileNew.Name = "toolStripMenuItemFileNew";
            this.toolStripMenuItemFileNew.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFileNew.Text = "新規作成(&N)";
            this.toolStripMenuItemFileNew.Click += new System.EventHandler(this.toolStripMenuItemNew_Click);
            // 
            // toolStripMenuItemFileOpen
            // 
            this.toolStripMenuItemFileOpen.Image = global::Obmenix.Mems.Utility.CadEcpConv.Properties.Resources.openHS;
            this.toolStripMenuItemFileOpen.Name = "toolStripMenuItemFileOpen";
            this.toolStripMenuItemFileOpen.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFileOpen.Text = "開く(&O)";
            this.toolStripMenuItemFileOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripSeparatorFile1
            // 
            this.toolStripSeparatorFile1.Name = "toolStripSeparatorFile1";
            this.toolStripSeparatorFile1.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItemFileSave
            // 
            this.toolStripMenuItemFileSave.Enabled = false;
            this.toolStripMenuItemFileSave.Image = global::Obmenix.Mems.Utility.CadEcpConv.Properties.Resources.saveHS;
            this.toolStripMenuItemFileSave.Name = "toolStripMenuItemFileSave";
            this.toolStripMenuItemFileSave.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFileSave.Text = "保存(&S)";
            this.toolStripMenuItemFileSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemFileSaveAs
            // 
            this.toolStripMenuItemFileSaveAs.Enabled = false;
            this.toolStripMenuItemFileSaveAs.Name = "toolStripMenuItemFileSaveAs";
            this.toolStripMenuItemFileSaveAs.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFileSaveAs.Text = "名前を付けて保存(&A)...";
            this.toolStripMenuItemFileSaveAs.Click += new System.EventHandler(this.toolStripMenuItemSaveAs_Click);
            // 
            // toolStripSeparatorFile2
            // 
            this.toolStripSeparatorFile2.Name = "toolStripSeparatorFile2";
            this.toolStripSeparatorFile2.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItemFileExit
            // 
            this.toolStripMenuItemFileExit.Name = "toolStripMenuItemFileExit";
            this.toolStripMenuItemFileExit.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemFileExit.Text = "終了(&X)";
            this.toolStripMenuItemFileExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemEcpViewer});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            this.toolStripMenuItemView.Size = new System.Drawing.Size(57, 20);
            this.toolStripMenuItemView.Text = "表示(&V)";
            // 
            // toolStripMenuItemEcpViewer
            // 
            this.toolStripMenuItemEcpViewer.Name = "toolStripMenuItemEcpViewer";
            this.toolStripMenuItemEcpViewer.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemEcpViewer.Text = "ECPビューア";
            this.toolStripMenuItemEcpViewer.Click += new System.EventHandler(this.toolStripMenuItemEcpViewer_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHelpManual,
            this.toolStripMenuItemHelpCompList,
            this.toolStripSeparatorHelp1,
            this.toolStripMenuItemVersionInfo});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Size = new System.Drawing.Size(62, 20);
            this.toolStripMenuItemHelp.Text = "ヘルプ(&H)";
            // 
            // toolStripMenuItemHelpManual
            // 
            this.toolStripMenuItemHelpManual.Name = "toolStripMenuItemHelpManual";
            this.toolStripMenuItemHelpManual.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItemHelpManual.Text = "操作マニュアル";
            this.toolStripMenuItemHelpManual.Click += new System.EventHandler(this.toolStripMenuItemHelpManual_Click);
            // 
            // toolStripMenuItemHelpCompList
            // 
            this.toolStripMenuItemHelpCompList.Name = "toolStripMenuItemHelpCompList";
            this.toolStripMenuItemHelpCompList.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItemHelpCompList.Text = "コンポーネント一覧表";
            this.toolStripMenuItemHelpCompList.Click += new System.EventHandler(this.toolStripMenuItemHelpCompList_Click);
            // 
            // toolStripSeparatorHelp1
            // 
            this.toolStripSeparatorHelp1.Name = "toolStripSeparatorHelp1";
            this.toolStripSeparatorHelp1.Size = new System.Drawing.Size(167, 6);
            // 
            // toolStripMenuItemVersionInfo
            // 
            this.toolStripMenuItemVersionInfo.Name = "toolStripMenuItemVersionInfo";
            this.toolStripMenuItemVersionInfo.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItemVersionInfo.Text = "バージョン情報(&A)";
            this.toolStripMenuItemVersionInfo.Click += new System.EventHandler(this.toolStripMenuItemVersionInfo_Click);
            // 
            // _toolStripContainerMain
            // 
            // 
            // _toolStripContainerMain.ContentPanel
            // 
            this._toolStripContainerMain.ContentPanel.AutoScroll = true;
            this._toolStripContainerMain.ContentPanel.Controls.Add(this._tableLayoutPanelMain);
            this._toolStripContainerMain.ContentPanel.Size = new System.Drawing.Size(892, 442);
            this._toolStripContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._toolStripContainerMain.Location = new System.Drawing.Point(0, 0);
            this._toolStripContainerMain.Name = "_toolStripContainerMain";
            this._toolStripContainerMain.Size = new System.Drawing.Size(892, 466);
            this._toolStripContainerMain.TabIndex = 10;
            this._toolStripContainerMain.Text = "toolStripContainer1";
            // 
            // _toolStripContainerMain.TopToolStripPanel
            // 
            this._toolStripContainerMain.TopToolStripPanel.Controls.Add(this._menuStripMain);
            // 
            // _tableLayoutPanelMain
            // 
            this._tableLayoutPanelMain.BackColor = System.Drawing.Color.Silver;
            this._tableLayoutPanelMain.ColumnCount = 1;
            this._tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelMain.Controls.Add(this._flowLayoutPanelBottomButtons, 0, 1);
            this._tableLayoutPanelMain.Controls.Add(this._panelBackBoad, 0, 0);
            this._tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanelMain.Name = "_tableLayoutPanelMain";
            this._tableLayoutPanelMain.RowCount = 2;
            this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._tableLayoutPanelMain.Size = new System.Drawing.Size(892, 442);
            this._tableLayoutPanelMain.TabIndex = 8;
            // 
            // _flowLayoutPanelBottomButtons
            // 
            this._flowLayoutPanelBottomButtons.BackColor = System.Drawing.Color.Silver;
            this._flowLayoutPanelBottomButtons.Controls.Add(this._buttonExportCadFile);
            this._flowLayoutPanelBottomButtons.Controls.Add(this._buttonViewJointTable);
            this._flowLayoutPanelBottomButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowLayoutPanelBottomButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowLayoutPanelBottomButtons.Location = new System.Drawing.Point(0, 407);
            this._flowLayoutPanelBottomButtons.Margin = new System.Windows.Forms.Padding(0);
            this._flowLayoutPanelBottomButtons.Name = "_flowLayoutPanelBottomButtons";
            this._flowLayoutPanelBottomButtons.Size = new System.Drawing.Size(892, 35);
            this._flowLayoutPanelBottomButtons.TabIndex = 0;
            // 
            // _buttonExportCadFile
            // 
            this._buttonExportCadFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonExportCadFile.Enabled = false;
            this._buttonExportCadFile.Location = new System.Drawing.Point(739, 3);
            this._buttonExportCadFile.Name = "_buttonExportCadFile";
            this._buttonExportCadFile.Size = new System.Drawing.Size(150, 23);
            this._buttonExportCadFile.TabIndex = 9;
            this._buttonExportCadFile.Text = "3D CAD ファイルの出力";
            this._buttonExportCadFile.UseVisualStyleBackColor = true;
            this._buttonExportCadFile.Visible = false;
            this._buttonExportCadFile.Click += new System.EventHandler(this.buttonExportCadFile_Click);
            // 
            // _buttonViewJointTable
            // 
            this._buttonViewJointTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonViewJointTable.Enabled = false;
            this._buttonViewJointTable.Location = new System.Drawing.Point(583, 3);
            this._buttonViewJointTable.Name = "_buttonViewJointTable";
            this._buttonViewJointTable.Size = new System.Drawing.Size(150, 23);
            this._buttonViewJointTable.TabIndex = 8;
            this._buttonViewJointTable.Text = "機械接続テーブルの表示";
            this._buttonViewJointTable.UseVisualStyleBackColor = true;
            this._buttonViewJointTable.Visible = false;
            this._buttonViewJointTable.Click += new System.EventHandler(this.buttonViewJointTable_Click);
            // 
            // _panelBackBoad
            // 
            this._panelBackBoad.BackColor = System.Drawing.Color.DimGray;
            this._panelBackBoad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panelBackBoad.Controls.Add(this._buttonImportCadFile);
            this._panelBackBoad.Controls.Add(this._buttonAutoRename);
            this._panelBackBoad.Controls.Add(this._buttonAllExecute);
            this._panelBackBoad.Controls.Add(this._buttonAddRow);
            this._panelBackBoad.Controls.Add(this._buttonDeleteRow);
            this._panelBackBoad.Controls.Add(this._dataGridViewComponentTable);
            this._panelBackBoad.Controls.Add(this._labelComponentTable);
            this._panelBackBoad.Controls.Add(this._labelDeviceName);
            this._panelBackBoad.Controls.Add(this._textBoxDeviceName);
            this._panelBackBoad.Controls.Add(this._comboBoxViewDir);
            this._panelBackBoad.Controls.Add(this._labelViewDir);
            this._panelBackBoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelBackBoad.Location = new System.Drawing.Point(0, 0);
            this._panelBackBoad.Margin = new System.Windows.Forms.Padding(0);
            this._panelBackBoad.Name = "_panelBackBoad";
            this._panelBackBoad.Padding = new System.Windows.Forms.Padding(3);
            this._panelBackBoad.Size = new System.Drawing.Size(892, 407);
            this._panelBackBoad.TabIndex = 1;
            // 
            // _buttonImportCadFile
            // 
            this._buttonImportCadFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonImportCadFile.Location = new System.Drawing.Point(712, 4);
            this._buttonImportCadFile.Name = "_buttonImportCadFile";
            this._buttonImportCadFile.Size = new System.Drawing.Size(170, 23);
            this._buttonImportCadFile.TabIndex = 9;
            this._buttonImportCadFile.Text = "3D CAD ファイルの一括入力";
            this._buttonImportCadFile.UseVisualStyleBackColor = true;
            this._buttonImportCadFile.Visible = false;
            this._buttonImportCadFile.Click += new System.EventHandler(this.buttonImportCadFile_Click);
            // 
            // _buttonAutoRename
            // 
            this._buttonAutoRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonAutoRename.Location = new System.Drawing.Point(489, 374);
            this._buttonAutoRename.Name = "_buttonAutoRename";
            this._buttonAutoRename.Size = new System.Drawing.Size(150, 23);
            this._buttonAutoRename.TabIndex = 10;
            this._buttonAutoRename.Text = "コンポーネント名の自動割当";
            this._buttonAutoRename.UseVisualStyleBackColor = true;
            this._buttonAutoRename.Click += new System.EventHandler(this.buttonAutoRename_Click);
            // 
            // _buttonAllExecute
            // 
            this._buttonAllExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonAllExecute.Location = new System.Drawing.Point(645, 374);
            this._buttonAllExecute.Name = "_buttonAllExecute";
            this._buttonAllExecute.Size = new System.Drawing.Size(75, 23);
            this._buttonAllExecute.TabIndex = 6;
            this._buttonAllExecute.Text = "一括実行";
            this._buttonAllExecute.UseVisualStyleBackColor = true;
            this._buttonAllExecute.Click += new System.EventHandler(this.buttonAllExecute_Click);
            // 
            // _buttonAddRow
            // 
            this._buttonAddRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonAddRow.Location = new System.Drawing.Point(726, 374);
            this._buttonAddRow.Name = "_buttonAddRow";
            this._buttonAddRow.Size = new System.Drawing.Size(75, 23);
            this._buttonAddRow.TabIndex = 7;
            this._buttonAddRow.Text = "Comp追加";
            this._buttonAddRow.UseVisualStyleBackColor = true;
            this._buttonAddRow.Click += new System.EventHandler(this.buttonAddRow_Click);
            // 
            // _buttonDeleteRow
            // 
            this._buttonDeleteRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonDeleteRow.Location = new System.Drawing.Point(807, 374);
            this._buttonDeleteRow.Name = "_buttonDeleteRow";
            this._buttonDeleteRow.Size = new System.Drawing.Size(75, 23);
            this._buttonDeleteRow.TabIndex = 8;
            this._buttonDeleteRow.Text = "Comp削除";
            this._buttonDeleteRow.UseVisualStyleBackColor = true;
            this._buttonDeleteRow.Click += new System.EventHandler(this.buttonDeleteRow_Click);
            // 
            // _openFileDialog
            // 
            this._openFileDialog.AddExtension = false;
            // 
            // CadEcpConvForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(892, 466);
            this.Controls.Add(this._toolStripContainerMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._menuStripMain;
            this.Name = "CadEcpConvForm";
            this.Text = "等価回路パラメータ表";
            this.Load += new System.EventHandler(this.CadEcpConvForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CadEcpConvForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewComponentTable)).EndInit();
            this._menuStripMain.ResumeLayout(false);
            this._menuStripMain.PerformLayout();
            this._toolStripContainerMain.ContentPanel.ResumeLayout(false);
            this._toolStripContainerMain.TopToolStripPanel.ResumeLayout(false);
            this._toolStripContainerMain.TopToolStripPanel.PerformLayout();
            this._toolStripContainerMain.ResumeLayout(false);
            this._toolStripContainerMain.PerformLayout();
            this._tableLayoutPanelMain.ResumeLayout(false);
            this._flowLayoutPanelBottomButtons.ResumeLayout(false);
            this._panelBackBoad.ResumeLayout(false);
            this._panelBackBoad.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		#region コンポーネント
        private System.Windows.Forms.Label _labelDeviceName;
        private System.Windows.Forms.TextBox _textBoxDeviceName;
        private System.Windows.Forms.Label _labelViewDir;
        private System.Windows.Forms.ComboBox _comboBoxViewDir;
        private System.Windows.Forms.Label _labelComponentTable;
        private System.Windows.Forms.DataGridView _dataGridViewComponentTable;
		private System.Windows.Forms.SaveFileDialog _saveFileDialog;
		private System.Windows.Forms.MenuStrip _menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileNew;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileOpen;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileSave;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileSaveAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileExit;
		private System.Windows.Forms.ToolStripContainer _toolStripContainerMain;
		private System.Windows.Forms.OpenFileDialog _openFileDialog;
        private System.Windows.Forms.Button _buttonExportCadFile;
        private System.Windows.Forms.Button _buttonViewJointTable;
		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelMain;
		private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanelBottomButtons;
		private System.Windows.Forms.Panel _panelBackBoad;
        private System.Windows.Forms.Button _buttonAutoRename;
        private System.Windows.Forms.Button _buttonAllExecute;
        private System.Windows.Forms.Button _buttonAddRow;
        private System.Windows.Forms.Button _buttonDeleteRow;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelpManual;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemHelpCompList;
		private System.Windows.Forms.Button _buttonImportCadFile;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorHelp1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemVersionInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn _componentNameColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn _componentTypeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _cadFileNameColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn _rotateFlipTypeColumn;
		private System.Windows.Forms.DataGridViewButtonColumn _buttonExecuteColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _parameterSetColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _alignmentInformationColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _commentColumn;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemView;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEcpViewer;
		#endregion
	}
}
