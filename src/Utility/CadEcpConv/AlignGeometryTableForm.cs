/*
 * Lets the user edit the alignment numbers of a ComponentAlignmentInfoCollection in a grid and
 * writes the edits back into that same collection. The constructor fills one grid row per entry,
 * in enumeration order. Editing any cell raises _isUpdatedTable. The OK handler then rebuilds each
 * entry from its row by index and sets IsUpdated. Cancel clears both flags, so a caller reads
 * IsUpdated after the dialog closes to learn whether the collection's entries were replaced.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data.Ecp;

#endregion

namespace Obmenix.Mems.Utility.CadEcpConv {
	/// <summary>
	/// 幾何配置テーブルフォーム クラス
	/// </summary>
	public class AlignGeometryTableForm :Form {
		#region フィールド

		private System.ComponentModel.IContainer components;

		private DataGridView _dataGridViewAlignGeometry;
		private FlowLayoutPanel _flowLayoutPanelButtons;
		private TableLayoutPanel _tableLayoutPanelAlignGeometry;
		private Button _buttonOK;
		private Button _buttonCancel;
		private DataGridViewTextBoxColumn _componentNameColumn;
		private DataGridViewTextBoxColumn _alignNumberColumn;
		private DataGridViewTextBoxColumn _selfAlignNumberColumn;

		/// <summary>
		/// Raised by the first cell edit; OK writes back only when this is set, so an untouched
		/// table leaves the collection as it was.
		/// </summary>
		private bool _isUpdatedTable;
		/// <summary>
		/// Set only after the write-back in UpdateAlignGeometryParameter and exposed through
		/// IsUpdated.
		/// </summary>
		private bool _isUpdated;

		/// <summary>
		/// The caller's own collection reference; entries are replaced through its indexer, so the
		/// caller sees the edits.
		/// </summary>
		private ComponentAlignmentInfoCollection _alignmentInformations;
		#endregion

		#region メソッド

		#region クリーンアップ

		/// <summary>
		/// 実行中に使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			this._dataGridViewAlignGeometry = new DataGridView();
			this._tableLayoutPanelAlignGeometry = new TableLayoutPanel();
			this._flowLayoutPanelButtons = new FlowLayoutPanel();
			this._buttonCancel = new Button();
			this._buttonOK = new Button();
			this._componentNameColumn = new DataGridViewTextBoxColumn();
			this._alignNumberColumn = new DataGridViewTextBoxColumn();
			this._selfAlignNumberColumn = new DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._dataGridViewAlignGeometry)).BeginInit();
			this._tableLayoutPanelAlignGeometry.SuspendLayout();
			this._flowLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewAlignGeometry
			// 
			this._dataGridViewAlignGeometry.AllowUserToAddRows = false;
			this._dataGridViewAlignGeometry.AllowUserToDeleteRows = false;
			this._dataGridViewAlignGeometry.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this._dataGridViewAlignGeometry.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dataGridViewAlignGeometry.Columns.AddRange(new DataGridViewColumn[] {
            this._componentNameColumn,
            this._alignNumberColumn,
            this._selfAlignNumberColumn});
			this._dataGridViewAlignGeometry.Dock = DockStyle.Fill;
			this._dataGridViewAlignGeometry.Location = new Point(3, 3);
			this._dataGridViewAlignGeometry.Name = "_dataGridViewAlignGeometry";
			this._dataGridViewAlignGeometry.RowHeadersVisible = false;
			this._dataGridViewAlignGeometry.RowTemplate.Height = 21;
			this._dataGridViewAlignGeometry.Size = new Size(386, 433);
			this._dataGridViewAlignGeometry.TabIndex = 0;
			this._dataGridViewAlignGeometry.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewAlignGeometry_CellValueChanged);
			// 
			// tableLayoutPanelAlignGeometry
			// 
			this._tableLayoutPanelAlignGeometry.ColumnCount = 1;
			this._tableLayoutPanelAlignGeometry.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableLayoutPanelAlignGeometry.Controls.Add(this._dataGridViewAlignGeometry, 0, 0);
			this._tableLayoutPanelAlignGeometry.Controls.Add(this._flowLayoutPanelButtons, 0, 1);
			this._tableLayoutPanelAlignGeometry.Dock = DockStyle.Fill;
			this._tableLayoutPanelAlignGeometry.Location = new Point(0, 0);
			this._tableLayoutPanelAlignGeometry.Name = "_tableLayoutPanelAlignGeometry";
			this._tableLayoutPanelAlignGeometry.RowCount = 2;
			this._tableLayoutPanelAlignGeometry.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._tableLayoutPanelAlignGeometry.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			this._tableLayoutPanelAlignGeometry.Size = new Size(392, 474);
			this._tableLayoutPanelAlignGeometry.TabIndex = 1;
			// 
			// flowLayoutPanelButtons
			// 
			this._flowLayoutPanelButtons.Controls.Add(this._buttonCancel);
			this._flowLayoutPanelButtons.Controls.Add(this._buttonOK);
			this._flowLayoutPanelButtons.Dock = DockStyle.Fill;
			this._flowLayoutPanelButtons.FlowDirection = FlowDirection.RightToLeft;
			this._flowLayoutPanelButtons.Location = new Point(3, 442);
			this._flowLayoutPanelButtons.Name = "_flowLayoutPanelButtons";
			this._flowLayoutPanelButtons.Size = new Size(386, 29);
			this._flowLayoutPanelButtons.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this._buttonCancel.DialogResult = DialogResult.Cancel;
			this._buttonCancel.Location = new Point(308, 3);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new Size(75, 23);
			this._buttonCancel.TabIndex = 1;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.UseVisualStyleBackColor = true;
			this._buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this._buttonOK.DialogResult = DialogResult.OK;
			this._buttonOK.Location = new Point(227, 3);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.Size = new Size(75, 23);
			this._buttonOK.TabIndex = 0;
			this._buttonOK.Text = "OK";
			this._buttonOK.UseVisualStyleBackColor = true;
			this._buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// _componentNameColumn
			// 
			this._componentNameColumn.HeaderText = "配置元コンポーネント名";
			this._componentNameColumn.Name = "_componentNameColumn";
			this._componentNameColumn.ReadOnly = true;
			// 
			// _alignNumberColumn
			// 
			this._alignNumberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
			this._alignNumberColumn.DefaultCellStyle = dataGridViewCellStyle7;
			this._alignNumberColumn.HeaderText = "配置番号";
			this._alignNumberColumn.MinimumWidth = 80;
			this._alignNumberColumn.Name = "_alignNumberColumn";
			this._alignNumberColumn.ReadOnly = false;
			this._alignNumberColumn.Width = 80;
			// 
			// _selfAlignNumberColumn
			// 
			this._selfAlignNumberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
			this._selfAlignNumberColumn.DefaultCellStyle = dataGridViewCellStyle8;
			this._selfAlignNumberColumn.HeaderText = "自己配置番号";
			this._selfAlignNumberColumn.MinimumWidth = 100;
			this._selfAlignNumberColumn.Name = "_selfAlignNumberColumn";
			this._selfAlignNumberColumn.ReadOnly = false;
			this._selfAlignNumberColumn.Width = 102;
			// 
			// AlignGeometryTableForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.LightGray;
			this.ClientSize = new Size(392, 474);
			this.Controls.Add(this._tableLayoutPanelAlignGeometry);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "AlignGeometryTableForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "幾何配置情報";
			((System.ComponentModel.ISupportInitialize)(this._dataGridViewAlignGeometry)).EndInit();
			this._tableLayoutPanelAlignGeometry.ResumeLayout(false);
			this._flowLayoutPanelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// 幾何配置テーブルフォーム クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="alignmentInformations">幾何配置情報リスト</param>
		public AlignGeometryTableForm(ComponentAlignmentInfoCollection alignmentInformations) {
			// Must run first, because it creates the grid that SetupAlignGeometryTable fills.
			this.InitializeComponent();
			this._alignmentInformations = alignmentInformations;
			this.SetupAlignGeometryTable();
		}

		/// <summary>
		/// 幾何配置情報を設定します。
		/// </summary>
		/// <returns>幾何配置情報数</returns>
		private int SetupAlignGeometryTable() {
			// A null collection leaves the grid empty; the edit and OK handlers also check for
			// null, so nothing is ever written back.
			if (this._alignmentInformations == null) {
				return 0;
			}
			DataGridViewRow	row = null;
			DataGridViewTextBoxCell cell = null;
			// Cell order must match the indexes read back in UpdateAlignGeometryParameter: 0 is
			// the joint component name, 1 the joint alignment number and 2 the alignment number.
			foreach (ComponentAlignmentInfo info in this._alignmentInformations) {
				row = new DataGridViewRow();
				cell = new DataGridViewTextBoxCell();
				cell.Value = info.JointComponentName;
				row.Cells.Add(cell);

				cell = new DataGridViewTextBoxCell();
				cell.Value = info.JointAlignmentNumber.ToString();
				row.Cells.Add(cell);

				cell = new DataGridViewTextBoxCell();
				cell.Value = info.AlignmentNumber.ToString();
				row.Cells.Add(cell);

				this._dataGridViewAlignGeometry.Rows.Add(row);
			}
			return this._dataGridViewAlignGeometry.Rows.Count;
		}

		/// <summary>
		/// 幾何配置情報を更新します。
		/// </summary>
		private void UpdateAlignGeometryParameter() {
			int count = this._dataGridViewAlignGeometry.Rows.Count;

			// Row index equals collection index because rows were added in enumeration order and
			// the grid does not let the user add or delete rows.
			for (int index = 0; index < count; index++) {
				DataGridViewRow row = this._dataGridViewAlignGeometry.Rows[index];
				ComponentAlignmentInfo oldInfo = this._alignmentInformations[index];
				// Builds a new entry instead of editing the old one, keeping NodeNumber and
				// JointNodeNumber from it. For example, cells "A", "3", "5" with old node numbers
				// 7 and 9 give new ComponentAlignmentInfo(5, 7, "A", 3, 9). int.Parse throws on
				// non-integer text, leaving the earlier rows already replaced.
				this._alignmentInformations[index] = new ComponentAlignmentInfo(int.Parse(row.Cells[2].Value.ToString()), oldInfo.NodeNumber, row.Cells[0].Value.ToString(), int.Parse(row.Cells[1].Value.ToString()), oldInfo.JointNodeNumber);
			}
			this._isUpdated = true;
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 幾何配置情報に変更があったかどうかを示す値を取得します。
		/// </summary>
		public bool IsUpdated {
			get { return this._isUpdated; }
		}
		#endregion

		private void dataGridViewAlignGeometry_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			// Only a flag is raised here; the cell values are parsed later, when OK is pressed.
			if ((this._alignmentInformations != null) && (!this._isUpdatedTable)) {
				this._isUpdatedTable = true;
			}
		}

		/// <summary>
		/// OKボタン Click イベントリスナです。
		/// </summary>
		/// <param name="sender">source of event</param>
		/// <param name="e"><see cref="System.EventArgs"/>Event information returned by processing events</param>
		private void buttonOK_Click(object sender, EventArgs e) {
			if ((this._alignmentInformations != null) && (this._isUpdatedTable)) {
				this.UpdateAlignGeometryParameter();
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Clears both flags so IsUpdated reads false after a cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e) {
			this._isUpdatedTable = false;
			this._isUpdated = false;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
