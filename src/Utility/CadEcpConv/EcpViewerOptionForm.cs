/*
 * Shows a modal options dialog that edits one EcpViewStateManager: fonts and colors for three
 * label targets, and grid spacing and display region for a fourth. The target list on the left
 * drives everything: picking an entry loads that target's stored values into the shared font and
 * color controls and switches which group of controls is visible. The combo box handlers then
 * write each selection straight back into the state object for whichever target is selected. The
 * grid text boxes parse and check their values on Validating before storing them. Controls are
 * filled on Load, and ViewerStates returns the same object the controls write into, so it holds
 * every edit whichever button closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Windows.Controls;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using SD = System.Drawing;

namespace Obmenix.Mems.Utility.CadEcpConv
{
	public class EcpViewerOptionForm :
	  Form
	{
		/// <summary>
		/// Indexes into listBoxSettingTarget; they must match the order in which InitializeControls
		/// adds the four items, because every handler maps the selected index to a target through
		/// these values.
		/// </summary>
		private const int _COMPONENT_PALETTE_INDEX = 0;
		private const int _ALIGNMENT_PALETTE_INDEX = 1;
		private const int _JOINTNODE_PALETTE_INDEX = 2;
		private const int _GRID_ATTRIBUTES_INDEX = 3;

		// データ
		private EcpViewStateManager _viewerStates = null;

		// コントロール
		private SystemFontComboBox _comboBoxFontFamilyName;
		/// <summary>
		/// Created in code rather than by the designer; one color combo pair is shared by the three
		/// font targets and refilled whenever the target changes.
		/// </summary>
		private SystemColorComboBox _comboBoxForeColor;
		private SystemColorComboBox _comboBoxBackColor;
		/// <summary>
		/// Item count of a color combo before any custom color is added; SelectedForeColor and
		/// SelectedBackColor compare against it to decide whether a custom slot already exists.
		/// </summary>
		private readonly int _numberKnownColors;

		// 初期化および破棄をマネジする
		private System.ComponentModel.IContainer components = null;

		#region フォーム定義
		private System.Windows.Forms.Button buttonForeColor;
		private System.Windows.Forms.Button buttonBackColor;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelBackColor;
		private System.Windows.Forms.Label labelForeColor;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Label labelFontFamily;
		private System.Windows.Forms.Label labelFontSize;
		private System.Windows.Forms.ComboBox comboBoxFontSize;
		private System.Windows.Forms.Label labelSettingTarget;
		private System.Windows.Forms.ListBox listBoxSettingTarget;
		private System.Windows.Forms.Button buttonFontDetail;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.Label labelGridWidth;
		private System.Windows.Forms.TextBox textBoxGridWidth;
		private System.Windows.Forms.CheckBox checkBoxEnableGridRegion;
		private System.Windows.Forms.Label labelGridUnits;
		private System.Windows.Forms.Label labelGridRegionLeftLower;
		private System.Windows.Forms.TextBox textBoxGridRegionLeft;
		private System.Windows.Forms.Label labelGridRegionLower;
		private System.Windows.Forms.TextBox textBoxGridRegionLower;
		private System.Windows.Forms.Label labelGridRegionRightUpper;
		private System.Windows.Forms.TextBox textBoxGridRegionRight;
		private System.Windows.Forms.Label labelGridRegionUpper;
		private System.Windows.Forms.TextBox textBoxGridRegionUpper;
		private System.Windows.Forms.Label labelGridRegionLeftUnits;
		private System.Windows.Forms.Label labelGridRegionLowerUnits;
		private System.Windows.Forms.Label labelGridRegionRightUnits;
		private System.Windows.Forms.Label labelGridRegionUpperUnits;
		private System.Windows.Forms.Label labelGridRegionLeft;
		private System.Windows.Forms.Label labelGridRegionRight;
		#endregion
		// メイン
		public EcpViewerOptionForm()
		{
			// フォーム要素初期化
			InitializeComponent();

			//------------------------

			_viewerStates = new EcpViewStateManager();

			//------------------------

			// コンストラクタ表示フォント名
			_comboBoxFontFamilyName = new SystemFontComboBox();
			// Placed at nearly the same spot as textBoxGridWidth; only one of the two groups is
			// visible at a time, so they never show together.
			_comboBoxFontFamilyName.Location = new SD.Point(220, 35);
			_comboBoxFontFamilyName.Name = "comboBoxFontFamilyName";
			_comboBoxFontFamilyName.Size = new SD.Size(200, 120);
			_comboBoxFontFamilyName.DropDownWidth = 200;
			_comboBoxFontFamilyName.ItemHeight = 22;
			// Tab indexes 2, 5 and 7 slot between the designer's font size (3), font detail (4),
			// fore color button (6) and back color button (8); the grid controls reuse 2 and 3,
			// which is harmless because the groups are never visible at once.
			_comboBoxFontFamilyName.TabIndex = 2;
			_comboBoxFontFamilyName.SelectedIndexChanged += new EventHandler(comboBoxFontFamilyName_SelectedIndexChanged);
			Controls.Add(_comboBoxFontFamilyName);

			// フォントサイズを追加
			int[] fontSizes = { 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30 };
			// Sizes are stored as boxed ints, so IndexOf with an int from the state object finds
			// them and the size handler can cast SelectedItem back to int.
			foreach (int fsize in fontSizes) {
				comboBoxFontSize.Items.Add(fsize);
			}

			//------------------------------

			// 前景色を初期化
			_comboBoxForeColor = new SystemColorComboBox();
			_comboBoxForeColor.Location = new SD.Point(220, 80);
			_comboBoxForeColor.Name = "comboBoxForeColor";
			_comboBoxForeColor.Size = new SD.Size(200, 120);
			_comboBoxForeColor.DropDownWidth = 200;
			_comboBoxForeColor.TabIndex = 5;
			_comboBoxForeColor.SelectedIndexChanged += new EventHandler(comboBoxForeColor_SelectedIndexChanged);
			Controls.Add(_comboBoxForeColor);

			// 背景色色を初期化
			_comboBoxBackColor = new SystemColorComboBox();
			_comboBoxBackColor.Location = new SD.Point(220, 120);
			_comboBoxBackColor.Name = "comboBoxBackColor";
			_comboBoxBackColor.Size = new SD.Size(200, 120);
			_comboBoxBackColor.DropDownWidth = 200;
			_comboBoxBackColor.TabIndex = 7;
			_comboBoxBackColor.SelectedIndexChanged += new EventHandler(comboBoxBackColor_SelectedIndexChanged);
			Controls.Add(_comboBoxBackColor);

			// Set after the combos are built; it is read only later, from Load onward.
			_numberKnownColors = SystemColorComboBox.KnownColorCount;

		}//EcpViewerOptionForm()

		#region メソッド
		// フォーム初期化
		private void InitializeControls()
		{
			//==================================

			// 環境設定項目
			listBoxSettingTarget.Items.Add("ECP コンポーネント");
			// Item order here defines the meaning of the index constants.
			listBoxSettingTarget.Items.Add("幾何配置番号");
			listBoxSettingTarget.Items.Add("機械接続節点番号");
			listBoxSettingTarget.Items.Add("グリッド");
			// Changing the index from -1 to 0 raises listBoxSettingTarget_SelectedIndexChanged,
			// which already loads the component settings; the lines below repeat that and add the
			// grid fields it does not touch.
			listBoxSettingTarget.SelectedIndex = _COMPONENT_PALETTE_INDEX;

			//===================================

			ComboBox.ObjectCollection lItems = null;
			int lSelectedIndex = 0;

			//--------------------

			// フォント名
			lItems = _comboBoxFontFamilyName.Items;
			lSelectedIndex = lItems.IndexOf(_viewerStates.EcpComponentFontFamilyName);
			// When the stored name is not in the list, the first font is selected instead, and the
			// family handler then stores that first name for the component target.
			_comboBoxFontFamilyName.SelectedIndex = (lSelectedIndex >= 0) ? lSelectedIndex : 0;
			_comboBoxFontFamilyName.FontStyle = _viewerStates.EcpComponentFontStyle;

			// フォントサイズ
			lItems = comboBoxFontSize.Items;
			lSelectedIndex = lItems.IndexOf(_viewerStates.EcpComponentFontSize);
			comboBoxFontSize.SelectedIndex = (lSelectedIndex >= 0) ? lSelectedIndex : 0;

			//----------------------

			// 前景色の初期化
			SelectedForeColor(_viewerStates.EcpComponentForeColor);

			// 背景色
			SelectedBackColor(_viewerStates.EcpComponentBackColor);

			//----------------------

			bool lEnableRegionEnabled = _viewerStates.EnableGridRegion;
			// Read once so the four edge text boxes show one consistent region.
			BoundingBox2d lRegionBBox = _viewerStates.GridRegion;

			// グリッド

			textBoxGridWidth.Text = _viewerStates.GridWidth.ToString("f2");
			// Assigning Checked raises CheckedChanged only when the value changes, so the explicit
			// Enabled assignments below are still needed when the box stays unchecked.
			checkBoxEnableGridRegion.Checked = lEnableRegionEnabled;
			textBoxGridRegionLeft.Text = lRegionBBox.Left.ToString("f2");
			textBoxGridRegionLower.Text = lRegionBBox.Bottom.ToString("f2");
			textBoxGridRegionRight.Text = lRegionBBox.Right.ToString("f2");
			textBoxGridRegionUpper.Text = lRegionBBox.Top.ToString("f2");

			labelGridRegionLeftLower.Enabled = lEnableRegionEnabled;
			labelGridRegionLeft.Enabled = lEnableRegionEnabled;
			textBoxGridRegionLeft.Enabled = lEnableRegionEnabled;
			labelGridRegionLeftUnits.Enabled = lEnableRegionEnabled;
			labelGridRegionLower.Enabled = lEnableRegionEnabled;
			textBoxGridRegionLower.Enabled = lEnableRegionEnabled;
			labelGridRegionLowerUnits.Enabled = lEnableRegionEnabled;
			labelGridRegionRightUpper.Enabled = lEnableRegionEnabled;
			labelGridRegionRight.Enabled = lEnableRegionEnabled;
			textBoxGridRegionRight.Enabled = lEnableRegionEnabled;
			labelGridRegionRightUnits.Enabled = lEnableRegionEnabled;
			labelGridRegionUpper.Enabled = lEnableRegionEnabled;
			textBoxGridRegionUpper.Enabled = lEnableRegionEnabled;
			labelGridRegionUpperUnits.Enabled = lEnableRegionEnabled;

			//-------------------

			ChangedVisibleControls(_COMPONENT_PALETTE_INDEX);

		}//InitializeControls()

		//----

		private void ChangedVisibleControls(int selectedIndex)
		{
			// Slot 0 is the font and color group, slot 1 the grid group; an index outside the four
			// cases, such as -1, matches nothing and leaves both groups visible.
			bool[] lGroupVisibles = { true, true };
			switch (selectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					lGroupVisibles[1] = false;
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					lGroupVisibles[1] = false;
					break;
				case _JOINTNODE_PALETTE_INDEX:
					lGroupVisibles[1] = false;
					break;
				case _GRID_ATTRIBUTES_INDEX:
					lGroupVisibles[0] = false;
					break;
			}

			// フォントコントロール
			labelFontFamily.Visible = lGroupVisibles[0];
			_comboBoxFontFamilyName.Visible = lGroupVisibles[0];
			labelFontSize.Visible = lGroupVisibles[0];
			comboBoxFontSize.Visible = lGroupVisibles[0];
			buttonFontDetail.Visible = lGroupVisibles[0];
			// 色コントロール
			labelForeColor.Visible = lGroupVisibles[0];
			_comboBoxForeColor.Visible = lGroupVisibles[0];
			buttonForeColor.Visible = lGroupVisibles[0];
			labelBackColor.Visible = lGroupVisibles[0];
			_comboBoxBackColor.Visible = lGroupVisibles[0];
			buttonBackColor.Visible = lGroupVisibles[0];

			//--------------------------

			// グリッド
			labelGridWidth.Visible = lGroupVisibles[1];
			textBoxGridWidth.Visible = lGroupVisibles[1];
			labelGridUnits.Visible = lGroupVisibles[1];
			checkBoxEnableGridRegion.Visible = lGroupVisibles[1];
			// グリッド表示領域
			labelGridRegionLeftLower.Visible = lGroupVisibles[1];
			labelGridRegionLeft.Visible = lGroupVisibles[1];
			textBoxGridRegionLeft.Visible = lGroupVisibles[1];
			labelGridRegionLeftUnits.Visible = lGroupVisibles[1];
			labelGridRegionLower.Visible = lGroupVisibles[1];
			textBoxGridRegionLower.Visible = lGroupVisibles[1];
			labelGridRegionLowerUnits.Visible = lGroupVisibles[1];
			labelGridRegionRightUpper.Visible = lGroupVisibles[1];
			labelGridRegionRight.Visible = lGroupVisibles[1];
			textBoxGridRegionRight.Visible = lGroupVisibles[1];
			labelGridRegionRightUnits.Visible = lGroupVisibles[1];
			labelGridRegionUpper.Visible = lGroupVisibles[1];
			textBoxGridRegionUpper.Visible = lGroupVisibles[1];
			labelGridRegionUpperUnits.Visible = lGroupVisibles[1];

			//------------------

			switch (selectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					_comboBoxFontFamilyName.Focus();
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					_comboBoxFontFamilyName.Focus();
					break;
				case _JOINTNODE_PALETTE_INDEX:
					_comboBoxFontFamilyName.Focus();
					break;
				case _GRID_ATTRIBUTES_INDEX:
					textBoxGridWidth.Focus();
					break;
				default:
					break;
			}

		}//ChangedVisibleControls()

		//----

		private void SelectedBackColor(SD.Color color)
		{
			// A color not yet in the list goes into a single custom slot after the known colors;
			// the index assignment at the end raises SelectedIndexChanged when the index changes,
			// and that handler stores the color for the selected target.
			SystemColorComboBox lComboBox = _comboBoxBackColor;
			int lIndex = lComboBox.Items.IndexOf(color);

			// アイテムが収められていない場合
			if (lIndex < 0) {

				// Example with 140 known colors: a first custom color makes the count 140, so it
				// is appended at index 140; a later custom color finds 141 items and overwrites
				// index 140, so at most one custom entry exists.
				int lItemCount = lComboBox.Items.Count;
				// 既に収められているアイテム数が最大数で有った場合
				if (lItemCount == _numberKnownColors) {
					lComboBox.Items.Add(color);
					lIndex = lItemCount;
				} else {
					lIndex = lItemCount - 1;
					lComboBox.Items[lIndex] = color;
				}

			}

			// 選択する
			lComboBox.SelectedIndex = lIndex;

		}//SelectedBackColor()

		//----

		private void SelectedForeColor(SD.Color color)
		{
			// Same custom-slot logic as SelectedBackColor, applied to the foreground combo.
			SystemColorComboBox lComboBox = _comboBoxForeColor;
			int lIndex = lComboBox.Items.IndexOf(color);

			// アイテムが収められていない場合
			if (lIndex < 0) {

				int lItemCount = lComboBox.Items.Count;
				// 既に収められているアイテム数が最大数で有った場合
				if (lItemCount == _numberKnownColors) {
					lComboBox.Items.Add(color);
					lIndex = lItemCount;
				} else {
					lIndex = lItemCount - 1;
					lComboBox.Items[lIndex] = color;
				}

			}

			// 選択する
			lComboBox.SelectedIndex = lIndex;

		}//SelectedForeColor()
		#endregion


		#region プロパティ
		/// <summary>
		/// Returns the live object the dialog edits, not a copy made for it; the caller can also
		/// change it before the form loads.
		/// </summary>
		public EcpViewStateManager ViewerStates
		{
			get
			{
				return _viewerStates;
			}
		}
		#endregion


		#region イベント
		// フォーム読み込み
		private void EcpViewerOptionForm_Load(object sender, EventArgs e)
		{
			// Filling the controls here rather than in the constructor lets the caller adjust
			// ViewerStates between construction and ShowDialog.
			InitializeControls();
		}//EcpViewerOptionForm_Load()

		//--------------

		// 表示語色
		private void buttonForeColor_Click(object sender, EventArgs e)
		{

			// One ColorDialog serves both buttons, so it opens with the last color picked by
			// either of them.
			if (colorDialog.ShowDialog() == DialogResult.OK) {
				SelectedForeColor(colorDialog.Color);
			}

		}//buttonForeColor_Click()

		//----

		// 背景色
		private void buttonBackColor_Click(object sender, EventArgs e)
		{
			if (colorDialog.ShowDialog() == DialogResult.OK) {
				SelectedBackColor(colorDialog.Color);
			}
		}//buttonBackColor_Click()

		//----

		// 「フォント」ボタン押下
		private void buttonFontDetail_Click(object sender, EventArgs e)
		{

			// Defaults used if the casts below fail: the form's own font family and size 12.
			string lFontName = Font.FontFamily.Name;
			int lFontSize = 12;

			try {
				lFontName = (string)_comboBoxFontFamilyName.SelectedItem;
				// If the family cast succeeds and the size cast fails, the chosen name is kept
				// with size 12 after the error message.
				lFontSize = (int)comboBoxFontSize.SelectedItem;
			} 
			catch (InvalidCastException) {
				// エラーを提示
				MessageBox.Show("認識されないフォントが検出されました。",
								"エラー",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);

			}

			// The dialog opens showing the current family, size and the style kept on the family
			// combo.
			fontDialog.Font = new SD.Font(lFontName,
										 lFontSize,
										 _comboBoxFontFamilyName.FontStyle);

			// フォント情報を表示
			if (fontDialog.ShowDialog() == DialogResult.OK) {
				SD.Font lFont = fontDialog.Font;
				if (lFont != null) {

					SystemFontComboBox lComboBox = _comboBoxFontFamilyName;

					// 表示上のフォント名を変更する
					int lIndex = lComboBox.Items.IndexOf(lFont.FontFamily.Name);
					lComboBox.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

					// 表示上のフォントサイズを変更する
					int lCornerFontSize = (int)lFont.Size;
					lIndex = comboBoxFontSize.Items.IndexOf(lCornerFontSize);
					// 既存フォントサイズリストの一番近い箇所に書き込む
					if (lIndex < 0) {

						// Falls back to the first listed size larger than the chosen one: 13 picks
						// 14 at index 2, 8 picks 10 at index 0, and 32 finds none, so the last
						// entry, 30, is used.
						int lCmbBoxFontItemsCount = comboBoxFontSize.Items.Count;

						lIndex = -1;
						for (int i = 0; i < lCmbBoxFontItemsCount; i++) {

							// リストのフォントサイズの方が大きい
							int lEcpFontSize = (int)comboBoxFontSize.Items[i];
							if (lCornerFontSize < lEcpFontSize) {
								lIndex = i;
								break;
							}
						}

						// 検索結果が無い場合、リストの一番最後に設定する
						if (lIndex == -1)
							lIndex = lCmbBoxFontItemsCount - 1;

					}
					comboBoxFontSize.SelectedIndex = lIndex;

					// フォント属性の適用
					switch (listBoxSettingTarget.SelectedIndex) {
						// Family and size reach the state object through the combo handlers; style
						// has no control of its own, so it is stored here. The grid target, index
						// 3, stores nothing.
						case 0:
							_viewerStates.EcpComponentFontStyle = lFont.Style;
							break;
						case 1:
							_viewerStates.AlignmentFontStyle = lFont.Style;
							break;
						case 2:
							_viewerStates.JointNodeFontStyle = lFont.Style;
							break;
						default:
							break;
					}
					// Keeps the style on the family combo so the next dialog opening and later
					// target switches start from it.
					_comboBoxFontFamilyName.FontStyle = lFont.Style;

				}
			}

		}//buttonFontDetail_Click()

		//----

		// 背景色
		private void comboBoxBackColor_SelectedIndexChanged(object sender, EventArgs e)
		{

			// Writes to the target selected in the list; the grid index matches no case, so color
			// changes are ignored while it is selected.
			switch (listBoxSettingTarget.SelectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					_viewerStates.EcpComponentBackColor = (SD.Color)_comboBoxBackColor.SelectedItem;
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					_viewerStates.AlignmentBackColor = (SD.Color)_comboBoxBackColor.SelectedItem;
					break;
				case _JOINTNODE_PALETTE_INDEX:
					_viewerStates.JointNodeBackColor = (SD.Color)_comboBoxBackColor.SelectedItem;
					break;
				default:
					break;
			}
		}//comboBoxBackColor_SelectedIndexChanged()

		//----

		// 表示フォント名
		private void comboBoxFontFamilyName_SelectedIndexChanged(object sender, EventArgs e)
		{

			// Also runs when a target switch reloads the combo, writing the loaded or fallback
			// name back into the new target.
			switch (listBoxSettingTarget.SelectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					_viewerStates.EcpComponentFontFamilyName =
						(string)_comboBoxFontFamilyName.SelectedItem;
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					_viewerStates.AlignmentFontFamilyName =
						(string)_comboBoxFontFamilyName.SelectedItem;
					break;
				case _JOINTNODE_PALETTE_INDEX:
					_viewerStates.JointNodeFontFamilyName =
						(string)_comboBoxFontFamilyName.SelectedItem;
					break;
				default:
					break;
			}

		}//comboBoxFontFamilyName_SelectedIndexChanged()

		//----

		private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
		{

			// Relies on every item being an int, as added by the constructor.
			switch (listBoxSettingTarget.SelectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					_viewerStates.EcpComponentFontSize =
						(int)comboBoxFontSize.SelectedItem;
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					_viewerStates.AlignmentFontSize =
						(int)comboBoxFontSize.SelectedItem;
					break;
				case _JOINTNODE_PALETTE_INDEX:
					_viewerStates.JointNodeFontSize =
						(int)comboBoxFontSize.SelectedItem;
					break;
				default:
					break;
			}

		}//comboBoxFontSize_SelectedIndexChanged()

		//----

		// 表示語色
		private void comboBoxForeColor_SelectedIndexChanged(object sender, EventArgs e)
		{

			switch (listBoxSettingTarget.SelectedIndex) {
				case _COMPONENT_PALETTE_INDEX:
					_viewerStates.EcpComponentForeColor =
						(SD.Color)_comboBoxForeColor.SelectedItem;
					break;
				case _ALIGNMENT_PALETTE_INDEX:
					_viewerStates.AlignmentForeColor =
						(SD.Color)_comboBoxForeColor.SelectedItem;
					break;
				case _JOINTNODE_PALETTE_INDEX:
					_viewerStates.JointNodeForeColor =
						(SD.Color)_comboBoxForeColor.SelectedItem;
					break;
				default:
					break;
			}

		}//comboBoxForeColor_SelectedIndexChanged()

		//----

		// 設定対象を選択する
		private void listBoxSettingTarget_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list index is already the new target when this runs, so the combo handlers
			// raised by the assignments below write into that same target.
			int lIndex = -1;
			int lSelectedIndex = listBoxSettingTarget.SelectedIndex;

			switch (lSelectedIndex) {

				case _COMPONENT_PALETTE_INDEX:
					{

						// フォント属性
						lIndex = _comboBoxFontFamilyName.Items.IndexOf(_viewerStates.EcpComponentFontFamilyName);
						// An unknown stored name falls back to index 0, and that first font then
						// replaces the stored name through the family handler.
						_comboBoxFontFamilyName.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントサイズ
						lIndex = comboBoxFontSize.Items.IndexOf(_viewerStates.EcpComponentFontSize);
						comboBoxFontSize.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントスタイル
						_comboBoxFontFamilyName.FontStyle = _viewerStates.EcpComponentFontStyle;

						// 前景色
						SelectedForeColor(_viewerStates.EcpComponentForeColor);

						// 背景色
						SelectedBackColor(_viewerStates.EcpComponentBackColor);

						break;
					}//case ECP コンポーネント

				case _ALIGNMENT_PALETTE_INDEX:
					{

						// フォント属性
						lIndex = _comboBoxFontFamilyName.Items.IndexOf(_viewerStates.AlignmentFontFamilyName);
						_comboBoxFontFamilyName.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントサイズ
						lIndex = comboBoxFontSize.Items.IndexOf(_viewerStates.AlignmentFontSize);
						comboBoxFontSize.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントスタイル
						_comboBoxFontFamilyName.FontStyle = _viewerStates.AlignmentFontStyle;

						// 前景色
						SelectedForeColor(_viewerStates.AlignmentForeColor);

						// 背景色の初期化
						SelectedBackColor(_viewerStates.AlignmentBackColor);

						break;
					}//case 幾何配置番号
				case _JOINTNODE_PALETTE_INDEX:
					{

						// フォント属性
						lIndex = _comboBoxFontFamilyName.Items.IndexOf(_viewerStates.JointNodeFontFamilyName);
						_comboBoxFontFamilyName.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントサイズ
						lIndex = comboBoxFontSize.Items.IndexOf(_viewerStates.JointNodeFontSize);
						comboBoxFontSize.SelectedIndex = (lIndex >= 0) ? lIndex : 0;

						// フォントスタイル
						_comboBoxFontFamilyName.FontStyle = _viewerStates.JointNodeFontStyle;

						// 前景色
						SelectedForeColor(_viewerStates.JointNodeForeColor);

						// 背景色の初期化
						SelectedBackColor(_viewerStates.JointNodeBackColor);

						break;

					}//case 機械接続節点番号

			}

			// For the grid target no case above matches, so only the visible group and focus
			// change.
			ChangedVisibleControls(lSelectedIndex);

		}//listBoxSettingTarget_SelectedIndexChanged()
		//----

		// グリッド表示有効
		private void checkBoxEnableGridRegion_CheckedChanged(object sender,
															 EventArgs e)
		{
			bool lEnableGrdRegion = checkBoxEnableGridRegion.Checked;
			// Stored immediately; the region text boxes are enabled or disabled to match.
			_viewerStates.EnableGridRegion = lEnableGrdRegion;

			labelGridRegionLeftLower.Enabled = lEnableGrdRegion;
			labelGridRegionLeft.Enabled = lEnableGrdRegion;
			textBoxGridRegionLeft.Enabled = lEnableGrdRegion;
			labelGridRegionLeftUnits.Enabled = lEnableGrdRegion;
			labelGridRegionLower.Enabled = lEnableGrdRegion;
			textBoxGridRegionLower.Enabled = lEnableGrdRegion;
			labelGridRegionLowerUnits.Enabled = lEnableGrdRegion;
			labelGridRegionRightUpper.Enabled = lEnableGrdRegion;
			labelGridRegionRight.Enabled = lEnableGrdRegion;
			textBoxGridRegionRight.Enabled = lEnableGrdRegion;
			labelGridRegionRightUnits.Enabled = lEnableGrdRegion;
			labelGridRegionUpper.Enabled = lEnableGrdRegion;
			textBoxGridRegionUpper.Enabled = lEnableGrdRegion;
			labelGridRegionUpperUnits.Enabled = lEnableGrdRegion;

		}//checkBoxEnableGridRegion_CheckedChanged()

		//----

		// グリッド間隔の検証
		private void textBoxGridWidth_Validating(object sender,
												 CancelEventArgs e)
		{

			try {

				string lWidthString = textBoxGridWidth.Text;
				// Parsed with the current culture; any exception, including empty text, ends in
				// the warning below.
				float lNewWidth = float.Parse(lWidthString);

				// グリッド間隔を設定
				_viewerStates.GridWidth = lNewWidth;

				// Reformatted to two decimals, so "5" shows as "5.00" and "1.234" as "1.23" while
				// the stored float keeps its full value. Only parsing is checked here.
				textBoxGridWidth.Text = lNewWidth.ToString("f2");

			} catch {
				// エラーを提示
				MessageBox.Show("無効な数値が入力されました。再度値を入力し直して下さい。",
								"警告",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				// フォーカスを逃がさない
				e.Cancel = true;
			}

		}//textBoxGridWidth_Validating()

		//----

		// グリッド領域
		private void textBoxGridRegionLeft_Validating(object sender,
													  CancelEventArgs e)
		{

			try {
				string lLeftString = textBoxGridRegionLeft.Text;
				float lNewLeftVaue = float.Parse(lLeftString);
				// The region is read, changed and written back through the GridRegion setter.
				BoundingBox2d lOldRegion = _viewerStates.GridRegion;

				// 妥当値
				if (lNewLeftVaue < lOldRegion.Right) {

					lOldRegion.X = lNewLeftVaue;
					_viewerStates.GridRegion = lOldRegion;

					textBoxGridRegionLeft.Text = lNewLeftVaue.ToString("f2");

				}
				// 左座標には右座標値より小さい数値を設定を要求する
				else {

					// エラーを提示
					MessageBox.Show("左座標値は右座標値より小さい数値を入力して下さい。",
									"警告",
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);

					// フォーカスを逃がさない
					e.Cancel = true;

				}
			} catch {
				// エラーを提示
				MessageBox.Show("無効な数値が入力されました。再度値を入力し直して下さい。",
								"警告",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				// フォーカスを逃がさない
				e.Cancel = true;
			}

		}//textBoxGridRegionLeft_Validating()

		//----

		private void textBoxGridRegionLower_Validating(object sender,
													   CancelEventArgs e)
		{

			try {
				string lLowerString = textBoxGridRegionLower.Text;
				// Checked against the current Top, mirroring the left edge check against Right.
				float lNewLowerVaue = float.Parse(lLowerString);
				BoundingBox2d lOldRegion = _viewerStates.GridRegion;

				// 妥当値
				if (lNewLowerVaue < lOldRegion.Top) {

					// Only Y is assigned here; the upper edge handler derives Height from Y.
					lOldRegion.Y = lNewLowerVaue;
					_viewerStates.GridRegion = lOldRegion;

					textBoxGridRegionLower.Text = lNewLowerVaue.ToString("f2");

				}
				// 下座標には上座標値より小さい数値を設定を要求する
				else {

					// エラーを提示
					MessageBox.Show("下座標値は上座標値より小さい数値を入力して下さい。",
									"警告",
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);

					// フォーカスを逃がさない
					e.Cancel = true;
				}
			} catch {
				// エラーを提示
				MessageBox.Show("無効な数値が入力されました。再度値を入力し直して下さい。",
						   "警告",
						   MessageBoxButtons.OK,
						   MessageBoxIcon.Warning);

				// フォーカスを逃がさない
				e.Cancel = true;
			}

		}//textBoxGridRegionLower_Validating()

		//----

		private void textBoxGridRegionRight_Validating(object sender,
													   CancelEventArgs e)
		{

			try {
				string lRightString = textBoxGridRegionRight.Text;
				float lNewRightVaue = float.Parse(lRightString);
				BoundingBox2d lOldRegion = _viewerStates.GridRegion;

				// 妥当値
				if (lNewRightVaue > lOldRegion.Left) {

					// 選択枠を修正する
					lOldRegion.Width = lNewRightVaue - lOldRegion.X;
					_viewerStates.GridRegion = lOldRegion;

					textBoxGridRegionRight.Text = lNewRightVaue.ToString("f2");

				}
				// 右座標には左座標値より大きい数値を設定を要求する
				else {

					// エラーを提示
					MessageBox.Show("右座標値は左座標値より大きい数値を入力して下さい。",
									"警告",
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);

					// フォーカスを逃がさない
					e.Cancel = true;

				}
			} catch {
				// エラーを提示
				MessageBox.Show("無効な数値が入力されました。再度値を入力し直して下さい。",
								"警告",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				// フォーカスを逃がさない
				e.Cancel = true;
			}

		}//textBoxGridRegionRight_Validating()

		//----

		private void textBoxGridRegionUpper_Validating(object sender,
													   CancelEventArgs e)
		{

			try {
				string lUpperString = textBoxGridRegionUpper.Text;
				float lNewUpperVaue = float.Parse(lUpperString);
				BoundingBox2d lOldRegion = _viewerStates.GridRegion;

				// 妥当値
				if (lNewUpperVaue > lOldRegion.Bottom) {

					// 選択枠を修正する
					lOldRegion.Height = lNewUpperVaue - lOldRegion.Y;
					_viewerStates.GridRegion = lOldRegion;

					textBoxGridRegionUpper.Text = lNewUpperVaue.ToString("f2");

				}
				// 上座標には下座標値より大きい数値を設定を要求する
				else {

					// エラーを提示
					MessageBox.Show("上座標値は下座標値より大きい数値を入力して下さい。",
									"警告",
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);

					// フォーカスを逃がさない
					e.Cancel = true;

				}
			} catch {
				// エラーを提示
				MessageBox.Show("無効な数値が入力されました。再度値を入力し直して下さい。",
								"警告",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				// フォーカスを逃がさない
				e.Cancel = true;
			}

		}//textBoxGridRegionUpper_Validating()
		#endregion


		#region フォーム定義
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed cleanup runs when disposing is true; the base class disposes the
			// controls added to Controls.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			labelBackColor = new System.Windows.Forms.Label();
			labelForeColor = new System.Windows.Forms.Label();
			buttonForeColor = new System.Windows.Forms.Button();
			buttonBackColor = new System.Windows.Forms.Button();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			colorDialog = new System.Windows.Forms.ColorDialog();
			labelFontFamily = new System.Windows.Forms.Label();
			labelFontSize = new System.Windows.Forms.Label();
			comboBoxFontSize = new System.Windows.Forms.ComboBox();
			labelSettingTarget = new System.Windows.Forms.Label();
			listBoxSettingTarget = new System.Windows.Forms.ListBox();
			buttonFontDetail = new System.Windows.Forms.Button();
			fontDialog = new System.Windows.Forms.FontDialog();
			labelGridWidth = new System.Windows.Forms.Label();
			textBoxGridWidth = new System.Windows.Forms.TextBox();
			checkBoxEnableGridRegion = new System.Windows.Forms.CheckBox();
			labelGridUnits = new System.Windows.Forms.Label();
			labelGridRegionLeftLower = new System.Windows.Forms.Label();
			textBoxGridRegionLeft = new System.Windows.Forms.TextBox();
			labelGridRegionLower = new System.Windows.Forms.Label();
			textBoxGridRegionLower = new System.Windows.Forms.TextBox();
			labelGridRegionRightUpper = new System.Windows.Forms.Label();
			textBoxGridRegionRight = new System.Windows.Forms.TextBox();
			labelGridRegionUpper = new System.Windows.Forms.Label();
			textBoxGridRegionUpper = new System.Windows.Forms.TextBox();
			labelGridRegionLeftUnits = new System.Windows.Forms.Label();
			labelGridRegionLowerUnits = new System.Windows.Forms.Label();
			labelGridRegionRightUnits = new System.Windows.Forms.Label();
			labelGridRegionUpperUnits = new System.Windows.Forms.Label();
			labelGridRegionLeft = new System.Windows.Forms.Label();
			labelGridRegionRight = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// labelBackColor
			// 
			labelBackColor.AutoSize = true;
			labelBackColor.Location = new System.Drawing.Point(220, 105);
			labelBackColor.Name = "labelBackColor";
			labelBackColor.Size = new System.Drawing.Size(41, 12);
			labelBackColor.TabIndex = 0;
			labelBackColor.Text = "背景色";
			// 
			// labelForeColor
			// 
			labelForeColor.AutoSize = true;
			labelForeColor.Location = new System.Drawing.Point(220, 65);
			labelForeColor.Name = "labelForeColor";
			labelForeColor.Size = new System.Drawing.Size(41, 12);
			labelForeColor.TabIndex = 0;
			labelForeColor.Text = "前景色";
			// 
			// buttonForeColor
			// 
			buttonForeColor.Location = new System.Drawing.Point(426, 80);
			buttonForeColor.Name = "buttonForeColor";
			buttonForeColor.Size = new System.Drawing.Size(60, 23);
			buttonForeColor.TabIndex = 6;
			buttonForeColor.Text = "カスタム...";
			buttonForeColor.UseVisualStyleBackColor = true;
			buttonForeColor.Click += new System.EventHandler(buttonForeColor_Click);
			// 
			// buttonBackColor
			// 
			buttonBackColor.Location = new System.Drawing.Point(426, 120);
			buttonBackColor.Name = "buttonBackColor";
			buttonBackColor.Size = new System.Drawing.Size(60, 23);
			buttonBackColor.TabIndex = 8;
			buttonBackColor.Text = "カスタム...";
			buttonBackColor.UseVisualStyleBackColor = true;
			buttonBackColor.Click += new System.EventHandler(buttonBackColor_Click);
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Location = new System.Drawing.Point(379, 155);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 9;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(461, 155);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 10;
			buttonCancel.Text = "キャンセル";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelFontFamily
			// 
			labelFontFamily.AutoSize = true;
			labelFontFamily.Location = new System.Drawing.Point(220, 20);
			labelFontFamily.Name = "labelFontFamily";
			labelFontFamily.Size = new System.Drawing.Size(38, 12);
			labelFontFamily.TabIndex = 0;
			labelFontFamily.Text = "フォント";
			// 
			// labelFontSize
			// 
			labelFontSize.AutoSize = true;
			labelFontSize.Location = new System.Drawing.Point(424, 20);
			labelFontSize.Name = "labelFontSize";
			labelFontSize.Size = new System.Drawing.Size(34, 12);
			labelFontSize.TabIndex = 0;
			labelFontSize.Text = "サイズ";
			// 
			// comboBoxFontSize
			// 
			comboBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxFontSize.FormattingEnabled = true;
			comboBoxFontSize.Location = new System.Drawing.Point(426, 37);
			comboBoxFontSize.Name = "comboBoxFontSize";
			comboBoxFontSize.Size = new System.Drawing.Size(50, 20);
			comboBoxFontSize.TabIndex = 3;
			comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(comboBoxFontSize_SelectedIndexChanged);
			// 
			// labelSettingTarget
			// 
			labelSettingTarget.AutoSize = true;
			labelSettingTarget.Location = new System.Drawing.Point(8, 5);
			labelSettingTarget.Name = "labelSettingTarget";
			labelSettingTarget.Size = new System.Drawing.Size(53, 12);
			labelSettingTarget.TabIndex = 0;
			labelSettingTarget.Text = "設定対象";
			// 
			// listBoxSettingTarget
			// 
			listBoxSettingTarget.FormattingEnabled = true;
			listBoxSettingTarget.ItemHeight = 12;
			listBoxSettingTarget.Location = new System.Drawing.Point(10, 20);
			listBoxSettingTarget.Name = "listBoxSettingTarget";
			listBoxSettingTarget.Size = new System.Drawing.Size(200, 136);
			listBoxSettingTarget.TabIndex = 1;
			listBoxSettingTarget.SelectedIndexChanged += new System.EventHandler(listBoxSettingTarget_SelectedIndexChanged);
			// 
			// buttonFontDetail
			// 
			buttonFontDetail.Location = new System.Drawing.Point(482, 35);
			buttonFontDetail.Name = "buttonFontDetail";
			buttonFontDetail.Size = new System.Drawing.Size(58, 23);
			buttonFontDetail.TabIndex = 4;
			buttonFontDetail.Text = "詳細...";
			buttonFontDetail.UseVisualStyleBackColor = true;
			buttonFontDetail.Click += new System.EventHandler(buttonFontDetail_Click);
			// 
			// labelGridWidth
			// 
			labelGridWidth.AutoSize = true;
			labelGridWidth.Location = new System.Drawing.Point(220, 20);
			labelGridWidth.Name = "labelGridWidth";
			labelGridWidth.Size = new System.Drawing.Size(49, 12);
			labelGridWidth.TabIndex = 0;
			labelGridWidth.Text = "グリッド幅";
			// 
			// textBoxGridWidth
			// 
			textBoxGridWidth.Location = new System.Drawing.Point(222, 35);
			textBoxGridWidth.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			textBoxGridWidth.Name = "textBoxGridWidth";
			textBoxGridWidth.Size = new System.Drawing.Size(70, 19);
			textBoxGridWidth.TabIndex = 2;
			textBoxGridWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			textBoxGridWidth.Validating += new System.ComponentModel.CancelEventHandler(textBoxGridWidth_Validating);
			// 
			// checkBoxEnableGridRegion
			// 
			checkBoxEnableGridRegion.AutoSize = true;
			checkBoxEnableGridRegion.Location = new System.Drawing.Point(220, 60);
			checkBoxEnableGridRegion.Name = "checkBoxEnableGridRegion";
			checkBoxEnableGridRegion.Size = new System.Drawing.Size(165, 16);
			checkBoxEnableGridRegion.TabIndex = 3;
			checkBoxEnableGridRegion.Text = "グリッド表示領域を有効にする";
			checkBoxEnableGridRegion.UseVisualStyleBackColor = true;
			checkBoxEnableGridRegion.CheckedChanged += new System.EventHandler(checkBoxEnableGridRegion_CheckedChanged);
			// 
			// labelGridUnits
			// 
			labelGridUnits.AutoSize = true;
			labelGridUnits.Location = new System.Drawing.Point(292, 38);
			labelGridUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			labelGridUnits.Name = "labelGridUnits";
			labelGridUnits.Size = new System.Drawing.Size(26, 12);
			labelGridUnits.TabIndex = 0;
			labelGridUnits.Text = "μm";
			// 
			// labelGridRegionLeftLower
			// 
			labelGridRegionLeftLower.AutoSize = true;
			labelGridRegionLeftLower.Location = new System.Drawing.Point(230, 82);
			labelGridRegionLeftLower.Name = "labelGridRegionLeftLower";
			labelGridRegionLeftLower.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionLeftLower.Size = new System.Drawing.Size(35, 19);
			labelGridRegionLeftLower.TabIndex = 0;
			labelGridRegionLeftLower.Text = "左下：";
			// 
			// textBoxGridRegionLeft
			// 
			textBoxGridRegionLeft.Location = new System.Drawing.Point(258, 99);
			textBoxGridRegionLeft.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			textBoxGridRegionLeft.Name = "textBoxGridRegionLeft";
			textBoxGridRegionLeft.Size = new System.Drawing.Size(70, 19);
			textBoxGridRegionLeft.TabIndex = 4;
			textBoxGridRegionLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			textBoxGridRegionLeft.Validating += new System.ComponentModel.CancelEventHandler(textBoxGridRegionLeft_Validating);
			// 
			// labelGridRegionLower
			// 
			labelGridRegionLower.AutoSize = true;
			labelGridRegionLower.Location = new System.Drawing.Point(244, 120);
			labelGridRegionLower.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			labelGridRegionLower.Name = "labelGridRegionLower";
			labelGridRegionLower.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionLower.Size = new System.Drawing.Size(12, 19);
			labelGridRegionLower.TabIndex = 0;
			labelGridRegionLower.Text = "Y";
			// 
			// textBoxGridRegionLower
			// 
			textBoxGridRegionLower.Location = new System.Drawing.Point(258, 120);
			textBoxGridRegionLower.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			textBoxGridRegionLower.Name = "textBoxGridRegionLower";
			textBoxGridRegionLower.Size = new System.Drawing.Size(70, 19);
			textBoxGridRegionLower.TabIndex = 5;
			textBoxGridRegionLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			textBoxGridRegionLower.Validating += new System.ComponentModel.CancelEventHandler(textBoxGridRegionLower_Validating);
			// 
			// labelGridRegionRightUpper
			// 
			labelGridRegionRightUpper.AutoSize = true;
			labelGridRegionRightUpper.Location = new System.Drawing.Point(377, 82);
			labelGridRegionRightUpper.Name = "labelGridRegionRightUpper";
			labelGridRegionRightUpper.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionRightUpper.Size = new System.Drawing.Size(35, 19);
			labelGridRegionRightUpper.TabIndex = 0;
			labelGridRegionRightUpper.Text = "右上：";
			// 
			// textBoxGridRegionRight
			// 
			textBoxGridRegionRight.Location = new System.Drawing.Point(406, 99);
			textBoxGridRegionRight.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			textBoxGridRegionRight.Name = "textBoxGridRegionRight";
			textBoxGridRegionRight.Size = new System.Drawing.Size(70, 19);
			textBoxGridRegionRight.TabIndex = 6;
			textBoxGridRegionRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			textBoxGridRegionRight.Validating += new System.ComponentModel.CancelEventHandler(textBoxGridRegionRight_Validating);
			// 
			// labelGridRegionUpper
			// 
			labelGridRegionUpper.AutoSize = true;
			labelGridRegionUpper.Location = new System.Drawing.Point(391, 120);
			labelGridRegionUpper.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			labelGridRegionUpper.Name = "labelGridRegionUpper";
			labelGridRegionUpper.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionUpper.Size = new System.Drawing.Size(12, 19);
			labelGridRegionUpper.TabIndex = 0;
			labelGridRegionUpper.Text = "Y";
			// 
			// textBoxGridRegionUpper
			// 
			textBoxGridRegionUpper.Location = new System.Drawing.Point(406, 120);
			textBoxGridRegionUpper.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			textBoxGridRegionUpper.Name = "textBoxGridRegionUpper";
			textBoxGridRegionUpper.Size = new System.Drawing.Size(70, 19);
			textBoxGridRegionUpper.TabIndex = 7;
			textBoxGridRegionUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			textBoxGridRegionUpper.Validating += new System.ComponentModel.CancelEventHandler(textBoxGridRegionUpper_Validating);
			// 
			// labelGridRegionLeftUnits
			// 
			labelGridRegionLeftUnits.AutoSize = true;
			labelGridRegionLeftUnits.Location = new System.Drawing.Point(328, 99);
			labelGridRegionLeftUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			labelGridRegionLeftUnits.Name = "labelGridRegionLeftUnits";
			labelGridRegionLeftUnits.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionLeftUnits.Size = new System.Drawing.Size(26, 19);
			labelGridRegionLeftUnits.TabIndex = 0;
			labelGridRegionLeftUnits.Text = "μm";
			// 
			// labelGridRegionLowerUnits
			// 
			labelGridRegionLowerUnits.AutoSize = true;
			labelGridRegionLowerUnits.Location = new System.Drawing.Point(328, 120);
			labelGridRegionLowerUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			labelGridRegionLowerUnits.Name = "labelGridRegionLowerUnits";
			labelGridRegionLowerUnits.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionLowerUnits.Size = new System.Drawing.Size(26, 19);
			labelGridRegionLowerUnits.TabIndex = 0;
			labelGridRegionLowerUnits.Text = "μm";
			// 
			// labelGridRegionRightUnits
			// 
			labelGridRegionRightUnits.AutoSize = true;
			labelGridRegionRightUnits.Location = new System.Drawing.Point(476, 99);
			labelGridRegionRightUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			labelGridRegionRightUnits.Name = "labelGridRegionRightUnits";
			labelGridRegionRightUnits.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionRightUnits.Size = new System.Drawing.Size(26, 19);
			labelGridRegionRightUnits.TabIndex = 0;
			labelGridRegionRightUnits.Text = "μm";
			// 
			// labelGridRegionUpperUnits
			// 
			labelGridRegionUpperUnits.AutoSize = true;
			labelGridRegionUpperUnits.Location = new System.Drawing.Point(476, 120);
			labelGridRegionUpperUnits.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			labelGridRegionUpperUnits.Name = "labelGridRegionUpperUnits";
			labelGridRegionUpperUnits.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionUpperUnits.Size = new System.Drawing.Size(26, 19);
			labelGridRegionUpperUnits.TabIndex = 0;
			labelGridRegionUpperUnits.Text = "μm";
			// 
			// labelGridRegionLeft
			// 
			labelGridRegionLeft.AutoSize = true;
			labelGridRegionLeft.Location = new System.Drawing.Point(244, 99);
			labelGridRegionLeft.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			labelGridRegionLeft.Name = "labelGridRegionLeft";
			labelGridRegionLeft.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionLeft.Size = new System.Drawing.Size(12, 19);
			labelGridRegionLeft.TabIndex = 0;
			labelGridRegionLeft.Text = "X";
			// 
			// labelGridRegionRight
			// 
			labelGridRegionRight.AutoSize = true;
			labelGridRegionRight.Location = new System.Drawing.Point(391, 99);
			labelGridRegionRight.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			labelGridRegionRight.Name = "labelGridRegionRight";
			labelGridRegionRight.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
			labelGridRegionRight.Size = new System.Drawing.Size(12, 19);
			labelGridRegionRight.TabIndex = 0;
			labelGridRegionRight.Text = "X";
			// 
			// EcpViewerOptionForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(544, 186);
			Controls.Add(labelGridRegionRight);
			Controls.Add(labelGridRegionLeft);
			Controls.Add(textBoxGridRegionUpper);
			Controls.Add(labelGridRegionUpper);
			Controls.Add(textBoxGridRegionRight);
			Controls.Add(labelGridRegionRightUpper);
			Controls.Add(labelGridRegionLower);
			Controls.Add(textBoxGridRegionLower);
			Controls.Add(textBoxGridRegionLeft);
			Controls.Add(labelGridRegionLeftLower);
			Controls.Add(labelGridRegionUpperUnits);
			Controls.Add(labelGridRegionRightUnits);
			Controls.Add(labelGridRegionLowerUnits);
			Controls.Add(labelGridRegionLeftUnits);
			Controls.Add(labelGridUnits);
			Controls.Add(checkBoxEnableGridRegion);
			Controls.Add(textBoxGridWidth);
			Controls.Add(labelGridWidth);
			Controls.Add(buttonFontDetail);
			Controls.Add(buttonBackColor);
			Controls.Add(labelBackColor);
			Controls.Add(listBoxSettingTarget);
			Controls.Add(buttonForeColor);
			Controls.Add(labelForeColor);
			Controls.Add(labelSettingTarget);
			Controls.Add(comboBoxFontSize);
			Controls.Add(labelFontSize);
			Controls.Add(labelFontFamily);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "EcpViewerOptionForm";
			Padding = new System.Windows.Forms.Padding(5);
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "表示オプション";
			Load += new System.EventHandler(EcpViewerOptionForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

	}
}
