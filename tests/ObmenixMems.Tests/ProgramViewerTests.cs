using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using Obmenix.Mems.Libraries.Windows.Controls;
using Obmenix.Mems.Utility.CadEcpConv;
using Xunit;

// Mono's Windows Forms and libgdiplus are not thread-safe: windows made on two test threads at
// once crash or hang the test host, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObmenixMems.Tests
{
	/// <summary>
	/// The ECP viewer, the version dialog and the help menu, opened from the main window.
	/// </summary>
	public class ProgramViewerTests
	{
		/// <summary>
		/// Two touching anchors imported from a folder, extracted with 一括実行 and saved; then the
		/// viewer opened from the menu.
		/// </summary>
		static EcpView OpenViewer(ProgramHarness h, out EcpViewerForm viewer)
		{
			h.Click("toolStripMenuItemFileNew");
			EcpDocumentTests.WriteBox(h.Dir, "Anchor1.ssl", 0, 0, 100, 50, 10);
			EcpDocumentTests.WriteBox(h.Dir, "Anchor2.ssl", 100, 0, 160, 50, 10);
			FolderBrowserDialog folder = h.Control<FolderBrowserDialog>("_folderBrowserDialog");
			SaveFileDialog save = h.Control<SaveFileDialog>("_saveFileDialog");
			h.OnDialog = f => ProgramHarness.AcceptFolder(folder, f, h.Dir) || ProgramHarness.AcceptFile(save, f, Path.Combine(h.Dir, "dev.ecp"));
			h.Click("_buttonImportCadFile");
			h.Click("_buttonAllExecute");
			h.Click("toolStripMenuItemFileSaveAs");
			Assert.Equal("等価回路パラメータ表 dev.ecp", h.Form.Text);
			h.Click("toolStripMenuItemEcpViewer");
			viewer = h.Control<EcpViewerForm>("_viewer");
			Assert.True(viewer.Visible);
			return (EcpView)ProgramHarness.Get(viewer, "_ecpView");
		}

		static void Mouse(EcpView view, string handler, PointF p, int clicks = 1)
		{
			ProgramHarness.Call(view, handler, new MouseEventArgs(MouseButtons.Left, clicks, (int)p.X, (int)p.Y, 0));
		}

		[Fact]
		public void ViewerShowsTheTableItsParametersAndMarksTheTableChangedOnAMove()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				EcpView view = OpenViewer(h, out EcpViewerForm viewer);
				Assert.Same(h.Data, view.DataResources);
				EcpComponent component = h.Data.EcpComponents[1];
				PointF grab = view.ToWindowPosition(((BoundingBox2d)component.Bounds).CenterPosition);

				// A double-click shows the component's parameters, read-only.
				Form shown = null;
				h.OnDialog = f => { shown = f; return false; };
				h.Run(() => Mouse(view, "OnMouseDoubleClick", grab, 2));
				Assert.IsType<ParameterSetForm>(shown);
				Assert.Same(component.ComponentParameter, ProgramHarness.Get(shown, "_ecpComponentParameter"));
				Assert.True(((DataGridView)ProgramHarness.Get(shown, "_dataGridViewParameterSet")).ReadOnly);

				// Shift+drag moves the component, and the main window marks the table changed. No
				// events are handled in between, so the pointer of the display does not move it.
				double x = component.Bounds.MinLocation.X;
				PointF drop = view.ToWindowPosition(((BoundingBox2d)component.Bounds).CenterPosition + new Vector2d(50, 0));
				MethodInfo holdShift = typeof(EcpViewTests).GetMethod("HoldShift", BindingFlags.Static | BindingFlags.NonPublic);
				h.Run(() =>
				{
					Mouse(view, "OnMouseMove", grab, 0);
					holdShift.Invoke(null, new object[] { true });
					try { Mouse(view, "OnMouseDown", grab); }
					finally { holdShift.Invoke(null, new object[] { false }); }
					Mouse(view, "OnMouseMove", drop, 0);
					Mouse(view, "OnMouseUp", drop);
				});
				Assert.InRange(component.Bounds.MinLocation.X, x + 49, x + 51);
				Assert.True(h.Form.Updated);
				Assert.Equal("等価回路パラメータ表 dev.ecp*", h.Form.Text);
				viewer.Dispose();
			}
		}

		[Fact]
		public void OptionsAcceptedWithOkReachTheViewAndRedrawAllOfIt()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				EcpView view = OpenViewer(h, out EcpViewerForm viewer);
				// What is painted after the last change of the view's state.
				Rectangle painted = Rectangle.Empty;
				view.ViewStates.Changed += (s, e) => painted = Rectangle.Empty;
				view.Paint += (s, e) => painted = Rectangle.Union(painted, e.ClipRectangle);
				h.OnDialog = f =>
				{
					if (!(f is EcpViewerOptionForm)) return false;
					// A font size and a colour of the component names, then the grid width.
					((ComboBox)ProgramHarness.Get(f, "comboBoxFontSize")).SelectedItem = 20;
					((ComboBox)ProgramHarness.Get(f, "_comboBoxForeColor")).SelectedItem = Color.Red;
					((ListBox)ProgramHarness.Get(f, "listBoxSettingTarget")).SelectedIndex = 3;
					((TextBox)ProgramHarness.Get(f, "textBoxGridWidth")).Text = "5";
					f.ValidateChildren();
					((Button)ProgramHarness.Get(f, "buttonOK")).PerformClick();
					return true;
				};
				h.Run(() => ((ToolStripMenuItem)ProgramHarness.Get(viewer, "toolStripMenuItemOption")).PerformClick());
				for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(10); }

				Assert.Equal(20, view.ViewStates.EcpComponentFontSize);
				Assert.Equal(Color.Red, view.ViewStates.EcpComponentForeColor);
				Assert.Equal(5, view.ViewStates.GridWidth, 6);
				// The whole view is drawn again, not only the part the dialog covered.
				Assert.Equal(view.ClientRectangle, painted);
				viewer.Dispose();
			}
		}

		[Fact]
		public void VersionDialogShowsTheProgramsAssemblyInformation()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				// Main runs first, as mono runs the program, which makes CadEcpConv the entry
				// assembly whose attributes the dialog shows. Its message loop is left at once:
				// under Mono it can miss the quit that closing its window posts.
				Form[] before = Application.OpenForms.Cast<Form>().ToArray();
				EventHandler leave = (s, e) => { if (!Application.OpenForms.Cast<Form>().Any(f => f.Modal)) throw new OperationCanceledException(); };
				Application.Idle += leave;
				try { Record.Exception(() => h.Run(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(CadEcpConvForm).Assembly.Location))); }
				finally { Application.Idle -= leave; }
				foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Dispose();
				// Takes the quit that disposing its window posts, before it ends the dialog's loop.
				Application.DoEvents();

				string[] texts = null;
				h.OnDialog = f =>
				{
					if (!(f is VersionInfoForm)) return false;
					texts = new[] { "_labelProductName", "_labelProductVersion", "_labelCompanyName", "_labelCopyright", "_labelDescription" }
						.Select(n => ((Label)ProgramHarness.Get(f, n)).Text).ToArray();
					return false;
				};
				h.Click("toolStripMenuItemVersionInfo");
				Assert.Equal(new[] { "CadEcpConv", "Version 1.0.0", "Obmenix", "Copyright (C) Obmenix",
					"Equivalent-circuit parameters (.ecp) from 3D CAD solids (.ssl)" }, texts);
			}
		}

		[Fact]
		public void HelpMenuStartsTheReaderWithTheShippedDocuments()
		{
			using (ProgramHarness h = new ProgramHarness())
			{
				string log = Path.Combine(h.Dir, "acrord32.log");
				string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
				Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
				Environment.SetEnvironmentVariable("ACRORD32_LOG", log);
				// The documents sit in doc/ under the parent of the program's folder.
				string doc = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../doc"));
				string[] expected = { Path.Combine(doc, "EcpSysManual.pdf"), Path.Combine(doc, "EcpSysComponentList.pdf") };
				string[] items = { "toolStripMenuItemHelpManual", "toolStripMenuItemHelpCompList" };
				for (int i = 0; i < items.Length; i++)
				{
					h.Click(items[i]);
					for (int wait = 0; wait < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length <= i); wait++) Thread.Sleep(50);
					Assert.Empty(h.Messages);
					Assert.Equal(expected.Take(i + 1), File.ReadAllLines(log));
					Assert.True(File.Exists(expected[i]), expected[i]);
				}
			}
		}
	}
}
