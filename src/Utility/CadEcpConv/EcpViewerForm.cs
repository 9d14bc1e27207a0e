/*
 * Shows an EcpDataSet in an EcpView control placed in the top row of a table panel, and offers a
 * View menu to toggle labels, origin and grid, a status bar with the object coordinates under the
 * mouse, wheel zoom, and a parameter dialog for a double-clicked component. The constructor builds
 * the designer controls first, then adds the view and syncs its visibility flags with the menu
 * check marks. View states start from a static EcpViewStateManager shared by every instance of
 * this form, and the option dialog writes accepted settings back to it, so later viewers open with
 * them. Component edits reported by the view set the owner's Updated flag.
 */
namespace Obmenix.Mems.Utility.CadEcpConv
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using Obmenix.Mems.Libraries.Data;
	using Obmenix.Mems.Libraries.Data.Ecp;
	using Obmenix.Mems.Libraries.Geometry;
	using Obmenix.Mems.Libraries.Geometry.Geometry2D;
	using Obmenix.Mems.Libraries.Windows.Controls;

	/// <summary>
	/// 算出装置構造データ描画フォーム クラス
	/// </summary>
	public class EcpViewerForm : Form
	{
		#region コントロール

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.Button buttonOK;


		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only created by the designer when nonvisual components exist, so it
			// can be null here; with disposing false only the base class cleanup runs.
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}

			base.Dispose( disposing );
		}


		/// <summary>
		/// デザイナーサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EcpViewerForm));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.toolStripContainerMain = new System.Windows.Forms.ToolStripContainer();
			this.statusStripMain = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelCoordinates = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemComponentName = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAlignmentNumber = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemJointNodeNumber = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripViewSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemOrigin = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripViewSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemOption = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripStatusLabelMain = new System.Windows.Forms.ToolStripStatusLabel();
			this.tableLayoutPanel.SuspendLayout();
			this.flowLayoutPanel.SuspendLayout();
			this.toolStripContainerMain.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainerMain.ContentPanel.SuspendLayout();
			this.toolStripContainerMain.TopToolStripPanel.SuspendLayout();
			this.toolStripContainerMain.SuspendLayout();
			this.statusStripMain.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel, 0, 1);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(592, 520);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Controls.Add(this.buttonOK);
			this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel.Location = new System.Drawing.Point(3, 488);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(586, 29);
			this.flowLayoutPanel.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(508, 3);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// toolStripContainerMain
			// 
			// 
			// toolStripContainerMain.BottomToolStripPanel
			// 
			this.toolStripContainerMain.BottomToolStripPanel.Controls.Add(this.statusStripMain);
			// 
			// toolStripContainerMain.ContentPanel
			// 
			this.toolStripContainerMain.ContentPanel.Controls.Add(this.tableLayoutPanel);
			this.toolStripContainerMain.ContentPanel.Size = new System.Drawing.Size(592, 520);
			this.toolStripContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainerMain.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainerMain.Name = "toolStripContainerMain";
			this.toolStripContainerMain.Size = new System.Drawing.Size(592, 566);
			this.toolStripContainerMain.TabIndex = 1;
			this.toolStripContainerMain.Text = "toolStripContainer1";
			// 
			// toolStripContainerMain.TopToolStripPanel
			// 
			this.toolStripContainerMain.TopToolStripPanel.Controls.Add(this.menuStripMain);
			// 
			// statusStripMain
			// 
			this.statusStripMain.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMain,
            this.toolStripStatusLabelCoordinates});
			this.statusStripMain.Location = new System.Drawing.Point(0, 0);
			this.statusStripMain.Name = "statusStripMain";
			this.statusStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			this.statusStripMain.Size = new System.Drawing.Size(592, 22);
			this.statusStripMain.TabIndex = 0;
			// 
			// toolStripStatusLabelCoordinates
			// 
			this.toolStripStatusLabelCoordinates.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.toolStripStatusLabelCoordinates.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.toolStripStatusLabelCoordinates.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
			this.toolStripStatusLabelCoordinates.Name = "toolStripStatusLabelCoordinates";
			this.toolStripStatusLabelCoordinates.Size = new System.Drawing.Size(288, 17);
			this.toolStripStatusLabelCoordinates.Spring = true;
			this.toolStripStatusLabelCoordinates.Text = "2D Coordinates";
			this.toolStripStatusLabelCoordinates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// menuStripMain
			// 
			this.menuStripMain.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemView});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(592, 24);
			this.menuStripMain.TabIndex = 0;
			this.menuStripMain.Text = "menuStrip1";
			// 
			// toolStripMenuItemView
			// 
			this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemComponentName,
            this.toolStripMenuItemAlignmentNumber,
            this.toolStripMenuItemJointNodeNumber,
            this.toolStripViewSeparator1,
            this.toolStripMenuItemOrigin,
            this.toolStripMenuItemGrid,
            this.toolStripViewSeparator2,
            this.toolStripMenuItemOption});
			this.toolStripMenuItemView.Name = "toolStripMenuItemView";
			this.toolStripMenuItemView.Size = new System.Drawing.Size(57, 20);
			this.toolStripMenuItemView.Text = "表示(&V)";
			// 
			// toolStripMenuItemComponentName
			// 
			this.toolStripMenuItemComponentName.Checked = true;
			this.toolStripMenuItemComponentName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemComponentName.Name = "toolStripMenuItemComponentName";
			this.toolStripMenuItemComponentName.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemComponentName.Text = "コンポーネント名";
			this.toolStripMenuItemComponentName.Click += new System.EventHandler(this.toolStripMenuItemComponentName_Click);
			// 
			// toolStripMenuItemAlignmentNumber
			// 
			this.toolStripMenuItemAlignmentNumber.Checked = true;
			this.toolStripMenuItemAlignmentNumber.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemAlignmentNumber.Name = "toolStripMenuItemAlignmentNumber";
			this.toolStripMenuItemAlignmentNumber.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemAlignmentNumber.Text = "幾何配置番号";
			this.toolStripMenuItemAlignmentNumber.Click += new System.EventHandler(this.toolStripMenuItemAlignmentNumber_Click);
			// 
			// toolStripMenuItemJointNodeNumber
			// 
			this.toolStripMenuItemJointNodeNumber.Checked = true;
			this.toolStripMenuItemJointNodeNumber.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItemJointNodeNumber.Name = "toolStripMenuItemJointNodeNumber";
			this.toolStripMenuItemJointNodeNumber.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemJointNodeNumber.Text = "機械接続番号";
			this.toolStripMenuItemJointNodeNumber.Click += new System.EventHandler(this.toolStripMenuItemJointNodeNumber_Click);
			// 
			// toolStripViewSeparator1
			// 
			this.toolStripViewSeparator1.Name = "toolStripViewSeparator1";
			this.toolStripViewSeparator1.Size = new System.Drawing.Size(143, 6);
			// 
			// toolStripMenuItemOrigin
			// 
			this.toolStripMenuItemOrigin.Name = "toolStripMenuItemOrigin";
			this.toolStripMenuItemOrigin.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemOrigin.Text = "原点";
			this.toolStripMenuItemOrigin.Click += new System.EventHandler(this.toolStripMenuItemOrigin_Click);
			// 
			// toolStripMenuItemGrid
			// 
			this.toolStripMenuItemGrid.Name = "toolStripMenuItemGrid";
			this.toolStripMenuItemGrid.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemGrid.Text = "グリッド";
			this.toolStripMenuItemGrid.Click += new System.EventHandler(this.toolStripMenuItemGrid_Click);
			// 
			// toolStripViewSeparator2
			// 
			this.toolStripViewSeparator2.Name = "toolStripViewSeparator2";
			this.toolStripViewSeparator2.Size = new System.Drawing.Size(143, 6);
			// 
			// toolStripMenuItemOption
			// 
			this.toolStripMenuItemOption.Name = "toolStripMenuItemOption";
			this.toolStripMenuItemOption.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuItemOption.Text = "オプション(&O)";
			this.toolStripMenuItemOption.Click += new System.EventHandler(this.toolStripMenuItemOption_Click);
			// 
			// toolStripStatusLabelMain
			// 
			this.toolStripStatusLabelMain.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
			this.toolStripStatusLabelMain.Name = "toolStripStatusLabelMain";
			this.toolStripStatusLabelMain.Size = new System.Drawing.Size(288, 17);
			this.toolStripStatusLabelMain.Spring = true;
			// 
			// EcpViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(592, 566);
			this.Controls.Add(this.toolStripContainerMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStripMain;
			this.Name = "EcpViewerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Ecpビューア";
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ecpView_MouseWheel);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EcpViewerForm_FormClosed);
			this.tableLayoutPanel.ResumeLayout(false);
			this.flowLayoutPanel.ResumeLayout(false);
			this.toolStripContainerMain.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainerMain.BottomToolStripPanel.PerformLayout();
			this.toolStripContainerMain.ContentPanel.ResumeLayout(false);
			this.toolStripContainerMain.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainerMain.TopToolStripPanel.PerformLayout();
			this.toolStripContainerMain.ResumeLayout(false);
			this.toolStripContainerMain.PerformLayout();
			this.statusStripMain.ResumeLayout(false);
			this.statusStripMain.PerformLayout();
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region フィールド

		/// <summary>
		/// 親フォーム
		/// </summary>
		CadEcpConvForm _owner;

		/// <summary>
		/// 構造データビュー
		/// </summary>
		EcpView _ecpView;
		
		/// <summary>
		/// ビューアの状態を保持する変数
		/// </summary>
		private static EcpViewStateManager _viewerStates = new EcpViewStateManager();

		private System.Windows.Forms.ToolStripContainer toolStripContainerMain;
		private System.Windows.Forms.MenuStrip menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemView;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemComponentName;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAlignmentNumber;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemJointNodeNumber;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOrigin;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripViewSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripViewSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOption;
		private System.Windows.Forms.StatusStrip statusStripMain;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCoordinates;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMain;

		#endregion

		#region コンストラクタ
		/// <summary>
		/// EcpViewerFormクラスのコンストラクタ
		/// </summary>
		/// <param name="ecpDataSet">構造データセットクラス</param>
		/// <param name="owner">
		/// 親フォーム
		/// </param>
		public EcpViewerForm( EcpDataSet ecpDataSet, CadEcpConvForm owner )
		{
			// The check runs before InitializeComponent, so a null data set throws before any
			// control is built; the exception carries no parameter name.
			if ( ecpDataSet == null ) {
				throw new ArgumentNullException();
			}

			// Must run first, because the table panel and the menu items read below are created
			// here.
			this.InitializeComponent();

			this._ecpView = new EcpView();
			// Row 0 is the 100 percent row, so the view takes all space left over by row 1, the
			// fixed 35 pixel row holding the OK button panel.
			this.tableLayoutPanel.Controls.Add( this._ecpView, 0, 0 );

			this._ecpView.BackColor = Color.Black;
			this._ecpView.Dock = DockStyle.Fill;
			this._ecpView.Location = new Point( 3, 3 );
			this._ecpView.Name = "ecpView";
			this._ecpView.Size = new Size( 586, 479 );
			this._ecpView.TabIndex = 1;
			this._ecpView.TabStop = false;

			// Seeding from the shared static state carries options accepted in any earlier viewer
			// over to this one; the view direction is then replaced by the data set's own, so that
			// setting is never inherited.
			this._ecpView.ViewStates.Copy( EcpViewerForm._viewerStates );
			this._ecpView.ViewStates.ViewDirection = ecpDataSet.ViewDirection;

			// The double-click handler reads the data set back from this property rather than
			// keeping its own reference.
			this._ecpView.DataResources = ecpDataSet;

			this._ecpView.EcpComponentsChanged += new EventHandler( this.OnComponentsChanged );
			this._ecpView.MouseDoubleClick += new MouseEventHandler( this.ecpView_MouseDoubleClick );
			this._ecpView.MouseMove += new MouseEventHandler( this.ecpView_MouseMove );

			// The menu items' designer check states (names and both numbers on, origin and grid
			// off) become the view's starting flags, so menu and view agree before any click.
			this._ecpView.VisibleComponentName = this.toolStripMenuItemComponentName.Checked;
			this._ecpView.VisibleAlignmentNumber = this.toolStripMenuItemAlignmentNumber.Checked;
			this._ecpView.VisibleJointNodeNumber = this.toolStripMenuItemJointNodeNumber.Checked;
			this._ecpView.VisibleOrigin = this.toolStripMenuItemOrigin.Checked;
			this._ecpView.VisibleGrid = this.toolStripMenuItemGrid.Checked;

			// The owner may be null; OnComponentsChanged tests for that before reporting a change.
			this._owner = owner;

			this._ecpView.Focus();
		}
		#endregion

		#region イベントハンドラ
		/// <summary>
		/// 描画オブジェクトの物体座標が変更された時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		protected void OnComponentsChanged( object sender, EventArgs e )
		{
			// With no owner the change is simply not reported anywhere.
			if ( this._owner != null ) {
				this._owner.Updated = true;
			}
		}

		/// <summary>
		/// コンポーネント名項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemComponentName_Click( object sender, EventArgs e )
		{
			// The menu item does not check itself on click, so the handler flips the view flag and
			// the check mark together; the other four toggle handlers keep the same pairing.
			if ( this.toolStripMenuItemComponentName.Checked ) {
				this._ecpView.VisibleComponentName = false;
				this.toolStripMenuItemComponentName.Checked = false;
			} else {
				this._ecpView.VisibleComponentName = true;
				this.toolStripMenuItemComponentName.Checked = true;
			}
		}

		/// <summary>
		/// 幾何配置番号項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemAlignmentNumber_Click( object sender, EventArgs e )
		{
			if ( this.toolStripMenuItemAlignmentNumber.Checked ) {
				this._ecpView.VisibleAlignmentNumber = false;
				this.toolStripMenuItemAlignmentNumber.Checked = false;
			} else {
				this._ecpView.VisibleAlignmentNumber = true;
				this.toolStripMenuItemAlignmentNumber.Checked = true;
			}
		}

		/// <summary>
		/// 機械接続番号項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemJointNodeNumber_Click( object sender, EventArgs e )
		{
			if ( this.toolStripMenuItemJointNodeNumber.Checked ) {
				this._ecpView.VisibleJointNodeNumber = false;
				this.toolStripMenuItemJointNodeNumber.Checked = false;
			} else {
				this._ecpView.VisibleJointNodeNumber = true;
				this.toolStripMenuItemJointNodeNumber.Checked = true;
			}
		}

		/// <summary>
		/// 原点項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemOrigin_Click( object sender, EventArgs e )
		{
			if ( this.toolStripMenuItemOrigin.Checked ) {
				this._ecpView.VisibleOrigin = false;
				this.toolStripMenuItemOrigin.Checked = false;
			} else {
				this._ecpView.VisibleOrigin = true;
				this.toolStripMenuItemOrigin.Checked = true;
			}
		}

		/// <summary>
		/// グリッド項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemGrid_Click( object sender, EventArgs e )
		{
			if ( this.toolStripMenuItemGrid.Checked ) {
				this._ecpView.VisibleGrid = false;
				this.toolStripMenuItemGrid.Checked = false;
			} else {
				this._ecpView.VisibleGrid = true;
				this.toolStripMenuItemGrid.Checked = true;
			}
		}

		/// <summary>
		/// オプション項目がクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.EventArgs</param>
		private void toolStripMenuItemOption_Click( object sender, EventArgs e )
		{
			EcpViewerOptionForm form = new EcpViewerOptionForm();

			Point pointOwner = this.Location;
			Size sizeOwner = this.Size;
			Size sizeChild = form.Size;

			// Centres the dialog horizontally over this form and places it 5 pixels below the
			// form's top; for example, a 592 pixel form and a 300 pixel dialog give an X offset of
			// 146.
			pointOwner.X += ( int )( ( 0.5 ) * ( sizeOwner.Width - sizeChild.Width ) );
			pointOwner.Y += 5;
			form.Location = pointOwner;

			// The dialog edits its own copy, so cancelling leaves both this view and the shared
			// state unchanged.
			form.ViewerStates.Copy( this._ecpView.ViewStates );

			if ( form.ShowDialog() == DialogResult.OK ) {
				// Writing to the static state as well as this view makes every viewer opened later
				// start with the accepted options.
				EcpViewerForm._viewerStates.Copy( form.ViewerStates );
				this._ecpView.ViewStates.Copy( form.ViewerStates );
			}
		}

		private void EcpViewerForm_FormClosed( object sender, FormClosedEventArgs e )
		{
		}

		/// <summary>
		/// コントロールがダブルクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.Windows.Forms.MouseEventArgs</param>
		private void ecpView_MouseDoubleClick( object sender, MouseEventArgs e )
		{
			Point point = e.Location;
			PointF positionDevice = new PointF( ( float )point.X, ( float )point.Y );
			// A returned index is only trusted after the range check below; a negative or
			// too-large value means nothing was hit and the handler does nothing.
			int components_Index = this._ecpView.TryHitTest( positionDevice );

			EcpDataSet datResourceSet = this._ecpView.DataResources;
			// Without a data set there is no component list to index, so the hit result is
			// discarded.
			if ( datResourceSet == null ) {
				return;
			}

			if ( ( components_Index >= 0 ) && ( components_Index < datResourceSet.EcpComponents.Count ) ) {
				EcpComponent component = datResourceSet.EcpComponents[components_Index];
				if ( component == null ) {
					return;
				}

				EcpComponentParameter parameter = component.ComponentParameter;
				if ( parameter != null ) {
					// Opens a modal dialog on the hit component's parameter object; its result is
					// not examined, and components without a parameter open nothing.
					ParameterSetForm parameterForm = new ParameterSetForm( parameter, OrderType.None, OrderType.None, OrderType.Kilo, true );
					parameterForm.ShowDialog();
				}
			}
		}

		/// <summary>
		/// コントロールがマウスで移動した時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">コールバックの発生源</param>
		/// <param name="e">イベント データを格納している System.Windows.Forms.MouseEventArgs</param>
		private void ecpView_MouseMove( object sender, MouseEventArgs e )
		{
			Point point = e.Location;
			PointF positionDevice = new PointF( ( float )point.X, ( float )point.Y );
			// Converts the mouse position from device pixels to object coordinates; the values are
			// then narrowed to float, so the status text shows float precision only.
			Point2d positionObject = this._ecpView.ToObjectPosition( positionDevice );
			PointF positionPrinter = new PointF( ( float )positionObject.X, ( float )positionObject.Y );
			this.toolStripStatusLabelCoordinates.Text = "X = " + positionPrinter.X.ToString() + ", Y = " + positionPrinter.Y.ToString();
		}

		/// <summary>
		/// コントロールがマウスのホイールを移動した時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">イベントの発生源</param>
		/// <param name="e">イベント データ</param>
		private void ecpView_MouseWheel( object sender, MouseEventArgs e )
		{
			// Bound to the form's MouseWheel, not the view's; one notch with Delta 120 adds 600
			// times DataStateManager.Tolerance to ViewScale, and a negative Delta shrinks it by
			// the same amount.
			this._ecpView.ViewScale += ( float )( ( double )( (double)e.Delta * 5.0 ) * ( DataStateManager.Tolerance ) );
		}

		/// <summary>
		/// [OK]ボタンがクリックされた時に生じるイベントを処理します。
		/// </summary>
		/// <param name="sender">イベントの発生源</param>
		/// <param name="e">イベント データ</param>
		private void buttonOK_Click( object sender, EventArgs e )
		{
			// The button also sets DialogResult.OK, so a caller using ShowDialog sees OK when the
			// form closes this way.
			this.Close();
		}
		#endregion
	}
}
