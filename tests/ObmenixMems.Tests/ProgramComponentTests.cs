/*
 * Drives the main conversion window through ProgramHarness. Clicks and grid events go by control
 * or handler name, and callbacks set on OnDialog fill in or accept each modal form as it appears.
 * A test normally starts a new file, adds rows or imports a folder, then extracts and reads the
 * grid, the data set or written files. xUnit runs the tests in the "Program" collection one after
 * another.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Utility.CadEcpConv;
using Xunit;

namespace ObmenixMems.Tests
{
	/// <summary>Jobs 4-7 of the main window: CAD files, extraction, parameter dialogs and renaming, export.</summary>
	[Collection("Program")]
	public class ProgramComponentTests
	{
		/// <summary>
		/// Column indices of the component grid, passed to Cells[] and GridEvent.
		/// </summary>
		const int Name = 0, Type = 1, CadFile = 2, RotateFlip = 3, Execute = 4, Parameter = 5, Alignment = 6;

		/// <summary>
		/// The callback is set before the click, so the folder dialog the button opens gets dir.
		/// </summary>
		static void ImportFolder(ProgramHarness h, string dir)
		{
			FolderBrowserDialog folder = h.Control<FolderBrowserDialog>("_folderBrowserDialog");
			h.OnDialog = f => ProgramHarness.AcceptFolder(folder, f, dir);
			h.Click("_buttonImportCadFile");
		}

		static string[] Column(ProgramHarness h, int column)
		{
			// Convert.ToString turns null cell values into "", so empty cells compare as empty
			// strings.
			return h.Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
		}

		// Two touching anchors imported and extracted with 一括実行: comp001 (100 x 50), comp002 (50 x 50).
		static ProgramHarness ExtractedAnchors()
		{
			// The caller owns the returned harness and must dispose it.
			ProgramHarness h = new ProgramHarness();
			h.Click("toolStripMenuItemFileNew");
			EcpDocumentTests.WriteBox(h.Dir, "Anchor_a.ssl", 0, 0, 100, 50, 10);
			EcpDocumentTests.WriteBox(h.Dir, "Anchor_b.ssl", 100, 0, 150, 50, 10);
			ImportFolder(h, h.Dir);
			h.Click("_buttonAllExecute");
			// No message means both rows extracted without error.
			Assert.Empty(h.Messages);
			return h;
		}

		[Fact]
		public void CadFileChosenForARowAndFolderImportedInPositionOrder()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				h.Click("_buttonAddRow");
				string chosen = EcpDocumentTests.WriteBox(h.Dir, "one.ssl", 0, 0, 100, 50, 10);
				OpenFileDialog open = h.Control<OpenFileDialog>("_openFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(open, f, chosen);
				// A double click on the CAD cell opens the file dialog; the chosen path must reach
				// both the grid cell and the component.
				h.GridEvent("dataGridViewComponentTable_CellDoubleClick", 0, CadFile);
				Assert.Equal(chosen, h.Grid.Rows[0].Cells[CadFile].Value);
				Assert.Equal(chosen, h.Data.EcpComponents[0].CadFileName);

				// A frame holding two plates, and a beam outside it: the held plates come first
				// (nearest their centre first), then the frame, then the rest.
				string dir = Directory.CreateDirectory(Path.Combine(h.Dir, "import")).FullName;
				// The frame centre is (150, 150). Mass_b spans 100..200 with centre (150, 150),
				// and mass_a has centre (75, 110), so Mass_b comes first. The beam at x 300..400
				// lies outside the frame.
				EcpDocumentTests.WriteBox(dir, "Mframe_f.ssl", 0, 0, 300, 300, 10);
				EcpDocumentTests.WriteBox(dir, "mass_a_ccw90.ssl", 50, 100, 100, 120, 10);
				EcpDocumentTests.WriteBox(dir, "Mass_b_FX.ssl", 100, 100, 200, 200, 10);
				EcpDocumentTests.WriteBox(dir, "Beam_c_CW90.ssl", 300, 100, 400, 110, 10);
				// Not a .ssl file, so it adds no row: the column below has exactly five entries.
				File.WriteAllText(Path.Combine(dir, "note.sslx"), "");
				ImportFolder(h, dir);
				Assert.Empty(h.Messages);
				Assert.Equal(new[] { "one.ssl", "Mass_b_FX.ssl", "mass_a_ccw90.ssl", "Mframe_f.ssl", "Beam_c_CW90.ssl" },
					Column(h, CadFile).Select(Path.GetFileName));
				// Types come from the name prefixes whatever their case (mass and Mass); the
				// hand-picked row keeps an empty type.
				Assert.Equal(new[] { "", "剛体平板", "剛体平板", "剛体フレーム", "梁バネ" }, Column(h, Type));
				// Rotate/flip comes from the suffixes ccw90, FX and CW90; rows without a suffix
				// show the same label as the hand-picked row.
				Assert.Equal(new[] { "無し", "X 軸反転", "左90度回転", "無し", "右90度回転" }, Column(h, RotateFlip));

				// Files that hold no solid are imported unsorted.
				string empty = Directory.CreateDirectory(Path.Combine(h.Dir, "empty")).FullName;
				File.WriteAllText(Path.Combine(empty, "Anchor_x.ssl"), "/ no solid\n");
				File.WriteAllText(Path.Combine(empty, "Anchor_y.ssl"), "/ no solid\n");
				ImportFolder(h, empty);
				Assert.Empty(h.Messages);
				// The order of these rows is not fixed, so they are sorted before comparing.
				Assert.Equal(new[] { "Anchor_x.ssl", "Anchor_y.ssl" }, Column(h, CadFile).Skip(5).Select(Path.GetFileName).OrderBy(n => n));
			}
		}

		[Fact]
		public void AutomaticNamesReadBackAsTheirTypeAndRotateFlip()
		{
			CadEcpConvForm.ConfigDataSet config = new CadEcpConvForm.ConfigDataSet();
			foreach (EcpComponentType type in Enum.GetValues(typeof(EcpComponentType)).Cast<EcpComponentType>().Where(t => t != EcpComponentType.None))
			{
				foreach (GeometricRotateFlipType rotateFlip in Enum.GetValues(typeof(GeometricRotateFlipType)))
				{
					string name = config.IssueComponentName(type, rotateFlip);
					// The type symbol is matched on the lower-cased name and the rotate/flip
					// symbol on the name as issued; None is left out of the loop.
					Assert.Equal(type, config.MatchComponentTypeSymbol(name.ToLower()));
					Assert.Equal(rotateFlip, config.MatchRotateFlipTypeSymbol(name));
				}
			}
		}

		[Fact]
		public void AllRowsExtractedAlignedAndJoinedUntilASolidDoesNotFitItsType()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				EcpDocumentTests.WriteBox(h.Dir, "Anchor_a.ssl", 0, 0, 120, 50, 10);
				EcpDocumentTests.WriteBox(h.Dir, "Anchor_b_CW90.ssl", 120, 0, 150, 50, 10);
				EcpDocumentTests.WriteBox(h.Dir, "Mframe_c.ssl", 150, 0, 200, 50, 10);
				ImportFolder(h, h.Dir);

				// A row waits for the rows above it.
				h.GridEvent("dataGridViewComponentTable_CellClick", 1, Execute);
				Assert.Contains("上位コンポーネント", Assert.Single(h.Messages));
				Assert.Equal("", h.Grid.Rows[1].Cells[Parameter].Value);

				h.Messages.Clear();
				h.Click("_buttonAllExecute");
				// A plain box is no frame: refused with a message, the rows above keep their results.
				Assert.Contains("抽出に失敗", Assert.Single(h.Messages));
				// Substring with Math.Min keeps the empty third cell from throwing.
				Assert.Equal(new[] { "L=", "L=", "" }, Column(h, Parameter).Select(p => p.Substring(0, Math.Min(2, p.Length))));
				Assert.Null(h.Data.EcpComponents[2].ComponentParameter);
				// The rotated row is turned back before extraction: 30 x 50 drawn, 50 x 30 extracted.
				EcpAnchorParameter turned = (EcpAnchorParameter)h.Data.EcpComponents[1].ComponentParameter;
				Assert.Equal(new[] { 50.0, 30 }, new[] { Math.Round(turned.Length, 6), Math.Round(turned.Width, 6) });
				// The first component has no alignment partner; the second names comp001 between
				// two numbers.
				Assert.Equal("―", h.Grid.Rows[0].Cells[Alignment].Value);
				Assert.Matches(@"^\(\d+, comp001, \d+\)", (string)h.Grid.Rows[1].Cells[Alignment].Value);
				// Some joint node must join exactly comp001 and comp002; the names are sorted
				// before comparing.
				Assert.Contains(h.Data.JointNodes.Cast<ComponentJointNode>(),
					n => n.JointInformations.Cast<ComponentJointInfo>().Select(i => i.ComponentName).OrderBy(s => s).SequenceEqual(new[] { "comp001", "comp002" }));
				Assert.True(h.Control<Button>("_buttonViewJointTable").Enabled);
			}
		}

		// Material values the solid does not carry are filled from the settings (SetDefaultMaterialValue).
		static readonly Regex Material = new Regex("^(FirstLayer|SecondLayer|Diagram)?(Density|YoungsModulus|PoissonsRatio)$");

		/// <summary>
		/// Each case gives a component type and space-separated Name=value pairs.
		/// </summary>
		[Theory]
		[MemberData(nameof(ConverterRoundTripTests.Parameters), MemberType = typeof(ConverterRoundTripTests))]
		public void EachTypeExtractsThroughTheExecuteCell(EcpComponentType type, string values)
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				// The written parameter has no material values, while the expected one holds the
				// defaults that extraction fills in from the settings.
				EcpComponentParameter parameter = Build(type, values, false), expected = Build(type, values, true);
				string path = Path.Combine(h.Dir, "c.ssl");
				EcpDataSet ecpDataSet = new EcpDataSet();
				ecpDataSet.EcpComponents.Add(new EcpComponent("c") { ComponentParameter = parameter });
				SslDocument document = new SslDocument();
				// The parameter is converted to ssl data and saved, so the CAD file holds the
				// solid that extraction should read back.
				document.Update((SslDataSet)new SslDataConverter().ConvertFrom(ecpDataSet));
				document.Save(path);

				h.Click("toolStripMenuItemFileNew");
				h.Click("_buttonAddRow");
				string typeName = EcpComponent.ComponentTypeToString(type);
				// The type combo column must offer this type's display name.
				Assert.Contains(typeName, h.Control<DataGridViewComboBoxColumn>("_componentTypeColumn").Items.Cast<string>());
				h.EditCell(0, Type, typeName);
				OpenFileDialog open = h.Control<OpenFileDialog>("_openFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(open, f, path);
				h.GridEvent("dataGridViewComponentTable_CellDoubleClick", 0, CadFile);
				h.GridEvent("dataGridViewComponentTable_CellClick", 0, Execute);
				Assert.Empty(h.Messages);
				Assert.Equal(expected.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None), h.Grid.Rows[0].Cells[Parameter].Value);
				Assert.Equal(type, h.Data.EcpComponents[0].ComponentType);
			}
		}

		/// <summary>
		/// Finds the parameter class named "Ecp" + type + "Parameter"; Single throws if no class or
		/// more than one class has that name.
		/// </summary>
		static EcpComponentParameter Build(EcpComponentType type, string values, bool defaultMaterials)
		{
			EcpComponentParameter parameter = (EcpComponentParameter)Activator.CreateInstance(
				typeof(EcpComponentParameter).Assembly.GetTypes().Single(t => t.Name == "Ecp" + type + "Parameter"));
			foreach (string[] pair in values.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Split('=')))
			{
				if (Material.IsMatch(pair[0])) continue;
				PropertyInfo property = parameter.GetType().GetProperty(pair[0]);
				// Each value is parsed as a double and then converted to the property's own type.
				property.SetValue(parameter, Convert.ChangeType(double.Parse(pair[1]), property.PropertyType));
			}
			foreach (PropertyInfo property in parameter.GetType().GetProperties().Where(p => defaultMaterials && Material.IsMatch(p.Name)))
			{
				// These must equal the values the settings fill in, or the parameter text compared
				// in the test would differ.
				property.SetValue(parameter, property.Name.EndsWith("Density") ? 2.33e-15 : property.Name.EndsWith("Ratio") ? 0.22 : 169000.0);
			}
			// Bounds are recomputed after the sizes are set.
			parameter.UpdateBounds();
			return parameter;
		}

		[Fact]
		public void ParameterEditedAlignmentAndJointTablesShownNamesIssuedByType()
		{
			using (ProgramHarness h = ExtractedAnchors())
			{
				// ParameterSetForm shows m: the length 100 µm becomes 200 µm.
				h.OnDialog = f =>
				{
					if (!(f is ParameterSetForm)) return false;
					DataGridView grid = (DataGridView)ProgramHarness.Get(f, "_dataGridViewParameterSet");
					Assert.Equal(1e-4, double.Parse((string)grid.Rows[0].Cells[1].Value), 10);
					// Typing 2e-4 m sets the length to 200 µm.
					grid.Rows[0].Cells[1].Value = "2e-4";
					((Button)ProgramHarness.Get(f, "_buttonOK")).PerformClick();
					return true;
				};
				h.GridEvent("dataGridViewComponentTable_CellDoubleClick", 0, Parameter);
				Assert.Equal(200, ((EcpAnchorParameter)h.Data.EcpComponents[0].ComponentParameter).Length, 6);
				// The grid shows the length in m, with a six-digit mantissa and a three-digit
				// exponent.
				Assert.StartsWith("L=2.000000e-004", (string)h.Grid.Rows[0].Cells[Parameter].Value);

				string[] alignment = null;
				h.OnDialog = f =>
				{
					if (!(f is AlignGeometryTableForm)) return false;
					DataGridView grid = (DataGridView)ProgramHarness.Get(f, "_dataGridViewAlignGeometry");
					alignment = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
					// The user types a new own alignment number and presses OK.
					grid.CurrentCell = grid.Rows[0].Cells[2];
					// BeginEdit(true) selects the whole cell text, so the typed "9" replaces it.
					Assert.True(grid.BeginEdit(true));
					grid.EditingControl.Text = "9";
					grid.EndEdit();
					((Button)ProgramHarness.Get(f, "_buttonOK")).PerformClick();
					return true;
				};
				h.GridEvent("dataGridViewComponentTable_CellDoubleClick", 1, Alignment);
				// Only one alignment row: comp001 followed by two numbers.
				Assert.Matches(@"^comp001 \d+ \d+$", Assert.Single(alignment));
				Assert.Matches(@"^\(9, comp001, \d+\)$", (string)h.Grid.Rows[1].Cells[Alignment].Value);

				// Renaming uses the type name and a three-digit count, and the alignment text
				// follows the new name.
				h.Click("_buttonAutoRename");
				Assert.Equal(new[] { "Anchor_001", "Anchor_002" }, Column(h, Name));
				Assert.Matches(@"^\(\d+, Anchor_001, \d+\)$", (string)h.Grid.Rows[1].Cells[Alignment].Value);

				string[] joints = null;
				h.OnDialog = f =>
				{
					if (!(f is JointTableForm)) return false;
					DataGridView grid = (DataGridView)ProgramHarness.Get(f, "_dataGridViewJointNodes");
					joints = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
					((Button)ProgramHarness.Get(f, "_buttonOK")).PerformClick();
					return true;
				};
				h.Click("_buttonViewJointTable");
				// Some row must join both renamed anchors.
				Assert.Contains(joints, j => Regex.IsMatch(j, @"\| Anchor_00[12], \d+ \| Anchor_00[12], \d+"));

				string path = Path.Combine(h.Dir, "dev.ecp");
				SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(save, f, path);
				// The saved .ecp file must carry the new name and the edited length.
				h.Click("toolStripMenuItemFileSaveAs");
				string text = File.ReadAllText(path);
				Assert.Contains("+Cname=Anchor_001", text);
				Assert.Contains("L=2.000000e-004", text);
			}
		}

		[Fact]
		public void ComponentsExportedOneSslFileEach()
		{
			using (ProgramHarness h = ExtractedAnchors())
			{
				h.Click("_buttonAddRow");
				// The new row has no type yet and no solid: it gets no file.
				string dir = Directory.CreateDirectory(Path.Combine(h.Dir, "out")).FullName;
				FolderBrowserDialog folder = h.Control<FolderBrowserDialog>("_folderBrowserDialog");
				h.OnDialog = f => ProgramHarness.AcceptFolder(folder, f, dir);
				h.Click("_buttonExportCadFile");
				// A single completion message, and a file only for each of the two extracted rows.
				Assert.Contains("出力が完了", Assert.Single(h.Messages));
				Assert.Equal(new[] { "comp001.ssl", "comp002.ssl" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(s => s));
				EcpAnchorParameter second = (EcpAnchorParameter)EcpDocumentTests.Extract(Path.Combine(dir, "comp002.ssl"), EcpComponentType.Anchor);
				// comp002 was drawn over x 100..150, so it reads back as 50 × 50 × 10.
				Assert.Equal(new[] { 50.0, 50, 10 }, new[] { second.Length, second.Width, second.Thickness });
			}
		}
	}
}
