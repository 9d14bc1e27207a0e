using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Xunit;

namespace ObmenixMems.Tests
{
	[Collection("Program")]
	public class ProgramFileTests
	{
		/// <summary>
		/// Saves two touching Anchors comp001 and comp002 of device dev_1, extracted with their
		/// alignment and joints, as dir/two.ecp.
		/// </summary>
		internal static string WriteTwoAnchors(string dir)
		{
			EcpDataSet data = new EcpDataSet("EcpDataSet");
			data.DeviceName = "dev_1";
			for (int i = 0; i < 2; i++)
			{
				data.EcpComponents.Add(new EcpComponent("comp00" + (i + 1)));
			}
			for (int i = 0; i < 2; i++)
			{
				string ssl = EcpDocumentTests.WriteBox(dir, "a" + i + ".ssl", 100 * i, 0, 100 * i + 100, 50, 10);
				data.EcpComponents[i].CadFileName = ssl;
				data.EcpComponents[i].ComponentParameter = EcpDocumentTests.Extract(ssl, EcpComponentType.Anchor);
				Assert.True(data.CreateGeometryArrangementInformation(i, 1));
			}
			data.UpdateJointNodes();
			EcpDocument document = new EcpDocument();
			document.LengthOrder = OrderType.None;
			document.WeightOrder = OrderType.Kilo;
			document.TimeOrder = OrderType.None;
			document.Update(data);
			string path = Path.Combine(dir, "two.ecp");
			Assert.True(document.Save(path));
			return path;
		}

		/// <summary>Opens an .ecp through the File menu's open dialog.</summary>
		internal static void Open(ProgramHarness h, string path)
		{
			OpenFileDialog open = h.Control<OpenFileDialog>("_openFileDialog");
			h.OnDialog = f => ProgramHarness.AcceptFile(open, f, path);
			h.Click("toolStripMenuItemFileOpen");
		}

		[Fact]
		public void NewTableSavedAsEcp()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				h.Click("toolStripMenuItemFileNew");
				h.Click("_buttonAddRow");
				Assert.Equal(1, h.Grid.Rows.Count);
				string path = Path.Combine(h.Dir, "dev.ecp");
				SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(save, f, path);
				h.Click("toolStripMenuItemFileSaveAs");
				Assert.True(File.Exists(path), string.Join("|", h.Messages));
				Assert.Equal("等価回路パラメータ表 dev.ecp", h.Form.Text);
			}
		}

		[Fact]
		public void OpenedEcpSavedAndSavedAs()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				string two = WriteTwoAnchors(h.Dir), copy = Path.Combine(h.Dir, "copy.ecp");
				Open(h, two);
				Assert.Equal("等価回路パラメータ表 two.ecp", h.Form.Text);
				Assert.Equal("comp002", h.Grid.Rows[1].Cells[0].Value);
				h.Click("_buttonAddRow");
				Assert.Equal("等価回路パラメータ表 two.ecp*", h.Form.Text);
				h.Click("toolStripMenuItemFileSave");
				Assert.Contains("+Cname=comp003", File.ReadAllText(two));
				Assert.Equal("等価回路パラメータ表 two.ecp", h.Form.Text);
				// Save As with nothing changed since still writes the copy and retitles the window.
				SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(save, f, copy);
				h.Click("toolStripMenuItemFileSaveAs");
				Assert.Equal(File.ReadAllText(two), File.ReadAllText(copy));
				Assert.Equal("等価回路パラメータ表 copy.ecp", h.Form.Text);
			}
		}

		[Fact]
		public void SaveQuestionOnNewOpenAndClose()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				string two = WriteTwoAnchors(h.Dir), untitled = Path.Combine(h.Dir, "new.ecp");
				string original = File.ReadAllText(two);
				Open(h, two);
				h.Click("_buttonAddRow");
				// No: nothing is saved and the new table starts empty.
				h.MessageBoxAnswer = DialogResult.No;
				h.Click("toolStripMenuItemFileNew");
				Assert.Equal(new[] { "two.ecpを保存しますか?" }, h.Messages);
				Assert.Equal(original, File.ReadAllText(two));
				Assert.Equal(0, h.Grid.Rows.Count);
				// Yes on an untitled table: Save As, then the file asked for opens.
				h.Click("_buttonAddRow");
				h.MessageBoxAnswer = DialogResult.Yes;
				SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
				OpenFileDialog open = h.Control<OpenFileDialog>("_openFileDialog");
				h.OnDialog = f => ProgramHarness.AcceptFile(save, f, untitled) || ProgramHarness.AcceptFile(open, f, two);
				h.Click("toolStripMenuItemFileOpen");
				string text = File.ReadAllText(untitled);
				Assert.Contains("+Cname=comp001", text);
				// Nothing of the table before New is saved with the new one.
				Assert.DoesNotContain("dev_1", text);
				Assert.DoesNotContain("+Jname", text);
				Assert.Equal("等価回路パラメータ表 two.ecp", h.Form.Text);
				// Closing with a change asks, and Yes saves to the open file.
				h.Click("_buttonAddRow");
				h.Run(() => h.Form.Close());
				Assert.Equal("two.ecpを保存しますか?", h.Messages[h.Messages.Count - 1]);
				Assert.Contains("+Cname=comp003", File.ReadAllText(two));
			}
		}

		[Fact]
		public void FirstCommandLineArgumentIsOpened()
		{
			string dir = Path.Combine(Path.GetTempPath(), "cadecpconv-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string ecp = Path.Combine(dir, "arg.ecp");
			File.WriteAllText(ecp, "Device Dname=dev_1\nCad View=XY\nComponent\n+Cname=comp001\n+Ctype=anchor\n+Trans=0\n");
			// The built program in its own process (mono, DISPLAY and MONO_IOMAP inherited); its
			// window title is read from the X server with xwininfo (Debian's x11-utils).
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CadEcpConv.exe");
			Process program = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{ecp}\"") { UseShellExecute = false });
			try
			{
				string windows = string.Empty;
				for (int i = 0; i < 100 && !program.HasExited && !windows.Contains("等価回路パラメータ表 arg.ecp\""); i++)
				{
					Thread.Sleep(200);
					ProcessStartInfo xwininfo = new ProcessStartInfo("xwininfo", "-root -tree")
					{
						UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8
					};
					xwininfo.EnvironmentVariables["LC_ALL"] = "C.UTF-8";
					using (Process p = Process.Start(xwininfo))
					{
						windows = p.StandardOutput.ReadToEnd();
						p.WaitForExit();
					}
				}
				Assert.Contains("等価回路パラメータ表 arg.ecp\"", windows);
			}
			finally
			{
				if (!program.HasExited) program.Kill();
				program.WaitForExit(5000);
				program.Dispose();
				Directory.Delete(dir, true);
			}
		}
	}
}
