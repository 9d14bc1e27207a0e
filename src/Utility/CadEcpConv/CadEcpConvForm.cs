/*
 * Keeps a grid of components and an EcpDataSet in step, row for row, and turns 3D CAD (.ssl)
 * solids into equivalent-circuit parameters saved as .ecp files. Grid row i and
 * _ecpDataSet.EcpComponents[i] always refer to the same component, so every handler that adds,
 * removes or edits a row changes both at the same index. A row is filled in by choosing a type, a
 * rotate/flip and a CAD file, by hand or from a folder import; ExtractParameter then reads the
 * file, maps its vertices to the chosen view direction and rotate/flip, converts them to
 * parameters and derives alignment against earlier rows. Extraction runs top-down: a row needs
 * every row above it extracted, and extracting or changing a row clears the rows after it. The
 * Updated property tracks unsaved changes and the title, and SaveComponentTable and OpenEcpFile
 * move the data set to and from disk through EcpDocument with the same unit orders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using static Obmenix.Mems.Libraries.Geometry.BoxLocationDataComparer;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Utility.CadEcpConv.Properties;

namespace Obmenix.Mems.Utility.CadEcpConv
{
	public partial class CadEcpConvForm : Form
	{
		#region 定数
		/// <summary>
		/// アプリケーション名
		/// </summary>
		private const string _APPLICATION_NAME = "等価回路パラメータ表";

		/* テーブルのカラムインデックス */
		private const int _COMPONENT_NAME_COLUMN_INDEX = 0;					//コンポーネント名
		/// <summary>
		/// These indexes must follow the order of the Columns.AddRange call in InitializeComponent;
		/// every handler switches on them and reads cells through them, so moving a column in the
		/// designer without changing these values sends edits to the wrong field.
		/// </summary>
		private const int _COMPONENT_TYPE_COLUMN_INDEX = 1;					//コンポーネントタイプ
		private const int _CADFILENAME_COLUMN_INDEX = 2;					//3D CAD ファイル名
		private const int _ROTATEFLIP_TYPE_COLUMN_INDEX = 3;				//反転回転
		private const int _EXTRACTBUTTON_COLUMN_INDEX = 4;					//パラメータ抽出ボタン
		private const int _PARAMETER_COLUMN_INDEX = 5;						//パラメータ
		private const int _GEOMETRYALIGNMENT_COLUMN_INDEX = 6;				//幾何配置情報
		private const int _COMMENT_COLUMN_INDEX = 7;						//コメント
		#endregion

		#region プライベートフィールド
		/// <summary>
		/// 更新フラグ
		/// </summary>
		private bool _isUpdated = false;

		/// <summary>
		/// 保存ファイルパス
		/// </summary>
		private string _openFilePath = string.Empty;

		/// <summary>
		/// EcpDataSet
		/// </summary>
		private EcpDataSet _ecpDataSet = new EcpDataSet("EcpDataSet");

		/// <summary>
		/// テーブルタブ位置
		/// </summary>
		private int _selectedTabPosition = 0;

		/// <summary>
		/// 実行ディレクトリパス
		/// </summary>
		private readonly string _executeDirectryPath;
		
		/// <summary>
		/// 環境情報データセット
		/// </summary>
		private ConfigDataSet _configDataSet;

		/// <summary>
		/// EcpViewerForm
		/// </summary>
		private EcpViewerForm _viewer;
		#endregion
		
		#region パブリックメソッド
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CadEcpConvForm()
		{
			// Must run first: SetupComponentTable and the later steps use the controls it creates.
			InitializeComponent();

			// Reads the naming symbols and default material values from the application settings
			// once; auto-rename, folder import and extraction all use this one instance.
			_configDataSet = new ConfigDataSet();
			SetupComponentTable();

			// BaseDirectory is the folder of the running executable, normally ending with a
			// separator, which the two Remove calls rely on.
			string codeBaseUri = AppDomain.CurrentDomain.BaseDirectory;
			// Strips the trailing separator from the base directory and then the last folder name,
			// so the path ends at the parent of the folder holding the executable, with its
			// trailing separator (\ or /) kept. Example: "C:\App\bin\" becomes "C:\App\bin"
			// and then "C:\App\".
			codeBaseUri = codeBaseUri.Remove(codeBaseUri.Length - 1);
			codeBaseUri = codeBaseUri.Remove(codeBaseUri.LastIndexOfAny(new[] { '\\', '/' }) + 1);
			// OpenHelpDocument combines this parent folder with the relative help path, so help
			// files are looked for under it, in its doc folder.
			_executeDirectryPath = codeBaseUri;
		}

		/// <summary>
		/// 更新フラグ
		/// </summary>
		public bool Updated
		{
			// Returns the raw flag; only the setter retitles the window.
			get
			{
				return _isUpdated;
			}
			set
			{
				// Acts only on a real change, so setting true again and again leaves a single "*"
				// on the title. Example: with _openFilePath "C:\work\dev.ecp" and value true, the
				// title becomes "等価回路パラメータ表 dev.ecp*"; setting false later gives "等価回路パラメータ表
				// dev.ecp".
				if(_isUpdated != value)
				{
					// The title shows only the file name after the last backslash or slash. When the path
					// holds neither, such as "無題", LastIndexOf gives -1 and the whole string
					// is kept.
					string titleText = _openFilePath.Substring(
						_openFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
					titleText = "等価回路パラメータ表 "+titleText;
					if(value)
					{
						titleText += "*";
					}
					this.Text = titleText;
					// The field is written after the title, so code that assigns _isUpdated
					// directly (the load and reset paths) skips the retitling and must set Text
					// itself.
					_isUpdated = value;
				}
			}
		}

		/// <summary>
		/// [ 新規作成 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemNew_Click(object sender, EventArgs e)
		{
			//現在のファイルが変更されて保存されていない場合、保存するか確認
			if(_isUpdated)
			{
				// Offers to save the old table before it is cleared; whether the user answers No
				// or cancels the save dialog, the table is cleared next all the same.
				SaveComponentTable(true, _openFilePath);
			}

			//ビューアを閉じる
			if(_viewer != null && _viewer.Visible)
			{
				// The viewer was built on the data set that is about to be emptied, so it is
				// closed rather than left showing stale components.
				_viewer.Close();
			}

			// Shows the editing controls, clears rows, components, device name and joints, and
			// resets _isUpdated without retitling, which is why the title is set by hand two steps
			// later.
			InitializeComponentTable();
			// SaveComponentTable treats "無題" like an empty path, so the first save of a new table
			// always asks for a file name.
			_openFilePath = "無題";
			this.Text = "等価回路パラメータ表 [" + _openFilePath + "]";
		}

		/// <summary>
		/// [ 開く ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
		{
			//現在のファイルが変更されて保存されていない場合、保存するか確認
			if(_isUpdated)
			{
				// Same confirmation as for a new table; the open dialog follows whatever the
				// answer.
				SaveComponentTable(true, _openFilePath);
			}

			// The one OpenFileDialog also serves CAD file selection, so its title and filter are
			// set again every time before it is shown.
			_openFileDialog.FileName = string.Empty;
			_openFileDialog.Title = "等価回路パラメータ ファイルを開く";
			_openFileDialog.Filter = "等価回路パラメータ ファイル(*.ecp)|*.ecp";
			if(_openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// OpenEcpFile shows its own error messages; its result is not needed here.
				OpenEcpFile(_openFileDialog.FileName);
			}
		}

		/// <summary>
		/// [ 保存 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemSave_Click(object sender, EventArgs e)
		{
			//変更があった場合のみファイルを保存する
			if(_isUpdated)
			{
				// Passes the current path; SaveComponentTable asks for a name itself when the path
				// is "無題" or the file no longer exists.
				SaveComponentTable(false, _openFilePath);
			}
		}

		/// <summary>
		/// [ 名前を付けて保存 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemSaveAs_Click(object sender, EventArgs e)
		{
			// An empty path always makes SaveComponentTable show the save dialog, and on success
			// the window takes the new file name.
			SaveComponentTable(false, string.Empty);
		}
		
		/// <summary>
		/// [ 終了 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemExit_Click(object sender, EventArgs e)
		{
			// Close leads to CadEcpConvForm_FormClosed, where unsaved changes are offered for
			// saving.
			Close();
		}

		/// <summary>
		/// [ ECPビューア ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemEcpViewer_Click(object sender, EventArgs e)
		{
			// At most one viewer is kept: a new one is made only when none exists or the old one
			// is hidden or closed; a visible one is just brought to the front.
			if(_ecpDataSet != null)
			{
				if(_viewer == null || !_viewer.Visible)
				{
					_viewer = new EcpViewerForm(_ecpDataSet, this);
					Point location = this.Location;
					Size formSize = this.Size;
					Size viewerSize = _viewer.Size;
					// Centres the viewer over this form. Example: form at (100, 100) sized 900x500
					// and viewer sized 400x300 give (100 + 250, 100 + 100) = (350, 200).
					location.X += (int)(0.5 * (formSize.Width - viewerSize.Width));
					location.Y += (int)(0.5 * (formSize.Height - viewerSize.Height));
					_viewer.Location = location;

					_viewer.Show();
				}
				else
				{
					_viewer.Activate();
				}
			}
		}

		/// <summary>
		/// [ 操作マニュアル ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemHelpManual_Click(object sender, EventArgs e)
		{
			// The path is relative to _executeDirectryPath; OpenHelpDocument converts the
			// backslash for the platform.
			OpenHelpDocument(@"doc\EcpSysManual.pdf");
		}

		/// <summary>
		/// [ コンポーネント一覧表 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemHelpCompList_Click(object sender, EventArgs e)
		{
			OpenHelpDocument(@"doc\EcpSysComponentList.pdf");
		}

		/// <summary>
		/// [ バージョン情報 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemVersionInfo_Click(object sender, EventArgs e)
		{
			// Shown modally, so this form waits until the dialog is closed.
			VersionInfoForm versionInfoForm = new VersionInfoForm(this);
			versionInfoForm.ShowDialog();
		}

		/// <summary>
		/// デバイス名フィールド編集完了時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxDeviceName_Leave(object sender, EventArgs e)
		{
			// Leave runs whenever focus leaves the box; the data set and the flag change only when
			// the text differs from the stored device name.
			string inputDeviceName = _textBoxDeviceName.Text;

			//デバイス名フィールドの入力が変更されている場合
			if(inputDeviceName != _ecpDataSet.DeviceName)
			{
				// An empty name is accepted and clears the stored device name without the
				// character check.
				if(inputDeviceName != string.Empty)
				{
					//英数字･'_'･'-'以外の入力不可
					Regex unscore = new Regex("[^0-9A-Za-z_-]");
					// The pattern matches any character that is not an ASCII letter, digit,
					// underscore or hyphen, so a single such character rejects the input; "dev_1"
					// passes, "dev 1" fails on the space.
					Match match = unscore.Match(inputDeviceName);
					if(match.Success)
					{
						MessageBox.Show(
							"デバイス名に英数字以外の文字を使用することはできません。\n" +
							"デバイス名を再度入力しなおして下さい。",
							"警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// Restores the stored name and returns before the data set or the flag
						// changes.
						_textBoxDeviceName.Text = _ecpDataSet.DeviceName;
						return;
					}
				}

				_ecpDataSet.DeviceName = inputDeviceName;
				Updated = true;
			}
		}

		/// <summary>
		/// ビュー方向コンボボックス選択項目変更時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxViewDir_SelectedIndexChanged(object sender, EventArgs e)
		{
			//選択項目が変更されていれば
			string comboBoxString = _comboBoxViewDir.SelectedItem.ToString();
			// The event also fires when the combo is set in code during setup, reset and load;
			// comparing with the data set's string keeps those assignments from clearing anything
			// when the text already matches.
			if(comboBoxString != _ecpDataSet.ViewDirectionString)
			{
				// Extracted parameters depend on the view direction, so every row loses its
				// parameter and alignment and must be extracted again. Row 0 keeps its "―"
				// alignment text because the first component never has alignment entries.
				int countRows = _ecpDataSet.EcpComponents.Count;
				EcpComponent component = null;
				DataGridViewRow row = null;
				for(int rowIndex = 0; rowIndex < countRows; rowIndex++)
				{
					component = _ecpDataSet.EcpComponents[rowIndex];
					component.ComponentParameter = null;
					component.AlignmentInformations.Clear();
					row = _dataGridViewComponentTable.Rows[rowIndex];
					row.Cells[_PARAMETER_COLUMN_INDEX].Value
						= String.Empty;
					if(rowIndex != 0)
					{
						row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value
							= String.Empty;
					}
				}
				// Joint nodes are derived from the alignment just cleared, so they go too and both
				// dependent buttons stay disabled until extraction runs again.
				_ecpDataSet.JointNodes.Clear();
				_buttonViewJointTable.Enabled = false;
				_buttonExportCadFile.Enabled = false;

				_ecpDataSet.ViewDirectionString = comboBoxString;
				Updated = true;
			}
		}
		
		/// <summary>
		/// 一括インポートボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonImportCadFile_Click(object sender, EventArgs e)
		{
			// ImportCadFile shows its own messages; its result is not needed here.
			ImportCadFile();
		}

		/// <summary>
		/// コンポーネントテーブルセルがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_CellClick(object sender,
			DataGridViewCellEventArgs e)
		{
			// Header clicks arrive with RowIndex -1 and are ignored.
			if(e.RowIndex >= 0)
			{
				switch(e.ColumnIndex)
				{
				//コンポーネントタイプ または 反転回転の場合
				case _COMPONENT_TYPE_COLUMN_INDEX:
					// The type and rotate/flip columns share the drop-down handling.
					goto case _ROTATEFLIP_TYPE_COLUMN_INDEX;
				case _ROTATEFLIP_TYPE_COLUMN_INDEX:
					// Entering edit mode and dropping the list down at once lets one click open
					// the list of a combo-box cell.
					_dataGridViewComponentTable.BeginEdit(false);
					DataGridViewComboBoxEditingControl comboBox
						= _dataGridViewComponentTable.EditingControl
						as DataGridViewComboBoxEditingControl;
					if(comboBox != null)
					{
						comboBox.DroppedDown = true;
					}
					break;
				//"パラメータ抽出"列でクリックされた場合
				case _EXTRACTBUTTON_COLUMN_INDEX:
					// ExtractParameter reports failures itself and returns false; joint nodes are
					// refreshed only after a successful extraction.
					if(ExtractParameter(e.RowIndex))
					{
						UpdateJointNodeInformations();
					}
					break;
				}

				// Records the column last clicked; the Tab key handler writes the same field.
				_selectedTabPosition = e.ColumnIndex;
			}
		}

		/// <summary>
		/// コンポーネントテーブルセルがダブルクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_CellDoubleClick(object sender,
			DataGridViewCellEventArgs e)
		{
			// Header double clicks arrive with RowIndex -1 and are ignored.
			if(e.RowIndex >= 0)
			{
				DataGridViewRow row = _dataGridViewComponentTable.Rows[e.RowIndex];
				DataGridViewCell cell = null;
				switch(e.ColumnIndex)
				{
				case _COMPONENT_TYPE_COLUMN_INDEX:
					// Type, rotate/flip and the extract button react to single clicks, so a double
					// click there does nothing more.
					goto case _EXTRACTBUTTON_COLUMN_INDEX;
				case _ROTATEFLIP_TYPE_COLUMN_INDEX:
					goto case _EXTRACTBUTTON_COLUMN_INDEX;
				case _EXTRACTBUTTON_COLUMN_INDEX:
					break;
				//"3D CAD ファイル名"列でダブルクリックされた場合
				case _CADFILENAME_COLUMN_INDEX:
					cell = row.Cells[e.ColumnIndex];
					// The file dialog opens only while no CAD file is set; once a file name is in
					// the cell, a double click does nothing.
					if(cell.Value.ToString() == string.Empty)
					{
						EditingCadFileName(e.RowIndex);
					}
					break;
				//"パラメータ"列でダブルクリックされた場合
				case _PARAMETER_COLUMN_INDEX:
					// EditingComponentParameter returns at once when the row has not been
					// extracted yet.
					EditingComponentParameter(e.RowIndex);
					break;
				//"幾何配置情報"列でダブルクリックされた場合
				case _GEOMETRYALIGNMENT_COLUMN_INDEX:
					// EditingGeometryAlignmentInformation ignores row 0 and rows without
					// parameters.
					EditingGeometryAlignmentInformation(e.RowIndex);
					break;
				}
			}
		}

		/// <summary>
		/// セルでの編集が完了したとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Grid row and data set component share the index, so the component is looked up by
			// the edited row.
			int rowIndex = e.RowIndex;
			int columnIndex = e.ColumnIndex;
			DataGridViewRow edittedRow = _dataGridViewComponentTable.Rows[rowIndex];
			EcpComponent component = _ecpDataSet.EcpComponents[rowIndex];
			bool isEdited = false;
			// A combo-box cell that was never set has a null Value, which is read as an empty
			// string.
			object cellValue = edittedRow.Cells[columnIndex].Value;
			string newValueString = cellValue == null ? string.Empty :
				cellValue.ToString();
			string preComponentName = component.Name;
			string editedComponentName = component.Name;
			switch(columnIndex)
			{
			//コンポーネント名の場合
			case _COMPONENT_NAME_COLUMN_INDEX:
				// An unchanged name skips the check, which also keeps the duplicate test from
				// matching the component against itself.
				if(component.Name != newValueString)
				{
					// CheckComponentName returns 0 for a valid name, 2 for a forbidden character,
					// 3 for a duplicate and -1 for a blank name, which falls to the default
					// message.
					switch(CheckComponentName(newValueString))
					{
					case 0:
						editedComponentName = newValueString;
						component.Name = newValueString;
						isEdited = true;
						break;
					case 1:
						// Each rejection writes the old name back into the cell and returns before
						// Updated is set, so both the data set and the flag stay unchanged.
						edittedRow.Cells[columnIndex].Value = component.Name;
						MessageBox.Show("禁則文字 \\ / : * ? < > | " +
							"が使用されています。\n" +
							"コンポーネント名を入力し直して下さい。", "警告",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					case 2:
						edittedRow.Cells[columnIndex].Value = component.Name;
						MessageBox.Show(
							"コンポーネント名に使用できる文字は英数字のみです。\n" +
							"コンポーネント名を入力し直して下さい。", "警告",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					case 3:
						edittedRow.Cells[columnIndex].Value = component.Name;
						MessageBox.Show(
							"同名のコンポーネント名がすでに存在します。\n" +
							"コンポーネント名を入力し直して下さい。", "警告",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					default:
						edittedRow.Cells[columnIndex].Value = component.Name;
						MessageBox.Show(
							"無効な文字列が入力されました。\n" +
							"コンポーネント名を入力し直して下さい。", "警告",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				break;
			//コンポーネントタイプの場合
			case _COMPONENT_TYPE_COLUMN_INDEX:
				if(component.ComponentTypeString != newValueString)
				{
					// A new type makes the old parameter meaningless, so it is dropped, in the table
					// too, and must be extracted again.
					component.ComponentParameter = null;
					edittedRow.Cells[_PARAMETER_COLUMN_INDEX].Value = string.Empty;
					component.ComponentTypeString = newValueString;
					// Auto-rename is enabled only when every row has a type; AddComponent disables
					// it again whenever a new untyped row appears.
					if(!_buttonAutoRename.Enabled && CheckInputComponentType())
					{
						_buttonAutoRename.Enabled = true;
					}
					isEdited = true;
				}
				break;
			//反転回転の場合
			case _ROTATEFLIP_TYPE_COLUMN_INDEX:
				if(component.RotateFlipString != newValueString)
				{
					// The old parameter is kept here; the next extraction reads the new
					// rotate/flip from the cell.
					component.RotateFlipString = newValueString;
					isEdited = true;
				}
				break;
			//コメントの場合
			case _COMMENT_COLUMN_INDEX:
				if(component.Comment != newValueString)
				{
					component.Comment = newValueString;
					isEdited = true;
				}
				break;
			//3D CAD ファイル名の場合　直接編集できないので,"inEditMode"の値は変更しない
			case _CADFILENAME_COLUMN_INDEX:
				// The column is read-only in the designer, so no edit ends here.
				break;
			}
			// Nothing is marked changed or propagated unless a field was really changed.
			if(isEdited)
			{
				Updated = true;
				if(columnIndex == _COMPONENT_NAME_COLUMN_INDEX)
				{
					// Runs after component.Name holds the new name; it rewrites references to the
					// old name in alignment entries of this and later rows and in the joint nodes.
					ChangeComponentName(rowIndex, preComponentName,
						editedComponentName);
				}
			}
		}

		/// <summary>
		/// テーブルのセルが編集状態になったとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_EditingControlShowing(object sender,
			DataGridViewEditingControlShowingEventArgs e)
		{
			// IME is switched off only in the component name column, matching the ASCII-only name
			// check; other text columns such as the comment allow Japanese input. The compared
			// string must equal the Name given to that column in InitializeComponent.
			if(e.Control is System.Windows.Forms.DataGridViewTextBoxEditingControl)
			{
				DataGridViewTextBoxEditingControl textBoxControl
					= e.Control as DataGridViewTextBoxEditingControl;
				if(textBoxControl != null)
				{
					DataGridView dataGridView = sender as DataGridView;
					if(dataGridView != null)
					{
						if(dataGridView.CurrentCell.OwningColumn.Name
							== "_componentNameColumn")
						{
							textBoxControl.ImeMode = ImeMode.Disable;
						}
						else
						{
							textBoxControl.ImeMode = ImeMode.NoControl;
						}
					}
				}
			}
		}

		/// <summary>
		/// キーが押されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_KeyDown(object sender,
			KeyEventArgs e)
		{
			// With no selected cell there is no target for the key.
			if(_dataGridViewComponentTable.SelectedCells.Count == 0)
			{
				return;
			}

			// Only the first selected cell is used; with several cells selected the choice follows
			// the order of SelectedCells.
			int selectedColumnIndex
				= _dataGridViewComponentTable.SelectedCells[0].ColumnIndex;
			if(e.KeyCode == Keys.Tab)
			{
				_selectedTabPosition = selectedColumnIndex;
			}
			// Return repeats the mouse actions on the current cell: file choice, extraction,
			// parameter or alignment editing.
			if(e.KeyCode == Keys.Return)
			{
				DataGridViewCell cell
					= _dataGridViewComponentTable.SelectedCells[0];
				int rowIndex = cell.RowIndex;
				int columnIndex = selectedColumnIndex;
				switch(columnIndex)
				{
				//コンポーネントタイプの場合
				case _COMPONENT_TYPE_COLUMN_INDEX:
					goto case _ROTATEFLIP_TYPE_COLUMN_INDEX;
				//反転回転の場合
				case _ROTATEFLIP_TYPE_COLUMN_INDEX:
					// Combo columns need no action on Return.
					break;
				//"3D CAD ファイル名"列でダブルクリックされた場合
				case _CADFILENAME_COLUMN_INDEX:
					// As with a double click, the file dialog opens only while no CAD file is set.
					if(cell.Value.ToString() == string.Empty)
					{
						EditingCadFileName(rowIndex);
					}
					break;
				//"パラメータ抽出"列でクリックされた場合
				case _EXTRACTBUTTON_COLUMN_INDEX:
					if(ExtractParameter(rowIndex))
					{
						UpdateJointNodeInformations();
					}
					break;
				//"パラメータ"列でダブルクリックされた場合
				case _PARAMETER_COLUMN_INDEX:
					EditingComponentParameter(rowIndex);
					break;
				//"幾何配置情報"列でダブルクリックされた場合
				case _GEOMETRYALIGNMENT_COLUMN_INDEX:
					EditingGeometryAlignmentInformation(rowIndex);
					break;
				}
			}
		}

		/// <summary>
		/// 行が追加されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_RowsAdded(object sender,
			DataGridViewRowsAddedEventArgs e)
		{
			// Also fires for rows added while a file is loaded; OpenEcpFile resets _isUpdated
			// afterwards, so an opened file starts unchanged.
			Updated = true;
		}

		/// <summary>
		/// 行が削除されたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewComponentTable_RowsRemoved(object sender,
			DataGridViewRowsRemovedEventArgs e)
		{
			// Also fires when InitializeComponentTable clears the grid; that method resets
			// _isUpdated directly afterwards.
			Updated = true;
		}

		/// <summary>
		/// [ 一括実行 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAllExecute_Click(object sender, EventArgs e)
		{
			//パラメータ抽出 [一括実行] ボタンクリック
			int extractCount = _dataGridViewComponentTable.Rows.Count;
			// The data set's change validation is turned off for the whole batch and back on at
			// the end.
			_ecpDataSet.ValidateChangedEvents = false;

			//コンポーネントテーブルの各コンポーネント行の“パラメータ抽出”セルをクリック
			for(int rowIndex = 0; rowIndex < extractCount; rowIndex++)
			{
				// Stops at the first row that fails, because each later row needs every row above
				// it extracted; rows already done keep their results.
				if(!ExtractParameter(rowIndex))
				{
					break;
				}
			}
			// Joint nodes are rebuilt once for the whole batch instead of once per row.
			UpdateJointNodeInformations();

			_ecpDataSet.ValidateChangedEvents = true;
		}

		/// <summary>
		/// [ Comp 追加 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAddRow_Click(object sender, EventArgs e)
		{
			AddComponent();
		}

		/// <summary>
		/// [ Comp 削除 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonDeleteRow_Click(object sender, EventArgs e)
		{
			DeleteComponent();
		}

		/// <summary>
		/// [ コンポーネント名の自動割当 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAutoRename_Click(object sender, EventArgs e)
		{
			// Counters restart at zero before the walk, so numbers follow row order within each
			// type: two beam rows then an anchor row get the beam symbol with _001 and _002 and
			// the anchor symbol with _001.
			int rowsCount = _dataGridViewComponentTable.Rows.Count;
			DataGridViewRow row = null;
			EcpComponent component = null;
			EcpComponentType componentType = EcpComponentType.None;
			GeometricRotateFlipType rotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
			object componentName = null;
			object typeObject = null;
			object rotateFlipObject = null;
			string rowComponentNameString = string.Empty;
			string componentNameString = string.Empty;
			bool isEditted = false;

			/*カウント値リセット*/
			_configDataSet.ResetComponentCount();

			for(int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
			{
				row = _dataGridViewComponentTable.Rows[rowIndex];
				component = _ecpDataSet.EcpComponents[rowIndex];
				typeObject = row.Cells[_COMPONENT_TYPE_COLUMN_INDEX].Value;
				rotateFlipObject = row.Cells[_ROTATEFLIP_TYPE_COLUMN_INDEX].Value;

				// Rows whose type cell was never set are skipped and keep their names.
				if(component != null && typeObject != null)
				{
					componentType = EcpComponent.StringToComponentType(typeObject.ToString());
					componentName = row.Cells[_COMPONENT_NAME_COLUMN_INDEX].Value;
					if(componentName != null)
					{
						rowComponentNameString = componentName.ToString();
					}
					else
					{
						rowComponentNameString = string.Empty;
					}

					// A row with a rotate/flip value gets its symbol as a suffix, except
					// RotateNoneFlipNone, which has no symbol and so no suffix; a null cell gives
					// a name without suffix.
					if(rotateFlipObject != null)
					{
						rotateFlipType = EcpComponent.StringToRotateFlipType(rotateFlipObject.ToString());
						componentNameString = _configDataSet.IssueComponentName(
							componentType, rotateFlipType);
					}
					else
					{
						componentNameString = _configDataSet.IssueComponentName(componentType);
					}

					// Only names that change are written to the cell, the component and the
					// references elsewhere.
					if(componentNameString != rowComponentNameString)
					{
						row.Cells[_COMPONENT_NAME_COLUMN_INDEX].Value = componentNameString;
						component.Name = componentNameString;
						// Passes the old cell text as the previous name so alignment entries and
						// joint nodes that used it are renamed too.
						ChangeComponentName(rowIndex, rowComponentNameString, componentNameString);
						isEditted = true;
					}
				}
			}

			if(isEditted)
			{
				Updated = true;
			}
		}
		
		/// <summary>
		/// [ 機械接続テーブルの表示 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonViewJointTable_Click(object sender, EventArgs e)
		{
			// The dialog is given the data set's joint node collection itself.
			EcpDataSet dataSet = _ecpDataSet;
			JointTableForm jointTableForm = new JointTableForm(dataSet.JointNodes);
			if(jointTableForm.ShowDialog() == DialogResult.OK && jointTableForm.IsUpdated)
			{
				// Only a change sets the flag, so an earlier unsaved change is kept.
				Updated = true;
			}
		}

		/// <summary>
		/// [ 3D CAD ファイルの出力 ] クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonExportCadFile_Click(object sender, EventArgs e)
		{
			// ExportCadFile shows its own messages; its result is not needed here.
			ExportCadFile();
		}

		/// <summary>
		/// フォーム終了時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CadEcpConvForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// FormClosed runs after the form has closed, so the user can still save but can no
			// longer cancel closing.
			if(_isUpdated)
			{
				SaveComponentTable(true, _openFilePath);
			}
		}

		/// <summary>
		/// CadEcpConvFormロード時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CadEcpConvForm_Load(object sender, System.EventArgs e)
		{
			// Element 0 is the program itself, so args[1] is the first argument, a file path
			// passed on the command line.
			string[] args = Environment.GetCommandLineArgs();
			if(args.Length > 1)
			{
				OpenEcpFile(args[1]);
			}
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// テーブルにコンポーネントを追加
		/// </summary>
		private void AddComponent()
		{
			//同名の"comp[xxx]"が存在しない名前を付ける
			string newName = string.Empty;
			// Takes the first free "compNNN" name from comp001 upward: with comp001 and comp003
			// present, the new row gets comp002. If all 999 names are taken, the loop ends with
			// newName still comp999.
			EcpComponentCollection componentCollection
				= _ecpDataSet.EcpComponents;
			bool isUse = false;
			for(int compCnt = 1; compCnt < 1000; compCnt++)
			{
				if(compCnt < 10)
				{
					newName = @"comp00";
				}
				else if(compCnt < 100)
				{
					newName = @"comp0";
				}
				else
				{
					newName = @"comp";
				}
				// Padding keeps three digits below 1000: 7 gives comp007, 42 gives comp042, 120
				// gives comp120.
				newName += compCnt.ToString();

				isUse = false;
				foreach(EcpComponent registeredComponent in componentCollection)
				{
					if(newName == registeredComponent.Name)
					{
						isUse = true;
						break;
					}
				}
				if(!isUse)
				{
					break;
				}
			}

			string componentType = String.Empty;
			//エディタ上はタイプ未確定
			//スプレッドは、コンポーネント未確定(ﾀｲﾌﾟによってｶﾗﾑ数が異なるため）
			string rotateType = _rotateFlipTypeColumn.Items[0].ToString();
			EcpComponent component = new EcpComponent(newName);
			component.RotateFlipString = rotateType;
			// The component is added before the grid row so both share the new last index.
			_ecpDataSet.EcpComponents.Add(component);

			DataGridViewRowCollection rows = _dataGridViewComponentTable.Rows;
			// Values follow the column order. Rows.Count is read before the new row exists, so
			// only the first row of the table gets "―" in the alignment column.
			rows.Add(newName, componentType, string.Empty,
				rotateType, "実行", string.Empty,
				/*幾何配置はCombは第1振り分けバネのパラメータ情報で機能なし→"―"*/
				(_dataGridViewComponentTable.Rows.Count == 0) ? "―" : string.Empty,
				string.Empty);
			Updated = true;
			if(_dataGridViewComponentTable.RowCount >= 1)
			{
				if(!_buttonAllExecute.Enabled)
				{
					_buttonAllExecute.Enabled = true;
				}
				if(!_buttonDeleteRow.Enabled)
				{
					_buttonDeleteRow.Enabled = true;
				}
			}
			// The new row has no type yet, so auto-rename stays off until every row has one again.
			_buttonAutoRename.Enabled = false;
		}

		/// <summary>
		/// テーブルからコンポーネントを削除
		/// </summary>
		private void DeleteComponent()
		{
			// Deletes the row of the first selected cell.
			int deleteRowIndex = _dataGridViewComponentTable.SelectedCells[0].RowIndex;
			if(deleteRowIndex >= 0)
			{
				// The component is removed before the grid row so indexes stay aligned;
				// RowsRemoved marks the table as changed.
				_ecpDataSet.EcpComponents.RemoveAt(deleteRowIndex);
				_dataGridViewComponentTable.Rows.RemoveAt(deleteRowIndex);

				int resetCount = _ecpDataSet.EcpComponents.Count;
				EcpComponent component = null;
				DataGridViewRow row = null;
				// With no component left, every button that needs rows is disabled and nothing
				// remains to reset.
				if(resetCount < 1)
				{
					_buttonAllExecute.Enabled = false;
					_buttonDeleteRow.Enabled = false;
					_buttonAutoRename.Enabled = false;
					_buttonViewJointTable.Enabled = false;
					_buttonExportCadFile.Enabled = false;
					return;
				}
				// Later rows were placed relative to earlier ones, so from the deleted index on
				// every row loses its parameter and alignment. Example: deleting index 1 of four
				// rows leaves three, and rows 1 and 2 are cleared while row 0 keeps its values.
				_ecpDataSet.JointNodes.Clear();

				for(int rowIndex = deleteRowIndex; rowIndex < resetCount; rowIndex++)
				{
					component = _ecpDataSet.EcpComponents[rowIndex];
					row = _dataGridViewComponentTable.Rows[rowIndex];
					component.ComponentParameter = null;
					component.AlignmentInformations.Clear();
					row.Cells[_PARAMETER_COLUMN_INDEX].Value = string.Empty;
					row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = string.Empty;
				}

				// Counts the rows above the deleted one that have both a type and a CAD file,
				// starting again from zero at the first row that lacks either.
				int inputCount = 0;
				object typeString = null;
				object cadFileNameString = null;
				for(int rowIndex = 0; rowIndex < deleteRowIndex; rowIndex++)
				{
					row = _dataGridViewComponentTable.Rows[rowIndex];
					typeString = row.Cells[_COMPONENT_TYPE_COLUMN_INDEX].Value;
					cadFileNameString = row.Cells[_CADFILENAME_COLUMN_INDEX].Value;
					if(typeString != null && cadFileNameString != null &&
						typeString.ToString() != string.Empty &&
						cadFileNameString.ToString() != string.Empty)
					{
						inputCount++;
					}
					else
					{
						inputCount = 0;
						break;
					}
				}
				// When row 0 itself was deleted, the old row 1 moved up and was cleared, so the
				// first row's "―" is written again.
				row = _dataGridViewComponentTable.Rows[0];
				row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = "―";
				_buttonAutoRename.Enabled = CheckInputComponentType();

				// JointNodes were cleared above, so the joint table button is disabled here.
				if(_ecpDataSet.JointNodes.Count < 1)
				{
					_buttonViewJointTable.Enabled = false;
				}
			}
		}

		/// <summary>
		/// コンポーネントテーブルを作成
		/// </summary>
		private void SetupComponentTable()
		{
			// Runs once from the constructor: the editing controls stay hidden and the save items
			// disabled until New or Open calls InitializeComponentTable.
			_panelBackBoad.BackColor = Color.DimGray;

			_labelDeviceName.Visible = false;
			_textBoxDeviceName.Visible = false;
			_labelViewDir.Visible = false;
			_comboBoxViewDir.Visible = false;
			_labelComponentTable.Visible = false;
			_dataGridViewComponentTable.Visible = false;
			_buttonAllExecute.Visible = false;
			_buttonAddRow.Visible = false;
			_buttonDeleteRow.Visible = false;
			_buttonAutoRename.Visible = false;
			_buttonViewJointTable.Visible = false;
			_buttonImportCadFile.Visible = false;
			_buttonExportCadFile.Visible = false;
			
			toolStripMenuItemFileSave.Enabled = false;
			toolStripMenuItemFileSaveAs.Enabled = false;

			//ビューコンボボックスを設定
			_comboBoxViewDir.Items.AddRange(Enum.GetNames(typeof(ViewDirection)));
			// Selecting an index raises comboBoxViewDir_SelectedIndexChanged even before any table
			// is open.
			_comboBoxViewDir.SelectedIndex = 0;

			//反転回転タイプを設定
			foreach(GeometricRotateFlipType flipType in Enum.GetValues(
				typeof(GeometricRotateFlipType)))
			{
				// Cells hold these display strings and are converted back with
				// StringToRotateFlipType, so both conversions must agree.
				_rotateFlipTypeColumn.Items.Add(
					EcpComponent.RotateFlipTypeToString(flipType));
			}

			//コンポーネントタイプを設定
			foreach(EcpComponentType compoType in Enum.GetValues(
				typeof(EcpComponentType)))
			{
				//ユーザ指定コンポーネントをコンポーネントタイプ選択肢から除く
				if(compoType != EcpComponentType.None)
				{
					_componentTypeColumn.Items.Add(
						EcpComponent.ComponentTypeToString(compoType));
				}
			}

			/*DataStateManagerの初期化*/
			DataStateManager.LengthOrder = OrderType.Micro;
			// Sets the shared unit orders of DataStateManager: length in micro, weight in kilo,
			// time with no order.
			DataStateManager.TimeOrder = OrderType.None;
			DataStateManager.WeightOrder = OrderType.Kilo;
		}

		/// <summary>
		/// コンポーネントテーブルを初期化
		/// </summary>
		private void InitializeComponentTable()
		{
			// Resets the window for an empty table: all editing controls shown, every button that
			// needs rows or extracted data disabled, and both save items enabled.
			_panelBackBoad.BackColor = Color.LightGray;

			_labelDeviceName.Visible = true;
			_textBoxDeviceName.Visible = true;
			_textBoxDeviceName.Clear();
			_labelViewDir.Visible = true;
			_comboBoxViewDir.Visible = true;
			// Index 0 is set while the old rows and components are still present, so if the
			// selection-changed handler runs, it still finds a matching row for every component.
			_comboBoxViewDir.SelectedIndex = 0;
			_labelComponentTable.Visible = true;
			_dataGridViewComponentTable.Visible = true;
			_buttonAllExecute.Visible = true;
			_buttonAllExecute.Enabled = false;
			_buttonAddRow.Visible = true;
			_buttonDeleteRow.Visible = true;
			_buttonDeleteRow.Enabled = false;
			toolStripMenuItemFileSave.Enabled = true;
			toolStripMenuItemFileSaveAs.Enabled = true;
			_buttonImportCadFile.Visible = true;
			_buttonAutoRename.Visible = true;
			_buttonAutoRename.Enabled = false;
			_buttonViewJointTable.Visible = true;
			_buttonViewJointTable.Enabled = false;
			_buttonExportCadFile.Visible = true;
			_buttonExportCadFile.Enabled = false;

			// The grid is cleared together with the component list so both stay empty and aligned.
			_dataGridViewComponentTable.Rows.Clear();
			_ecpDataSet.EcpComponents.Clear();
			// The device name and joints of the previous table go too, or a new table saves them.
			_ecpDataSet.DeviceName = string.Empty;
			_ecpDataSet.JointNodes.Clear();
			// Written directly so that the clearing above, which raised RowsRemoved and set the
			// flag, leaves the table unchanged; the title is left to the caller.
			_isUpdated = false;
		}

		/// <summary>
		/// GeometryAlignmentInformation列項目用str生成関数
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		private string AlignmentInfoToString(EcpComponent component)
		{
			// Formats each alignment entry as "(number, component, joint number)" joined by ", ".
			// Example: two entries give "(1, comp001, 2), (3, comp002, 1)"; an empty list gives an
			// empty string.
			if(component == null)
			{
				return string.Empty;
			}
			string retVal = string.Empty;
			foreach(ComponentAlignmentInfo alignmentInfo
				in component.AlignmentInformations)
			{
				retVal += "(";
				retVal += (alignmentInfo.AlignmentNumber).ToString() + ", ";
				retVal += alignmentInfo.JointComponentName.ToString() + ", ";
				retVal += (alignmentInfo.JointAlignmentNumber).ToString();
				retVal += "), ";
			}
			if(retVal.Length > 3)
			{
				// Any entry makes the text longer than three characters, so only the trailing ", "
				// after the last entry is removed.
				retVal = retVal.Remove(retVal.Length - 2);
			}
			return retVal;
		}

		/// <summary>
		/// コンポーネント名の入力チェック
		/// </summary>
		/// <param name="componentName"></param>
		/// <returns></returns>
		private int CheckComponentName(string componentName)
		{
			// Trims both the half-width space and the ideographic space, so a name made only of
			// either kind returns -1.
			char[] trimChars = { ' ', '　' };

			//空白のみの場合のチェック
			if(componentName == string.Empty || componentName.Trim(trimChars) == string.Empty)
			{
				return -1;
			}

			//'_'と'‐'以外の記号を禁止
			Regex alphaAndNum = new Regex(@"[^0-9A-Za-z_-]");
			// "comp_01" and "comp-01" pass; "comp.01" or "部品" return 2.
			Match match = alphaAndNum.Match(componentName);
			if(match.Success)
			{
				return 2;
			}

			//重複チェック
			foreach(EcpComponent component in _ecpDataSet.EcpComponents)
			{
				// Compares with every component, including the one being renamed; CellEndEdit
				// calls only when the name really changed, so the component never matches itself.
				if(componentName == component.Name)
				{
					return 3;
				}
			}

			return 0;
		}

		/// <summary>
		/// 「パラメータ抽出」ボタンが「実行」可能状態かチェック
		/// </summary>
		/// <returns></returns>
		private bool CheckInputComponentType()
		{
			// True when every row has a non-empty type cell, and also when the grid has no rows at
			// all.
			bool inputCheck = true;

			object cellValue = null;
			foreach(DataGridViewRow row in _dataGridViewComponentTable.Rows)
			{
				// The result is true when the grid has no rows.
				cellValue = row.Cells[_COMPONENT_TYPE_COLUMN_INDEX].Value;
				if(cellValue == null || cellValue.ToString() == string.Empty)
				{
					inputCheck = false;
					break;
				}
			}
			return inputCheck;
		}

		/// <summary>
		/// コンポーネント名を変更
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="preComponentName"></param>
		/// <param name="newComponentName"></param>
		public void ChangeComponentName(int rowIndex, string preComponentName, string newComponentName)
		{
			// Scans rows from rowIndex to the end of the table; earlier rows are left as they are.
			int countRows = _ecpDataSet.EcpComponents.Count;
			int countAlignmentInfo = 0;
			ComponentAlignmentInfo alignmentInfo;
			ComponentAlignmentInfoCollection alignmentInfoCollection = null;
			DataGridViewRow row = _dataGridViewComponentTable.Rows[rowIndex];
			EcpComponent component = _ecpDataSet.EcpComponents[rowIndex];
			string alignmentInfoMessage = string.Empty;

			for(int compIndex = rowIndex; compIndex < countRows; compIndex++)
			{
				row = _dataGridViewComponentTable.Rows[compIndex];
				component = _ecpDataSet.EcpComponents[compIndex];
				alignmentInfoCollection = component.AlignmentInformations;
				countAlignmentInfo = alignmentInfoCollection.Count;

				if(countAlignmentInfo > 0)
				{
					for(int infoIndex = 0; infoIndex < countAlignmentInfo; infoIndex++)
					{
						alignmentInfo = alignmentInfoCollection[infoIndex];
						if(alignmentInfo.JointComponentName == preComponentName)
						{
							alignmentInfo.JointComponentName = newComponentName;
							// The changed entry is stored back at its index, so the rename holds
							// whether the collection returns copies or references.
							alignmentInfoCollection[infoIndex] = alignmentInfo;
						}
					}
					alignmentInfoMessage = AlignmentInfoToString(component);
				}
				else
				{
					alignmentInfoMessage = "―";
				}
				// The alignment cell of every scanned row is rewritten; rows without entries show
				// "―", even ones that showed an empty cell before.
				row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = alignmentInfoMessage;
			}

			// Joint nodes refer to components by name too, so every node entry using the old name
			// is renamed.
			int nodesCount = _ecpDataSet.JointNodes.Count;
			ComponentJointNode jointNode = null;
			ComponentJointInfo jointInfo;
			for(int nodeIndex = 0; nodeIndex < nodesCount; nodeIndex++)
			{
				jointNode = _ecpDataSet.JointNodes[nodeIndex];
				countAlignmentInfo = jointNode.JointInformations.Count;
				for(int infoIndex = 0; infoIndex < countAlignmentInfo; infoIndex++)
				{
					jointInfo = jointNode.JointInformations[infoIndex];
					if(jointInfo.ComponentName == preComponentName)
					{
						jointInfo.ComponentName = newComponentName;
						jointNode.JointInformations[infoIndex] = jointInfo;
					}
				}
			}
		}

		/// <summary>
		/// コンポーネントの"3D CAD ファイル名"を編集
		/// </summary>
		/// <param name="rowIndex"></param>
		private void EditingCadFileName(int rowIndex)
		{
			//[引数チェック]
			if(rowIndex < 0 || rowIndex >= _ecpDataSet.EcpComponents.Count)
			{
				// Out-of-range rows are ignored silently.
				return;
			}

			_openFileDialog.FileName = string.Empty;
			_openFileDialog.Title = "3D CAD ファイルを開く";
			_openFileDialog.Filter = "3D CAD ファイル(*.ssl)|*.ssl";
			if(_openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string inputValue = _openFileDialog.FileName;
				EcpComponent editedComponent = _ecpDataSet.EcpComponents[rowIndex];
				DataGridViewRow editedRow = _dataGridViewComponentTable.Rows[rowIndex];
				// Choosing the same file again changes nothing; a new file drops the extracted
				// parameter, which must be extracted again from the new file.
				if(editedComponent.CadFileName != inputValue)
				{
					editedComponent.CadFileName = inputValue;
					editedRow.Cells[_CADFILENAME_COLUMN_INDEX].Value = inputValue;
					editedRow.Cells[_PARAMETER_COLUMN_INDEX].Value = string.Empty;
					editedComponent.ComponentParameter = null;
					// Row 0 keeps its "―" alignment text.
					if(rowIndex != 0)	//atama
					{
						editedRow.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = string.Empty;
					}
					Updated = true;
				}
			}
		}
		
		/// <summary>
		/// コンポーネントの"パラメータ"を編集
		/// </summary>
		/// <param name="rowIndex"></param>
		private void EditingComponentParameter(int rowIndex)
		{
			//[引数チェック]
			if(rowIndex < 0 || rowIndex >= _ecpDataSet.EcpComponents.Count)
			{
				return;
			}

			EcpComponent editedComponent = _ecpDataSet.EcpComponents[rowIndex];
			// Parameters can be edited only after extraction.
			if(editedComponent.ComponentParameter == null)
			{
				return;
			}

			/*パラメータ設定フォームを起動*/
			ParameterSetForm parameterSetForm = new ParameterSetForm(
				editedComponent.ComponentParameter,
				OrderType.None, OrderType.None, OrderType.Kilo);
			// Validation of data set changes is off while the dialog is open and is turned back on
			// whatever the dialog returns.
			_ecpDataSet.ValidateChangedEvents = false;
			if(parameterSetForm.ShowDialog() == DialogResult.OK)
			{
				bool isParameterSetFormUpdated = parameterSetForm.IsUpdated;
				if(isParameterSetFormUpdated)
				{
					DataGridViewRow editedRow = _dataGridViewComponentTable.Rows[rowIndex];
					// The cell text is rebuilt from the component's parameter after the dialog has
					// closed.
					editedRow.Cells[_PARAMETER_COLUMN_INDEX].Value = editedComponent.ComponentParameter
						.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None);

					Updated = isParameterSetFormUpdated;
				}
			}
			_ecpDataSet.ValidateChangedEvents = true;
		}

		/// <summary>
		/// コンポーネントの"幾何配置情報"を編集
		/// </summary>
		/// <param name="rowIndex"></param>
		private void EditingGeometryAlignmentInformation(int rowIndex)
		{
			//[引数チェック]
			int countComponents = _ecpDataSet.EcpComponents.Count;
			// Row 0 is the reference for all placement and has no alignment, so only rows from 1
			// on can be edited.
			if(rowIndex < 1 || rowIndex >= countComponents)
			{
				return;
			}

			// Alignment can be edited only after the row's parameters were extracted.
			if(_ecpDataSet.EcpComponents[rowIndex].ComponentParameter == null)
			{
				return;
			}

			AlignGeometryTableForm alignGeometryTableForm
				= new AlignGeometryTableForm(_ecpDataSet.EcpComponents[rowIndex].AlignmentInformations);
			if(alignGeometryTableForm.ShowDialog() == DialogResult.OK)
			{
				bool isParameterSetFormUpdated = alignGeometryTableForm.IsUpdated;
				if(isParameterSetFormUpdated)
				{
					//アラインメント情報がコンポーネントに設定されているかチェック
					if(_ecpDataSet.EcpComponents[rowIndex].AlignmentInformations.Count > 0)
					{
						DataGridViewRow editedRow = _dataGridViewComponentTable.Rows[rowIndex];
						editedRow.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = AlignmentInfoToString(
							_ecpDataSet.EcpComponents[rowIndex]);
					}

					Updated = isParameterSetFormUpdated;
				}
			}
		}

		/// <summary>
		/// 指定行のコンポーネントのパラメータを抽出
		/// </summary>
		/// <param name="rowIndex"></param>
		private bool ExtractParameter(int rowIndex)
		{
			if(rowIndex < 0)
			{
				// Callers pass grid row indexes, which are never negative; a negative value throws
				// rather than returning false.
				throw new ArgumentOutOfRangeException();
			}

			/*"コンポーネントテーブル"から情報を取得*/
			DataGridViewRow row = null;
			// Every row above must already show a parameter; the first one that does not is
			// selected and the method stops. Example: with rows 0 and 2 extracted but not row 1,
			// extracting row 2 stops at row 1.
			for(int cnt = 0; cnt < rowIndex; cnt++)
			{
				row = _dataGridViewComponentTable.Rows[cnt];
				if(row.Cells[_PARAMETER_COLUMN_INDEX].Value.ToString()
					== string.Empty)
				{
					MessageBox.Show("上位コンポーネントのうち、\nパラメータ情報および" +
						"幾何配置情報が確定していない\nコンポーネントがあります。" +
						"\n上位コンポーネントのパラメータ抽出を実行後、" +
						"再実行してください。", "インフォメーション",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					row.Cells[_PARAMETER_COLUMN_INDEX].Selected = true;
					return false;
				}
			}
			row = _dataGridViewComponentTable.Rows[rowIndex];
			
			DataGridViewCell cell = null;
			
			//3D CAD ファイル名を取得
			cell = row.Cells[_CADFILENAME_COLUMN_INDEX];
			// AddComponent and the import fill this cell with a string, so an empty file name is
			// reported instead of read.
			string cadFileString = cell.Value.ToString();
			if(cadFileString.Length <= 0)
			{
				MessageBox.Show("パラメータ抽出元の 3D CAD ファイルが選択されて" +
					"いません。\n" + "「3D CAD ファイル名」列項目をダブルクリック" +
					"して\nパラメータ抽出元の 3D CAD ファイルを選択してください。",
					"インフォメーション", MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				cell.Selected = true;
				return false;
			}

			//SslDataSetの生成
			SslDocument sslDoc = new SslDocument();

			//SslDocumentにファイル情報を適用
			try
			{
				// Only a missing file and a format error are caught here; they select the file
				// cell and return false.
				sslDoc.Open(cadFileString);
			}
			catch(FileNotFoundException ex)
			{
				MessageBox.Show(ex.Message, "ファイル読み込みエラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cell.Selected = true;
				return false;
			}
			catch(SslFormatErrorException ex)
			{
				MessageBox.Show(ex.Message, "ファイル読み込みエラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cell.Selected = true;
				return false;
			}
			SslDataSet cadDataSet = new SslDataSet();
			// The parsed file contents are copied into a fresh data set.
			sslDoc.Fill(cadDataSet);

			/*データの向きを補正する処理*/
			//ビュー方向を数値化
			ViewDirection viewDirection
				= EcpDataSet.StringToViewDirection(
				_comboBoxViewDir.SelectedItem.ToString());

			//反転回転フラグを数値化
			cell = row.Cells[_ROTATEFLIP_TYPE_COLUMN_INDEX];

			//コンポーネント反転回転タイプを数値化
			GeometricRotateFlipType geometricRotateFlipType
				= EcpComponent.StringToRotateFlipType(cell.Value.ToString());

			//補正が必要な場合
			SslDataSet correctDataSet = cadDataSet;
			// The CAD geometry is used as is only for the XY view with no rotate/flip. Otherwise
			// each shape is copied and its vertices are mapped to the view direction and then
			// rotated or flipped.
			if(viewDirection != ViewDirection.XY ||
				geometricRotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
			{
				int shapeCount = cadDataSet.Shapes.Count;

				SslShapeData shapeData = null;
				int vertexCount = 0;
				Vector3d unRotVertexLoc = Vector3d.Zero;
				Vector3d[] transformedVertexList = null;

				correctDataSet = new SslDataSet();
				foreach(SslShapeData shape in cadDataSet.Shapes)
				{
					// Each shape is copied, so the freshly read data set keeps its original
					// vertices.
					shapeData = shape.Copy();
					vertexCount = shapeData.NumberOfVertex;
					transformedVertexList = new Vector3d[vertexCount];
					for(int vertexIndex = 0; vertexIndex < vertexCount; vertexIndex++)
					{
						// Each vertex is first mapped to the view direction and then rotated or
						// flipped, in that order.
						unRotVertexLoc = Vector3d.TransformViewDirection(
							shapeData.Vertices[vertexIndex], viewDirection, false);
						transformedVertexList[vertexIndex]
							= Vector3d.RotateFlip(unRotVertexLoc, geometricRotateFlipType, true);
					}

					// The copy's vertex list is replaced as a whole by the transformed one, vertex
					// order unchanged.
					shapeData.Vertices.Clear();
					shapeData.Vertices.AddRange(transformedVertexList);
					correctDataSet.Shapes.Add(shapeData);
				}
			}

			/*コンポーネント情報を取得*/
			cell = row.Cells[_COMPONENT_TYPE_COLUMN_INDEX];
			EcpComponentType inputComponentType
				= EcpComponent.StringToComponentType(cell.Value.ToString());

			EcpDataConverter converter
				= EcpDataConverter.GetDataConverterFromType(inputComponentType);
			// No converter for the chosen type means extraction is not supported for it.
			if(converter == null)
			{
				MessageBox.Show("指示されたコンポーネントタイプは、現在サポート" +
					"されていません。", "インフォメーション",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				cell.Selected = true;
				return false;
			}

			//DataSetBase から EcpDataSet に変換
			DataSetBase sslDataSet = correctDataSet;
			EcpDataSet extractDataSet
				= (EcpDataSet)converter.ConvertFrom(sslDataSet);
			// Fails when the conversion gives no data set or no component.
			if(extractDataSet == null ||
				extractDataSet.EcpComponents.Count == 0)
			{
				MessageBox.Show("等価回路パラメータ情報の抽出に失敗しました。\n"
					+ "パラメータ抽出元として指定した3D CAD ファイルの内容と\n"
					+ "入力したコンポーネントタイプ、および反転回転タイプの内容が\n"
					+ "一致しているかどうかを確認してください。", "エラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cell.Selected = true;
				return false;
			}

			foreach(EcpComponent extractedComponent in extractDataSet.EcpComponents)
			{
				// Any extracted component without a parameter fails the whole row, though only the
				// first component's parameter is used below.
				if(extractedComponent.ComponentParameter == null)
				{
					MessageBox.Show("等価回路パラメータ情報の抽出に失敗しました。\n"
						+ "パラメータ抽出元として指定した3D CAD ファイルの内容と\n"
						+ "入力したコンポーネントタイプ、および反転回転タイプの内容が\n"
						+ "一致しているかどうかを確認してください。", "エラー",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					cell.Selected = true;
					return false;
				}
			}
			EcpComponentParameter componentParameter
				= extractDataSet.EcpComponents[0].ComponentParameter;
			// Zero material values from the CAD conversion are replaced by the configured defaults
			// before the parameter is stored.
			SetDefaultMaterialValue(componentParameter);
			
			EcpComponent component
				= _ecpDataSet.EcpComponents[rowIndex];
			// Type, parameter and rotate/flip are written into the data set component only after
			// every check has passed.
			component.ComponentType = inputComponentType;
			component.ComponentParameter = componentParameter;
			component.RotateFlipType = geometricRotateFlipType;

			row.Cells[_PARAMETER_COLUMN_INDEX].Value = componentParameter
				.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None);

			/*他コンポーネントのアラインメント情報等をリセットして”―”を表示*/
			DeleteParameter(rowIndex+1);

			/*自動幾何配置処理*/
			if(_ecpDataSet.CreateGeometryArrangementInformation(rowIndex, 1))
			{
				if(rowIndex != 0 && component.AlignmentInformations.Count > 0)
				{
					row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value =
						AlignmentInfoToString(component);
				}
				else
				{
					row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value
						= "―";
				}
			}
			else if(rowIndex > 0)
			{
				MessageBox.Show("幾何配置情報の抽出に失敗しました。\n"
					+ "コンポーネント構成を確認してください。", "エラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Extraction also stores the type, so auto-rename may become possible now.
			if(!_buttonAutoRename.Enabled && CheckInputComponentType())
			{
				_buttonAutoRename.Enabled = true;
			}

			// Export needs at least the first component to have a parameter.
			if(!_buttonExportCadFile.Enabled && _ecpDataSet.EcpComponents.Count > 0
				&& _ecpDataSet.EcpComponents[0].ComponentParameter != null)
			{
				_buttonExportCadFile.Enabled = true;
			}
			
			// Selecting the parameter cell shows the result of the extraction.
			row.Cells[_PARAMETER_COLUMN_INDEX].Selected = true;
			return true;
		}

		/// <summary>
		/// コンポーネントのパラメータ情報を削除
		/// </summary>
		/// <param name="startRowIndex"></param>
		private void DeleteParameter(int startRowIndex)
		{
			int numberOfComponents = _ecpDataSet.EcpComponents.Count;
			// A start past the last row leaves everything unchanged, including the flag.
			if(startRowIndex >= numberOfComponents)
			{
				return;
			}

			EcpComponent component = null;
			DataGridViewRow row = null;
			for(int rowIndex = startRowIndex; rowIndex < numberOfComponents;
				rowIndex++)
			{
				component = _ecpDataSet.EcpComponents[rowIndex];
				row = _dataGridViewComponentTable.Rows[rowIndex];
				// Both the data set entry and the grid cells are cleared for every row from the
				// start row on.
				component.ComponentParameter = null;
				component.AlignmentInformations.Clear();
				row.Cells[_PARAMETER_COLUMN_INDEX].Value = string.Empty;
				row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = string.Empty;
			}
			if(numberOfComponents > 0)
			{
				row = _dataGridViewComponentTable.Rows[0];
				// Row 0 shows "―" again in case it was cleared with the others.
				row.Cells[_GEOMETRYALIGNMENT_COLUMN_INDEX].Value = "―";
			}
			else
			{
				_buttonExportCadFile.Enabled = false;
			}

			// Joint nodes derive from alignment, so they are dropped and their button disabled
			// whenever any parameter is cleared.
			_ecpDataSet.JointNodes.Clear();
			_buttonViewJointTable.Enabled = false;
			Updated = true;
		}

		/// <summary>
		/// cadファイルへ出力を実行
		/// </summary>
		private bool ExportCadFile()
		{
			// The folder dialog is shared with the import, so its text and the new-folder option
			// are set each time.
			_folderBrowserDialog.Description = "3D CAD ファイル出力先フォルダの選択";
			_folderBrowserDialog.ShowNewFolderButton = true;
			if(_folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				string exportFolderPath = _folderBrowserDialog.SelectedPath;
				Cursor preCursor = Cursor;
				Cursor = Cursors.WaitCursor;
				SslDataConverter converter = new SslDataConverter();
				SslDataSet cadDataSet = null;
				try
				{
					// The whole data set is converted to one CAD data set; only an unsupported
					// conversion is caught, and the cursor is restored before returning.
					cadDataSet = (SslDataSet)converter.ConvertFrom(_ecpDataSet);
				}
				catch(NotSupportedException ex)
				{
					MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					Cursor = preCursor;
					return false;
				}
					

				SslSolidData solidData = null;
				SslDataSet compSolidData = null;
				SslDocument document = new SslDocument();
				string exportFilePath = string.Empty;
				int dataIndex = 0;
				foreach(EcpComponent component in _ecpDataSet.EcpComponents)
				{
					// Components without a converter (no type yet) got no shape from the converter.
					if(EcpDataConverter.GetDataConverterFromType(component.ComponentType) == null)
					{
						continue;
					}
					// Each file is named after its component. Example: folder C:\out and component
					// comp001 give C:\out\comp001.ssl.
					exportFilePath = exportFolderPath + "\\" + component.Name + ".ssl";
					//ShapeData 変換
					solidData = cadDataSet.Shapes[dataIndex] as SslSolidData;
					// A shape that is not a solid is not saved, but dataIndex still advances so
					// the next component gets the next shape.
					if(solidData != null)
					{
						compSolidData = new SslDataSet();
						compSolidData.Shapes.Add(solidData);
						document.Update(compSolidData);
						document.Save(exportFilePath);
					}
					// dataIndex counts only components that have a converter, keeping shape i
					// paired with the i-th such component.
					dataIndex++;
				}

				Cursor = preCursor;
				MessageBox.Show("3D CAD ファイルへの出力が完了しました。", _APPLICATION_NAME,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}
			return false;
		}

		/// <summary>
		/// cadファイルを一括入力する
		/// </summary>
		private bool ImportCadFile()
		{
			string messageText = "指定されたフォルダ内に 3D CAD ファイルは存在しません。";
			_folderBrowserDialog.Description = "3D CAD ファイル入力先フォルダの選択";
			_folderBrowserDialog.ShowNewFolderButton = false;
			if(_folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				string folderPath = _folderBrowserDialog.SelectedPath;
				Cursor preCursor = Cursor;
				FileInfo fileInfo = null;

				/*[ 一括インポート ] オペレーション*/
				Cursor = Cursors.WaitCursor;
				// A three-letter pattern like "*.ssl" also matches longer extensions starting with
				// ".ssl"; the exact comparison below drops those. That comparison is
				// case-sensitive, so "PART.SSL" is skipped too.
				string[] filePaths = Directory.GetFiles(folderPath, @"*.ssl");
				List<string> SslFilePaths = new List<string>();
				foreach(string path in filePaths)
				{
					fileInfo = new FileInfo(path);
					if(fileInfo.Extension == ".ssl")
					{
						SslFilePaths.Add(path);
					}
				}
				filePaths = new string[SslFilePaths.Count];
				SslFilePaths.CopyTo(filePaths, 0);
				int importFileCount = filePaths.Length;
				// A folder without matching files shows a message and adds no rows.
				if(importFileCount == 0)
				{
					MessageBox.Show(messageText, "エラー",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor = preCursor;
					return false;
				}

				//Sslファイルの読み込みを開始
				SslDocument cadDoc = new SslDocument();
				SslDataSet cadDS = new SslDataSet();
				SslDataSet extractDS = new SslDataSet();
				SslSolidData solidData = null;
				// A read error in any file aborts the import before any row is added.
				try
				{
					// All files feed one shared data set. Fill replaces its shapes, so each file
					// adds only its own solids and shape order matches file order.
					foreach(string sslFilePath in filePaths)
					{
						cadDoc.Open(sslFilePath);
						cadDoc.Fill(cadDS);
						foreach(SslShapeData shape in cadDS.Shapes)
						{
							solidData = shape as SslSolidData;
							if(solidData != null)
							{
								extractDS.Shapes.Add(shape);
							}
						}
					}
				}
				catch(FileNotFoundException ex)
				{
					MessageBox.Show(ex.Message, "ファイル読み込みエラー",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor = preCursor;
					return false;
				}
				catch(SslFormatErrorException ex)
				{
					MessageBox.Show(ex.Message, "ファイル読み込みエラー",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor = preCursor;
					return false;
				}

				//ファイルの並び替え
				if(importFileCount > 1)
				{
					// Reorders the paths so the outermost containing body comes first and the rest
					// follow by distance. With one file no sorting is needed, nor when the files
					// hold no solid, where the sort gives null.
					filePaths = SortSslDataSet(extractDS, filePaths) ?? filePaths;
				}

				//データローディング
				DataGridView dataGridView = _dataGridViewComponentTable;
				DataGridViewRow addedRow = null;
				EcpComponent addedComponent = null;
				// New rows are appended after the existing ones, so file i of the sorted list
				// lands at row baseRow + i.
				int baseRow = _dataGridViewComponentTable.Rows.Count;
				int addRow = 0;
				string filePath = string.Empty;
				string fileName = string.Empty;
				EcpComponentType componentType = EcpComponentType.None;
				GeometricRotateFlipType rotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
				_ecpDataSet.ValidateChangedEvents = false;
				for(int fileIndex = 0; fileIndex < importFileCount; fileIndex++)
				{
					// AddComponent creates both the component and its row with a free compNNN
					// name; the loop then fills in type, file and rotate/flip.
					AddComponent();
					addRow = baseRow + fileIndex;
					addedComponent = _ecpDataSet.EcpComponents[addRow];
					addedRow = dataGridView.Rows[addRow];
					filePath = filePaths[fileIndex];
					fileInfo = new FileInfo(filePath);
					fileName = fileInfo.Name;
					// The extension is removed before matching. Example: "part_a.ssl" becomes
					// "part_a"; the type comes from its prefix and the rotate/flip from the part
					// after the last underscore.
					fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
					componentType =
						_configDataSet.MatchComponentTypeSymbol(fileName);
					rotateFlipType =
						_configDataSet.MatchRotateFlipTypeSymbol(fileName);

					addedComponent.CadFileName = filePath;
					addedComponent.ComponentType = componentType;
					addedComponent.RotateFlipType = rotateFlipType;
					// The cells are set with the same display strings the combo columns use.
					addedRow.Cells[_COMPONENT_TYPE_COLUMN_INDEX].Value
						= EcpComponent.ComponentTypeToString(componentType);
					addedRow.Cells[_CADFILENAME_COLUMN_INDEX].Value = filePath;
					addedRow.Cells[_ROTATEFLIP_TYPE_COLUMN_INDEX].Value
						= EcpComponent.RotateFlipTypeToString(rotateFlipType);
					addedRow.Selected = true;
				}
				// Change validation is turned back on only after every imported row has been
				// filled.
				_ecpDataSet.ValidateChangedEvents = true;
				Cursor = preCursor;

				Updated = true;
				if(baseRow > 0)
				{
					// With earlier rows present, the grid scrolls to the first imported row.
					dataGridView.FirstDisplayedScrollingRowIndex = baseRow;
				}
				// Imported rows whose file name matched no type leave auto-rename disabled.
				_buttonAutoRename.Enabled = CheckInputComponentType();

				return true;
			}
			return false;
		}

		/// <summary>
		/// SslDataSetの中に重なって配置されているオブジェクトがあれば、その列挙インデックスを返却
		/// </summary>
		/// <param name="checkComponent"></param>
		/// <returns></returns>
		private string IsOverlappedComponent(EcpComponent checkComponent)
		{
			return string.Empty;
		}

		/// <summary>
		/// ECP ファイル読み込み関数
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private bool OpenEcpFile(string filePath)
		{
			try
			{
				EcpDocument document = new EcpDocument();
				// The same unit orders are used when saving, so values keep their scale on each
				// round trip.
				document.LengthOrder = OrderType.None;
				document.WeightOrder = OrderType.Kilo;
				document.TimeOrder = OrderType.None;
				// When Open returns false, the current table and viewer are left as they are.
				if(document.Open(filePath))
				{
					//タイトルを変更
					FileInfo fileInformation = new FileInfo(filePath);
					string fileName = fileInformation.Name;

					//開いたファイル形式がecpだった場合
					bool isPreparedViewer = false;
					Rectangle viewerBounds = Rectangle.Empty;
					// Emptied before Fill so the file loads into a clean data set and an empty
					// grid.
					InitializeComponentTable();
					//ビューワが開いていた場合
					if(_viewer != null && _viewer.Visible)
					{
						// The viewer was built on the data set being replaced; its position and
						// size are kept so a new viewer can take its place after loading.
						viewerBounds.Location = _viewer.Location;
						viewerBounds.Size = _viewer.Size;
						_viewer.Close();
						isPreparedViewer = true;
					}

					/***ECPDataSetにファイルから情報をロード***/
					document.Fill(_ecpDataSet);

					/*コンポーネントの行位置調整処理*/
					EcpComponent comp = null;
					int countComponents = _ecpDataSet.EcpComponents.Count;
					bool isHeadIndexCorrectionEnabled = false;
					// A component without a CAD file anywhere except last triggers an order
					// correction; when only the last one lacks a file, its parameter bounds are
					// recomputed. Example: three components with an empty file name at index 1
					// lead to CorrectOrder; an empty name only at index 2 updates that component's
					// bounds.
					for(int compIndex = 0; compIndex < countComponents; compIndex++)
					{
						comp = _ecpDataSet.EcpComponents[compIndex];
						if(comp.CadFileName == string.Empty)
						{
							if(compIndex != countComponents - 1)
							{
								isHeadIndexCorrectionEnabled = true;
								break;
							}
							else
							{
								if(comp.ComponentParameter != null)
								{
									comp.ComponentParameter.UpdateBounds();
								}
							}
						}
					}
					if(isHeadIndexCorrectionEnabled)
					{
						// A failed correction only warns; the file is still shown as loaded.
						if(!_ecpDataSet.CorrectOrder())
						{
							MessageBox.Show("コンポーネントの自動配置処理に問題が発生しました。\n"
								+ "ECP ファイルが壊れている可能性があります。",
								"エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}

					//コンポーネントテーブルに情報を反映
					RegisterEcpComponentData();
					_openFilePath = filePath;
					_isUpdated = false;
					this.Text = @"等価回路パラメータ表 " + fileName;

					// Buttons follow the loaded contents: extraction and deletion need rows,
					// export needs the first component's parameter.
					if(countComponents > 0)
					{
						_buttonAllExecute.Enabled = true;
						_buttonDeleteRow.Enabled = true;
						comp = _ecpDataSet.EcpComponents[0];
						if(comp.ComponentParameter != null)
						{
							_buttonExportCadFile.Enabled = true;
						}
						_buttonAutoRename.Enabled = CheckInputComponentType();
					}
					if(_ecpDataSet.JointNodes.Count > 0)
					{
						_buttonViewJointTable.Enabled = true;
					}

					//ビューワがいた場合
					if(isPreparedViewer)
					{
						// A new viewer is built on the reloaded data set at the old viewer's
						// place.
						_viewer = new EcpViewerForm(_ecpDataSet, this);
						_viewer.Location = viewerBounds.Location;
						_viewer.Size = viewerBounds.Size;
						_viewer.Show();
						isPreparedViewer = false;
					}
				}

			}
			catch(FileNotFoundException exception)
			{
				// An exception from Open leaves the table as it was; one from Fill or later
				// arrives after the table was cleared.
				MessageBox.Show(exception.Message, "エラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			catch(EcpFormatErrorException exception)
			{
				MessageBox.Show(exception.Message, "エラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// PDFファイルのヘルプドキュメントを開く
		/// </summary>
		/// <param name="pdfHelpFile"></param>
		/// <returns></returns>
		private bool OpenHelpDocument(string pdfHelpFile)
		{
			// Only .pdf paths are accepted, compared with an exact lowercase extension.
			if(Path.GetExtension(pdfHelpFile) != @".pdf")
			{
				MessageBox.Show("pdf ファイル以外のファイルが指定されました。",
					"エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The reader gets this path as an argument, so it is built with the platform's separator.
			string documentPath = Path.Combine(_executeDirectryPath,
				pdfHelpFile.Replace('\\', Path.DirectorySeparatorChar));
			if(!File.Exists(documentPath))
			{
				MessageBox.Show("ヘルプドキュメントがないため、開けません。", "エラー",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else
			{
				// Starts the program named AcroRd32 with the document path as argument; any
				// exception while starting shows a message and returns false.
				Process executer = new Process();
				try
				{
					//ファイルのパスにスペースが含まれている場合、引用符で囲む
					if(documentPath.Contains(" "))
					{
						documentPath = "\"" + documentPath + "\"";
					}
					executer.EnableRaisingEvents = false;
					executer.StartInfo.FileName = "AcroRd32";
					executer.StartInfo.Arguments = documentPath;
					executer.Start();
				}
				catch
				{
					MessageBox.Show("Adobe Reader がインストールされていないか、"
						+ "実行アクセス権がないため、ヘルプドキュメントを開けません。",
						"エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// デフォルトのマテリアル値を設定
		/// </summary>
		/// <param name="parameter"></param>
		private void SetDefaultMaterialValue(
			EcpComponentParameter parameter)
		{
			// For each parameter type, only fields that are exactly zero get the configured
			// density, Young's modulus or Poisson's ratio; non-zero values from the CAD data stay.
			// Types without a case, such as Anchor, are not changed.
			switch(parameter.ComponentType)
			{
			case EcpComponentType.AcousticActuator:
				// The cast guards against a parameter object whose class does not match its
				// ComponentType; then nothing is set.
				EcpAcousticActuatorParameter acoustic
					= parameter as EcpAcousticActuatorParameter;
				if(acoustic != null)
				{
					if(acoustic.DiagramDensity == 0)
					{
						acoustic.DiagramDensity = _configDataSet.Density;
					}
					if(acoustic.DiagramPoissonsRatio == 0)
					{
						// Only the acoustic actuator also takes a Poisson's ratio default.
						acoustic.DiagramPoissonsRatio = _configDataSet.PoissonsRatio;
					}
					if(acoustic.DiagramYoungsModulus == 0)
					{
						acoustic.DiagramYoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.BeamSpring:
				EcpBeamSpringParameter beamSpring
					= parameter as EcpBeamSpringParameter;
				if(beamSpring != null)
				{
					if(beamSpring.Density == 0)
					{
						beamSpring.Density = _configDataSet.Density;
					}
					if(beamSpring.YoungsModulus == 0)
					{
						beamSpring.YoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.DoubleFoldedSpring1:
				EcpDoubleFoldedSpring1Parameter foldedSpring1
					= parameter as EcpDoubleFoldedSpring1Parameter;
				if(foldedSpring1 != null)
				{
					if(foldedSpring1.Density == 0)
					{
						foldedSpring1.Density = _configDataSet.Density;
					}
					if(foldedSpring1.YoungsModulus == 0)
					{
						foldedSpring1.YoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.DoubleFoldedSpring2:
				EcpDoubleFoldedSpring2Parameter foldedSpring2
					= parameter as EcpDoubleFoldedSpring2Parameter;
				if(foldedSpring2 != null)
				{
					if(foldedSpring2.Density == 0)
					{
						foldedSpring2.Density = _configDataSet.Density;
					}
					if(foldedSpring2.YoungsModulus == 0)
					{
						foldedSpring2.YoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.ElectrostaticParallelMonotony:
				EcpElectrostaticParallelMonotonyParameter elec
					= parameter as EcpElectrostaticParallelMonotonyParameter;
				if(elec != null)
				{
					if(elec.Density == 0)
					{
						elec.Density = _configDataSet.Density;
					}
				}
				break;
			case EcpComponentType.MagneticDrivingBeam:
				EcpMagneticDrivingBeamParameter magneticActuator
					= parameter as EcpMagneticDrivingBeamParameter;
				if(magneticActuator != null)
				{
					// Both layers of a two-layer beam get the same density and Young's modulus
					// defaults.
					if(magneticActuator.FirstLayerDensity == 0)
					{
						magneticActuator.FirstLayerDensity = _configDataSet.Density;
					}
					if(magneticActuator.FirstLayerYoungsModulus == 0)
					{
						magneticActuator.FirstLayerYoungsModulus = _configDataSet.YoungsModulus;
					}
					if(magneticActuator.SecondLayerDensity == 0)
					{
						magneticActuator.SecondLayerDensity = _configDataSet.Density;
					}
					if(magneticActuator.SecondLayerYoungsModulus == 0)
					{
						magneticActuator.SecondLayerYoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.OTypeSpring:
				EcpOTypeSpringParameter oType
					= parameter as EcpOTypeSpringParameter;
				if(oType != null)
				{
					if(oType.Density == 0)
					{
						oType.Density = _configDataSet.Density;
					}
					if(oType.YoungsModulus == 0)
					{
						oType.YoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.PiezoelectricDrivingBeam:
				EcpPiezoelectricDrivingBeamParameter pzba
					= parameter as EcpPiezoelectricDrivingBeamParameter;
				if(pzba != null)
				{
					if(pzba.FirstLayerDensity == 0)
					{
						pzba.FirstLayerDensity = _configDataSet.Density;
					}
					if(pzba.FirstLayerYoungsModulus == 0)
					{
						pzba.FirstLayerYoungsModulus = _configDataSet.YoungsModulus;
					}
					if(pzba.SecondLayerDensity == 0)
					{
						pzba.SecondLayerDensity = _configDataSet.Density;
					}
					if(pzba.SecondLayerYoungsModulus == 0)
					{
						pzba.SecondLayerYoungsModulus = _configDataSet.YoungsModulus;
					}
				}
				break;
			case EcpComponentType.RigidBodyFrame:
				EcpRigidBodyFrameParameter frame
					= parameter as EcpRigidBodyFrameParameter;
				if(frame != null)
				{
					if(frame.Density == 0)
					{
						frame.Density = _configDataSet.Density;
					}
				}
				break;
			case EcpComponentType.RigidBodyPlate:
				EcpRigidBodyPlateParameter plate
					= parameter as EcpRigidBodyPlateParameter;
				if(plate != null)
				{
					if(plate.Density == 0)
					{
						plate.Density = _configDataSet.Density;
					}
				}
				break;
			case EcpComponentType.TwoTerminalComb:
				EcpTwoTerminalCombParameter comb
					= parameter as EcpTwoTerminalCombParameter;
				if(comb != null)
				{
					if(comb.Density == 0)
					{
						comb.Density = _configDataSet.Density;
					}
				}
				break;
			}
		}

		/// <summary>
		/// SslDataSetの順番を入力順に合わせた要素を持つSslFilePathsの列挙型配列を返却
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="sslFiles"></param>
		/// <returns></returns>
		private string[] SortSslDataSet(SslDataSet dataSet, string[] sslFiles)
		{
			// Null means nothing to sort; ImportCadFile then keeps the original file order.
			if(dataSet == null || sslFiles == null || sslFiles.Length == 0)
			{
				return null;
			}
			int countShapes = dataSet.Shapes.Count;
			int countFilePaths = sslFiles.Length;
			if(countShapes == 0)
			{
				return null;
			}

			/*一番外側の要素を含んでいるファイルパスを探す*/
			SslSolidData solid = null;
			BoundingBox3dCollection boxes = new BoundingBox3dCollection();
			ArrayList ssls = new ArrayList(countFilePaths);
			// Pairs the cnt-th shape with the cnt-th file path and keeps only solids, so boxes and
			// ssls stay index-aligned; extra shapes or paths beyond the shorter count are left
			// out.
			for(int cnt = 0; cnt < countShapes && cnt < countFilePaths; cnt++)
			{
				solid = dataSet.Shapes[cnt] as SslSolidData;
				if(solid != null)
				{
					boxes.Add(solid.Bounds);
					ssls.Add(sslFiles[cnt]);
				}
			}
			bool contains = false;
			int countBoxes = boxes.Count;
			int headIndex = -1;
			BoundingBox2d[] checkBoxes = { BoundingBox2d.Empty, BoundingBox2d.Empty };
			// Finds the first pair where one 2D box contains the other; the container becomes the
			// head. Example: for boxes A, B, C where C contains A, the pair (A, C) is found first
			// and headIndex becomes 2.
			for(int checkedIndex = 0; checkedIndex < countBoxes - 1; checkedIndex++)
			{
				checkBoxes[0] = (BoundingBox2d)boxes[checkedIndex];
				for(int checkingIndex = checkedIndex + 1; checkingIndex < countBoxes;
					checkingIndex ++)
				{
					checkBoxes[1] = (BoundingBox2d)boxes[checkingIndex];
					if(checkBoxes[0].Contains(checkBoxes[1]))
					{
						headIndex = checkedIndex;
						contains = true;
						break;
					}
					if(checkBoxes[1].Contains(checkBoxes[0]))
					{
						headIndex = checkingIndex;
						contains = true;
						break;
					}
				}
				if(contains)
				{
					break;
				}
			}
			ArrayList sortedBoxes = null;
			string sortedSslFile = string.Empty;
			Point3d sortedBaseLocation = Point3d.Zero;
			BoundingBox3d headBox = BoundingBox3d.Empty;
			// Without any containment, all boxes are sorted around the group centre.
			if(headIndex == -1)
			{
				sortedBoxes = SortBoundingBoxes(boxes, 0, countBoxes - 1,
					ref sortedBaseLocation);
				
			}
			else
			{
				//最上位インデックスをheadIndexに格納
				int correctedHeadIndex = headIndex;
				headBox = boxes[correctedHeadIndex];
				checkBoxes[0] = (BoundingBox2d)headBox;
				// Boxes before the head that it does not contain move to the end, and each move
				// shifts the head down by one. Example: [X, Y, H] with Y inside H and X outside
				// becomes [Y, H, X] with the head at 1.
				for(int compareIndex = 0; compareIndex < correctedHeadIndex; compareIndex++)
				{
					checkBoxes[1] = (BoundingBox2d)boxes[compareIndex];
					if(!checkBoxes[0].Contains(checkBoxes[1]))
					{
						boxes.Add(boxes[compareIndex]);
						boxes.RemoveAt(compareIndex);
						ssls.Add(ssls[compareIndex]);
						ssls.RemoveAt(compareIndex);
						compareIndex--;
						correctedHeadIndex--;
					}
				}
				// Boxes after the head that it contains move just in front of it, so afterwards
				// the contained boxes come first, then the head, then the rest.
				for(int compareIndex = correctedHeadIndex + 1;
					compareIndex < countBoxes; compareIndex++)
				{
					checkBoxes[1] = (BoundingBox2d)boxes[compareIndex];
					if(checkBoxes[0].Contains(checkBoxes[1]))
					{
						boxes.Insert(correctedHeadIndex, boxes[compareIndex]);
						boxes.RemoveAt(compareIndex + 1);
						ssls.Insert(correctedHeadIndex, ssls[compareIndex]);
						ssls.RemoveAt(compareIndex + 1);
						correctedHeadIndex++;
					}
				}

				//最後部へ格納
				sortedBoxes = SortBoundingBoxes(boxes, 0,
					correctedHeadIndex - 1, ref sortedBaseLocation);
				if(sortedBoxes == null)
				{
					return (string[])ssls.ToArray(typeof(string));
				}
				// The boxes after the head are sorted around the head's centre, and the call
				// shifts sortedBaseLocation further by their group centre.
				sortedBaseLocation = headBox.CenterPosition;
				ArrayList sortedTailedBoxes = SortBoundingBoxes(boxes,
					correctedHeadIndex + 1, countBoxes - 1, ref sortedBaseLocation);
				// A tail of fewer than two boxes is not sorted; it still follows the head.
				if(sortedTailedBoxes == null)
				{
					sortedTailedBoxes = new ArrayList();
					for(int cnt = correctedHeadIndex + 1; cnt < countBoxes; cnt++)
					{
						sortedTailedBoxes.Add(new BoxLocationData(cnt - correctedHeadIndex - 1, boxes[cnt]));
					}
				}
				if(sortedTailedBoxes != null)
				{
					// Indexes are rebuilt into one sequence: contained boxes keep 0..k-1, the head
					// gets k and each tail index moves up by k + 1. Example: two contained boxes
					// put the head at 2 and the first tail box at 3.
					int[] countListIfs = {sortedBoxes.Count, sortedTailedBoxes.Count};
					sortedBoxes.Add(new BoxLocationData(correctedHeadIndex, headBox));
					for(int cnt = 0; cnt < countListIfs[1]; cnt++)
					{
						BoxLocationData data = (BoxLocationData)sortedTailedBoxes[cnt];
						sortedBoxes.Add(
							new BoxLocationData(countListIfs[0] + data.DataIndex + 1,
							data.Box));
					}
				}
				headIndex = correctedHeadIndex;
			}
			//ここまでで、boxes の最後の格納内容のみわからない
			if(sortedBoxes != null)
			{
				// Any box other than the one at headIndex that holds the final base location moves
				// to the front of the order.
				for(int cnt = 0; cnt < sortedBoxes.Count; cnt++)
				{
					if(cnt != headIndex)
					{
						BoxLocationData data = (BoxLocationData)sortedBoxes[cnt];
						headBox = data.Box;
						if(headBox.Contains(sortedBaseLocation))
						{
							sortedBoxes.Insert(0, sortedBoxes[cnt]);
							sortedBoxes.RemoveAt(cnt + 1);
						}
					}
				}
			
				// DataIndex values point into ssls, so the sorted entries are turned back into
				// file paths in their new order.
				ArrayList sortedList = new ArrayList(ssls.Count);
				foreach(BoxLocationData sortedData in sortedBoxes)
				{
					sortedList.Add(ssls[sortedData.DataIndex]);
				}
			
				ssls.Clear();
				ssls.AddRange(sortedList);
			}
			return (string[])ssls.ToArray(typeof(string));
		}

		/// <summary>
		/// BoundingBoxes の外配置優先順位配列を引数の指定された基準位置から算出するメソッド
		/// </summary>
		/// <param name="boxes"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="baseLocation"></param>
		/// <returns></returns>
		private ArrayList SortBoundingBoxes(BoundingBox3dCollection boxes,
			int startIndex, int endIndex, ref Point3d baseLocation)
		{
			if(boxes == null)
			{
				return null;
			}
			int countBoxes = boxes.Count;
			// Needs at least two boxes in the range, so start equal to end, or a range outside the
			// collection, gives null.
			if(startIndex < 0 || startIndex >= endIndex || endIndex >= countBoxes)
			{
				return null;
			}

			/*Index 順に SortOrder を作成*/
			BoundingBox3d box = BoundingBox3d.Empty;
			BoundingBox3d groupBox = BoundingBox3d.Empty;
			BoxLocationData data;
			int dataIndex = 0;
			ArrayList locations = new ArrayList(countBoxes);
			for(int cnt = startIndex; cnt <= endIndex; cnt++)
			{
				box = boxes[cnt];
				// DataIndex counts from zero within the range. Example: start 2 and end 4 give
				// DataIndex 0, 1 and 2 for boxes 2, 3 and 4.
				data = new BoxLocationData(dataIndex++, box);
				groupBox.Union(box);
				locations.Add(data);
			}
			// The caller's base location is moved by the centre of the boxes' union and stays
			// moved after the call.
			baseLocation = baseLocation + (Vector3d)groupBox.CenterPosition;
			IComparer cmp = new BoxLocationDataComparer(baseLocation);
			// Sorted with BoxLocationDataComparer around the shifted base location.
			locations.Sort(cmp);
			return locations;
		}

		/// <summary>
		/// EcpDataSetのコンポーネントデータをコンポーネントテーブルに登録
		/// </summary>
		/// <returns></returns>
		private int RegisterEcpComponentData()
		{
			int rowIndex = 0;

			EcpDataSet componentDataSet = _ecpDataSet;
			EcpComponentCollection componentCollection
				= componentDataSet.EcpComponents;

			string componentTypeString = string.Empty;
			// Setting the stored view direction raises the selection handler, which finds the same
			// string and clears nothing.
			_comboBoxViewDir.SelectedItem
				= componentDataSet.ViewDirectionString;
			_textBoxDeviceName.Text = componentDataSet.DeviceName;
			foreach(EcpComponent component in componentCollection)
			{
				componentTypeString
					= EcpComponent.ComponentTypeToString(component.ComponentType);
				// A type with no display string is shown as Anchor.
				if(componentTypeString == string.Empty)
				{
					componentTypeString
						= EcpComponent.ComponentTypeToString(EcpComponentType.Anchor);
				}

				// Row values follow the column order; alignment text is shown when entries exist,
				// "―" on row 0 otherwise, and an empty cell elsewhere.
				_dataGridViewComponentTable.Rows.Add(component.Name,
					componentTypeString, component.CadFileName,
					EcpComponent.RotateFlipTypeToString(
						component.RotateFlipType), "実行",
					(component.ComponentParameter != null)
						? component.ComponentParameter.ToOrderString(
							OrderType.None, OrderType.Kilo, OrderType.None)
							: string.Empty,
					(component.AlignmentInformations.Count > 0)
						? AlignmentInfoToString(component) : (rowIndex == 0)
							? "―" : string.Empty, component.Comment);
				rowIndex++;
			}
			// Returns the number of rows added, equal to the component count.
			return rowIndex;
		}

		/// <summary>
		/// ファイルへコンポーネント情報を保存
		/// </summary>
		/// <param name="isSaveConfirms"></param>
		/// <param name="saveFilePath"></param>
		/// <returns></returns>
		private bool SaveComponentTable(bool isSaveConfirms, string saveFilePath)
		{
			bool result = false;
			//保存してもよいか確認する場合
			if(isSaveConfirms)
			{
				// The confirmation names only the part after the last separator, e.g. "dev.ecp"
				// for "C:\work\dev.ecp", or "無題" for a new table.
				string fileName = saveFilePath.Substring(saveFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
				string messageText = fileName ;
				messageText += "を保存しますか?";
				if(MessageBox.Show(messageText, "保存確認",
					MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
				{
					return false;
				}
			}
			// An empty path, a file that no longer exists or "無題" all lead to the save dialog;
			// cancelling returns false without saving.
			if(saveFilePath == string.Empty || !File.Exists(saveFilePath) || saveFilePath == "無題")
			{
				_saveFileDialog.Filter = "等価回路パラメータ ファイル(*.ecp)|*.ecp";
				_saveFileDialog.Title = @"等価回路パラメータ ファイルの保存";
				if(_saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					saveFilePath = _saveFileDialog.FileName;
				}
				else
				{
					return false;
				}
			}
			// Uses the same unit orders as OpenEcpFile.
			EcpDocument document = new EcpDocument();
			document.LengthOrder = OrderType.None;
			document.WeightOrder = OrderType.Kilo;
			document.TimeOrder = OrderType.None;
			document.Update(_ecpDataSet);

			// A failed save leaves the path and the flag unchanged and returns false.
			if(document.Save(saveFilePath))
			{
				_openFilePath = saveFilePath;
				// The flag is set first so that clearing it always retitles the window with the
				// new file name, also on Save As of an unchanged table.
				_isUpdated = true;
				Updated = false;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// JointNode情報を更新する
		/// </summary>
		private void UpdateJointNodeInformations()
		{
			if(_ecpDataSet != null)
			{
				// The button is only enabled here, when the update reports a change and nodes
				// exist; disabling happens in the reset paths.
				bool isUpdated = _ecpDataSet.UpdateJointNodes();
				if(isUpdated && !_buttonViewJointTable.Enabled
					&& _ecpDataSet.JointNodes.Count > 0)
				{
					_buttonViewJointTable.Enabled = true;
				}
			}
		}
		#endregion
	}
}
