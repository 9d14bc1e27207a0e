/*
 * Shows a read-only grid built from a ComponentJointNodeCollection. Each joint node gets one row,
 * holding the node's name followed by one cell per joint info, formatted as "component name, node
 * point number". The constructor builds the controls, stores the collection and fills the grid.
 * Columns beyond the first are created while filling, so the grid ends up as wide as its longest
 * row. Nothing is written back, and OK simply closes the dialog.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data.Ecp;
#endregion

namespace Obmenix.Mems.Utility.CadEcpConv {
	/// <summary>
	/// 機械接続テーブルフォーム クラス
	/// </summary>
	public class JointTableForm :Form {
		#region フィールド
		private System.ComponentModel.IContainer components;

		private DataGridView _dataGridViewJointNodes;
		private Button _buttonOK;
		private TableLayoutPanel _tableLayoutPanelJointTable;
		private FlowLayoutPanel _flowLayoutPanelButtons;

		private DataGridViewTextBoxColumn _jointNode;
		private bool _isUpdated;

		private ComponentJointNodeCollection _jointNodes;
		#endregion

		#region プロパティ

		/// <summary>
		/// テーブルが更新されたかどうかを示す値を取得します。
		/// </summary>
		public bool IsUpdated {
			get { return this._isUpdated; }
		}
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
			this._dataGridViewJointNodes = new DataGridView();
			this._buttonOK = new Button();
			this._tableLayoutPanelJointTable = new TableLayoutPanel();
			this._flowLayoutPanelButtons = new FlowLayoutPanel();
			this._jointNode = new DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._dataGridViewJointNodes)).BeginInit();
			this._tableLayoutPanelJointTable.SuspendLayout();
			this._flowLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewJointNodes
			// 
			this._dataGridViewJointNodes.AllowUserToAddRows = false;
			this._dataGridViewJointNodes.AllowUserToDeleteRows = false;
			this._dataGridViewJointNodes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this._dataGridViewJointNodes.BackgroundColor = Color.White;
			this._dataGridViewJointNodes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dataGridViewJointNodes.Columns.AddRange(new DataGridViewColumn[] {
            this._jointNode});
			this._dataGridViewJointNodes.Dock = DockStyle.Fill;
			this._dataGridViewJointNodes.GridColor = Color.Gray;
			this._dataGridViewJointNodes.Location = new Point(3, 3);
			this._dataGridViewJointNodes.Name = "_dataGridViewJointNodes";
			this._dataGridViewJointNodes.RowHeadersVisible = false;
			this._dataGridViewJointNodes.RowTemplate.Height = 21;
			this._dataGridViewJointNodes.Size = new Size(576, 323);
			this._dataGridViewJointNodes.TabIndex = 0;
			// 
			// buttonOK
			// 
			this._buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this._buttonOK.Location = new Point(498, 3);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.Size = new Size(75, 23);
			this._buttonOK.TabIndex = 1;
			this._buttonOK.Text = "OK";
			this._buttonOK.UseVisualStyleBackColor = true;
			this._buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// tableLayoutPanelJointTable
			// 
			this._tableLayoutPanelJointTable.ColumnCount = 1;
			this._tableLayoutPanelJointTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableLayoutPanelJointTable.Controls.Add(this._flowLayoutPanelButtons, 0, 1);
			this._tableLayoutPanelJointTable.Controls.Add(this._dataGridViewJointNodes, 0, 0);
			this._tableLayoutPanelJointTable.Dock = DockStyle.Fill;
			this._tableLayoutPanelJointTable.Location = new Point(5, 5);
			this._tableLayoutPanelJointTable.Name = "_tableLayoutPanelJointTable";
			this._tableLayoutPanelJointTable.RowCount = 2;
			this._tableLayoutPanelJointTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._tableLayoutPanelJointTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			this._tableLayoutPanelJointTable.Size = new Size(582, 364);
			this._tableLayoutPanelJointTable.TabIndex = 2;
			// 
			// flowLayoutPanelButtons
			// 
			this._flowLayoutPanelButtons.Controls.Add(this._buttonOK);
			this._flowLayoutPanelButtons.Dock = DockStyle.Fill;
			this._flowLayoutPanelButtons.FlowDirection = FlowDirection.RightToLeft;
			this._flowLayoutPanelButtons.Location = new Point(3, 332);
			this._flowLayoutPanelButtons.Name = "_flowLayoutPanelButtons";
			this._flowLayoutPanelButtons.Size = new Size(576, 29);
			this._flowLayoutPanelButtons.TabIndex = 0;
			// 
			// jointNode
			// 
			this._jointNode.HeaderText = "joint node 名";
			this._jointNode.Name = "_jointNode";
			this._jointNode.ReadOnly = true;
			// 
			// JointTableForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.LightGray;
			this.ClientSize = new Size(592, 374);
			this.Controls.Add(this._tableLayoutPanelJointTable);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "JointTableForm";
			this.Padding = new Padding(5);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "機械接続テーブル";
			((System.ComponentModel.ISupportInitialize)(this._dataGridViewJointNodes)).EndInit();
			this._tableLayoutPanelJointTable.ResumeLayout(false);
			this._flowLayoutPanelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 機械接続テーブルフォーム クラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="jointNodes">接続元 ComponentJointNode リスト</param>
		public JointTableForm(ComponentJointNodeCollection jointNodes) {
			this.InitializeComponent();
			// Stored before SetupJointNodeTable, which reads it.
			this._jointNodes = jointNodes;
			this.SetupJointNodeTable();
		}

		/// <summary>
		/// 機械接続情報を設定します。
		/// </summary>
		/// <returns>機械接続情報数</returns>
		private int SetupJointNodeTable() {
			// A null collection leaves only the name column and no rows.
			if (this._jointNodes == null) {
				return 0;
			}
			int count = 0;
			int columncount = 0;
			string columName = string.Empty;

			ComponentJointInfoCollection infos = null;
			DataGridViewRow	row = null;
			DataGridViewTextBoxCell cell = null;
			foreach (ComponentJointNode node in this._jointNodes) {
				row = new DataGridViewRow();
				cell = new DataGridViewTextBoxCell();
				cell.Value = node.Name;
				row.Cells.Add(cell);
				// Every cell is read-only, so the table only displays data.
				cell.ReadOnly = true;

				infos = node.JointInformations;
				foreach (ComponentJointInfo info in infos) {
					cell = new DataGridViewTextBoxCell();
					// One cell per joint info, e.g. component "B" with node point 4 shows as "B,
					// 4".
					cell.Value = info.ComponentName + ", " + info.NodePointNumber.ToString();
					row.Cells.Add(cell);
					cell.ReadOnly = true;
				}
				// Columns grow to fit the longest row seen so far. With 1 column and a node
				// holding 3 infos, the row has 4 cells, so _jointItemColumn1 to _jointItemColumn3
				// are added. This happens before Rows.Add so that every cell in the row has a
				// column.
				count = this._dataGridViewJointNodes.ColumnCount;
				columncount = row.Cells.Count;
				if (count < columncount) {
					for (int index = count; index < columncount; index++) {
						columName = "_jointItemColumn" + index.ToString();
						this._dataGridViewJointNodes.Columns.Add(columName, "コンポーネント名 機械節点番号");
					}
				}
				this._dataGridViewJointNodes.Rows.Add(row);
			}
			return this._dataGridViewJointNodes.Rows.Count;
		}
		#endregion

		#region イベント リスナ

		/// <summary>
		/// Closes the dialog; the grid is read-only, so there are no edits to apply.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}
}
