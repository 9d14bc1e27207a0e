/*
 * Tests the main window's device name box, view-direction combo and component grid through
 * ProgramHarness. Each test builds its own harness, with a temp folder and a shown form, and
 * disposes it afterwards. The "Program" collection keeps these tests from running alongside
 * ProgramFileTests. Refused input is checked by the message text and by unchanged data and grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry;
using Xunit;

namespace ObmenixMems.Tests
{
	/// <summary>
	/// The device name, the view direction and the component rows of the main window's table.
	/// </summary>
	[Collection("Program")]
	public class ProgramTableTests
	{
		static void EnterDeviceName(ProgramHarness h, string name)
		{
			TextBox box = h.Control<TextBox>("_textBoxDeviceName");
			box.Text = name;
			// Text alone is not taken; the form acts when the box is left, and Run answers and
			// records any message box that raises.
			h.Run(() => ProgramHarness.Call(box, "OnLeave", EventArgs.Empty));
		}

		[Fact]
		public void DeviceNameAndViewDirection()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				ProgramFileTests.Open(h, ProgramFileTests.WriteTwoAnchors(h.Dir));
				EnterDeviceName(h, "Dev-2_b");
				Assert.Equal("Dev-2_b", h.Data.DeviceName);
				// The trailing asterisk marks the table as changed since it was opened.
				Assert.Equal("等価回路パラメータ表 two.ecp*", h.Form.Text);
				// Another view direction drops every extracted result.
				h.Run(() => h.Control<ComboBox>("_comboBoxViewDir").SelectedItem = "YZ");
				Assert.Equal(ViewDirection.YZ, h.Data.ViewDirection);
				Assert.All(h.Data.EcpComponents.Cast<EcpComponent>(), c => Assert.Null(c.ComponentParameter));
				Assert.Empty(h.Data.EcpComponents[1].AlignmentInformations);
				Assert.Empty(h.Data.JointNodes);
				// Column 5 holds the extracted parameter and column 6 the alignment, both cleared
				// with the data.
				Assert.Equal(string.Empty, h.Grid.Rows[1].Cells[5].Value);
				Assert.Equal(string.Empty, h.Grid.Rows[1].Cells[6].Value);
				Assert.False(h.Control<Button>("_buttonViewJointTable").Enabled);
			}
		}

		[Fact]
		public void DeviceNameOutsideLettersDigitsUnderscoreHyphenIsRefused()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				EnterDeviceName(h, "dev_1");
				// A space, a dot and non-ASCII letters; each refusal must leave data and text box
				// at dev_1.
				foreach (string bad in new[] { "dev 1", "dev.1", "デバイス" })
				{
					EnterDeviceName(h, bad);
					Assert.Equal("dev_1", h.Data.DeviceName);
					Assert.Equal("dev_1", h.Control<TextBox>("_textBoxDeviceName").Text);
				}
				// One warning per refused name, three in all.
				Assert.Equal(3, h.Messages.Count(m => m.StartsWith("デバイス名に英数字以外")));
			}
		}

		[Fact]
		public void RowsAddedEditedAndDeleted()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				ProgramFileTests.Open(h, ProgramFileTests.WriteTwoAnchors(h.Dir));
				// The next unused name after comp001 and comp002.
				h.Click("_buttonAddRow");
				EcpComponentCollection components = h.Data.EcpComponents;
				Assert.Equal("comp003", h.Grid.Rows[2].Cells[0].Value);
				// A new type drops the extracted parameter, in the table too.
				h.EditCell(1, 1, "梁バネ");
				Assert.Equal(EcpComponentType.BeamSpring, components[1].ComponentType);
				Assert.Null(components[1].ComponentParameter);
				Assert.Equal(string.Empty, h.Grid.Rows[1].Cells[5].Value);
				h.EditCell(0, 3, "左90度回転");
				h.EditCell(2, 7, "note");
				Assert.Equal(GeometricRotateFlipType.Rotate90FlipNone, components[0].RotateFlipType);
				Assert.Equal("note", components[2].Comment);
				// Deleting comp002 keeps rows and components in step; a new row takes the freed name.
				h.Grid.CurrentCell = h.Grid.Rows[1].Cells[0];
				h.Click("_buttonDeleteRow");
				Assert.Equal(new[] { "comp001", "comp003" }, components.Cast<EcpComponent>().Select(c => c.Name));
				Assert.Equal("comp003", h.Grid.Rows[1].Cells[0].Value);
				h.Click("_buttonAddRow");
				// The freed comp002 is reused before any higher number.
				Assert.Equal("comp002", components[2].Name);
			}
		}

		[Fact]
		public void RenameRewritesAlignmentAndJointReferences()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				string two = ProgramFileTests.WriteTwoAnchors(h.Dir);
				ProgramFileTests.Open(h, two);
				h.EditCell(0, 0, "base");
				// comp002's alignment cell now names base instead of comp001.
				Assert.Equal("(1, base, 3)", h.Grid.Rows[1].Cells[6].Value);
				h.Click("toolStripMenuItemFileSave");
				string text = File.ReadAllText(two);
				Assert.Contains("Base_Comp=base ", text);
				Assert.Contains("+Cname=base Mnode=1", text);
				// No reference to the old name survives anywhere in the saved file.
				Assert.DoesNotContain("comp001", text);
			}
		}

		[Fact]
		public void BlankBadOrDuplicateComponentNamesAreRefused()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				h.Click("_buttonAddRow");
				h.Click("_buttonAddRow");
				h.EditCell(1, 0, "Beam_1-a");
				Assert.Equal("Beam_1-a", h.Data.EcpComponents[1].Name);
				// Blank names (an ASCII or an ideographic space), names with a space, slash or
				// kanji, and the duplicate Beam_1-a each give their own warning.
				foreach (var (bad, warning) in new[] { (" ", "無効な文字列"), ("　", "無効な文字列"), ("a b", "コンポーネント名に使用"),
					("a/b", "コンポーネント名に使用"), ("梁", "コンポーネント名に使用"), ("Beam_1-a", "同名の") })
				{
					h.Messages.Clear();
					h.EditCell(0, 0, bad);
					// Exactly one message for each refused edit.
					Assert.StartsWith(warning, Assert.Single(h.Messages));
					Assert.Equal("comp001", h.Data.EcpComponents[0].Name);
					Assert.Equal("comp001", h.Grid.Rows[0].Cells[0].Value);
				}
			}
		}
	}
}
