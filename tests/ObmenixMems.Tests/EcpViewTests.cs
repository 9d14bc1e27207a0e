/*
 * Tests an EcpView control set up as the viewer form sets it up. The data is two joined anchor
 * components, extracted from generated .ssl box files. A nested subclass exposes the protected
 * draw list, position-index lookup, mouse handlers and paint, so the tests can drive the control
 * without showing a window. Most tests build the data with TwoAnchors and open a view with Open.
 * They then compare each draw box with the component bounds mapped through ToWindowPosition. The
 * constructor sets the static length, time and weight orders in DataStateManager before each test,
 * and Dispose deletes the folder that holds the written box files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Windows.Controls;
using Xunit;

namespace ObmenixMems.Tests
{
	/// <summary>
	/// EcpView as EcpViewerForm sets it up, on two anchors extracted from .ssl boxes.
	/// </summary>
	public class EcpViewTests : IDisposable
	{
		/// <summary>
		/// xUnit makes one instance per test, so each test writes its .ssl files into its own
		/// folder, and Dispose removes that folder with everything in it.
		/// </summary>
		readonly string _dir = Path.Combine(Path.GetTempPath(), "ecpview-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Opens the protected draw list, mouse handlers and paint of the control.
		/// </summary>
		class TestView : EcpView
		{
			/// <summary>
			/// The per-component draw boxes the view keeps; the tests index them in the same order
			/// as dataSet.EcpComponents, and the first test checks that order by name.
			/// </summary>
			public List<EcpComponentDrawData> DrawData { get { return _drawDataList; } }
			public int[] PositionIndex(GeometricRotateFlipType t) { return GetPositionIndex(t); }
			/// <summary>
			/// The mouse events take whole pixels, so the fractional part of a PointF is cut off;
			/// the grid snapping in the drag test absorbs that loss.
			/// </summary>
			public void Down(PointF p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0)); }
			public void Move(PointF p) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, (int)p.X, (int)p.Y, 0)); }
			public void Up(PointF p) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0)); }
			public void PaintOn(Bitmap bitmap)
			{
				// Paints into an off-screen bitmap over the whole client rectangle; the Graphics
				// is disposed as soon as OnPaint returns.
				using (Graphics g = Graphics.FromImage(bitmap)) { OnPaint(new PaintEventArgs(g, ClientRectangle)); }
			}
		}

		public EcpViewTests()
		{
			Directory.CreateDirectory(_dir);
			// These are static settings shared by every test in the process; the µm values in the
			// drag and grid assertions assume length in micro units.
			DataStateManager.LengthOrder = OrderType.Micro;
			DataStateManager.TimeOrder = OrderType.None;
			DataStateManager.WeightOrder = OrderType.Kilo;
		}

		public void Dispose()
		{
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// Writes two boxes: a.ssl spans x 0..100 and b.ssl spans x 100..160, both 0..50 in y and
		/// 10 thick, so they touch along x = 100.
		/// </summary>
		EcpDataSet TwoAnchors()
		{
			EcpDataSet dataSet = new EcpDataSet("EcpDataSet");
			string[] files = { EcpDocumentTests.WriteBox(_dir, "a.ssl", 0, 0, 100, 50, 10), EcpDocumentTests.WriteBox(_dir, "b.ssl", 100, 0, 160, 50, 10) };
			for (int i = 0; i < files.Length; i++)
			{
				// Names come out as comp001 and comp002; all components are added before any of
				// them gets a parameter.
				dataSet.EcpComponents.Add(new EcpComponent("comp00" + (i + 1)));
			}
			for (int i = 0; i < files.Length; i++)
			{
				dataSet.EcpComponents[i].ComponentParameter = EcpDocumentTests.Extract(files[i], EcpComponentType.Anchor);
				// A failed arrangement stops the test here, instead of surfacing later as a wrong
				// draw box.
				Assert.True(dataSet.CreateGeometryArrangementInformation(i, 1));
			}
			// Joint nodes are rebuilt only after both components are arranged.
			dataSet.UpdateJointNodes();
			return dataSet;
		}

		/// <summary>
		/// The set-up of the EcpViewerForm constructor.
		/// </summary>
		static TestView Open(EcpDataSet dataSet, EcpViewStateManager shared)
		{
			TestView view = new TestView();
			// A fixed client size keeps the window coordinates the same from run to run.
			view.Size = new Size(586, 479);
			// The shared state is copied first and the view direction is then taken from the data
			// set; DrawData is already filled when Open returns, as the first test reads it at
			// once.
			view.ViewStates.Copy(shared);
			view.ViewStates.ViewDirection = dataSet.ViewDirection;
			view.DataResources = dataSet;
			return view;
		}

		static RectangleF WindowRect(EcpView view, BoundingBox3d bounds)
		{
			// Window y grows downward, so the minimum corner maps to the lower-left pixel and the
			// maximum to the upper-right; top therefore comes from b.Y and bottom from a.Y.
			PointF a = view.ToWindowPosition((Point2d)bounds.MinLocation), b = view.ToWindowPosition((Point2d)bounds.MaxLocation);
			return RectangleF.FromLTRB(a.X, b.Y, b.X, a.Y);
		}

		static void AssertNear(RectangleF expected, RectangleF actual)
		{
			// Half a pixel of slack on each edge covers float rounding in the window mapping; the
			// message prints both rectangles.
			Assert.True(Math.Abs(expected.Left - actual.Left) < 0.5f && Math.Abs(expected.Top - actual.Top) < 0.5f
				&& Math.Abs(expected.Right - actual.Right) < 0.5f && Math.Abs(expected.Bottom - actual.Bottom) < 0.5f,
				"expected " + expected + ", got " + actual);
		}

		[Fact]
		public void ViewLaysOutOneDrawingBoxPerComponentAtItsBounds()
		{
			EcpDataSet dataSet = TwoAnchors();
			using (TestView view = Open(dataSet, new EcpViewStateManager()))
			{
				Assert.Equal(2, view.DrawData.Count);
				for (int i = 0; i < 2; i++)
				{
					EcpComponent component = dataSet.EcpComponents[i];
					Assert.Equal(component.Name, view.DrawData[i].ComponentName);
					AssertNear(WindowRect(view, component.Bounds), view.DrawData[i].Bounds);
					// The outline path must cover the same rectangle as the box bounds.
					AssertNear(WindowRect(view, component.Bounds), view.DrawData[i].ShapesPath.GetBounds());
				}
				// The boxes touch where the anchors are joined.
				Assert.Equal(view.DrawData[0].Bounds.Right, view.DrawData[1].Bounds.Left, 2);
			}
		}

		/// <summary>
		/// Holds Shift in Mono's X11 keyboard state, which Control.ModifierKeys reads.
		/// </summary>
		static void HoldShift(bool down)
		{
			// Walks by reflection from the static driver field of XplatUI to its static Keyboard,
			// then to the instance key-state table, and writes the Shift entry directly.
			Assembly forms = typeof(Control).Assembly;
			object driver = forms.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
			keys[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
		}

		[Fact]
		public void ShiftDragMovesTheComponentOntoTheGridAndRaisesTheChange()
		{
			EcpDataSet dataSet = TwoAnchors();
			using (TestView view = Open(dataSet, new EcpViewStateManager()))
			{
				int changes = 0;
				dataSet.ComponentsChanged += (s, e) => ++changes;
				EcpComponent component = dataSet.EcpComponents[1];
				BoundingBox3d before = component.Bounds;
				// Component 1 spans x 100..160 and y 0..50, so the grab point is the window
				// position of (130, 25).
				PointF grab = view.ToWindowPosition(((BoundingBox2d)before).CenterPosition);
				// Window pixels per µm along x, found by mapping 0 and 1 µm.
				float scale = view.ToWindowPosition(new Point2d(1, 0)).X - view.ToWindowPosition(Point2d.Zero).X;

				// The pointer is moved to the grab point before the press, as a real mouse would
				// be.
				view.Move(grab);
				HoldShift(true);
				// Shift is released in finally, so a failing press cannot leave it held for later
				// tests in the process.
				try { view.Down(grab); }
				finally { HoldShift(false); }
				// 52 µm right and 19 µm down snap to the 10 µm grid as 50 and 20.
				PointF drop = new PointF(grab.X + 52 * scale, grab.Y + 19 * scale);
				// Moving down in the window lowers model y, which is why MinLocation.Y is expected
				// to fall by 20.
				view.Move(drop);
				view.Up(drop);

				BoundingBox3d after = component.Bounds;
				// The minimum corner moves from (100, 0) to (150, -20), while Z and the width stay
				// as they were.
				Assert.Equal(before.MinLocation.X + 50, after.MinLocation.X, 6);
				Assert.Equal(before.MinLocation.Y - 20, after.MinLocation.Y, 6);
				Assert.Equal(before.MinLocation.Z, after.MinLocation.Z, 6);
				Assert.Equal(before.Size.Width, after.Size.Width, 6);
				Assert.True(changes > 0);
				// The draw box must follow the moved component without another call.
				AssertNear(WindowRect(view, after), view.DrawData[1].Bounds);

				// On a 15 µm grid, a grab in the lower left snaps the corner shown there: the
				// minimum corner, moved by 13 and -11 µm from (150, -20), lands on (165, -30).
				view.ViewStates.GridWidth = 15;
				// Grabs 10 µm inside the lower-left corner, at (160, -10).
				grab = view.ToWindowPosition(new Point2d(after.MinLocation.X + 10, after.MinLocation.Y + 10));
				view.Move(grab);
				HoldShift(true);
				try { view.Down(grab); }
				finally { HoldShift(false); }
				drop = new PointF(grab.X + 13 * scale, grab.Y + 11 * scale);
				view.Move(drop);
				view.Up(drop);
				// Both 165 and -30 are whole multiples of 15, so exact equality holds.
				Assert.Equal(new Point3d(165, -30, 0), component.Bounds.MinLocation);
			}
		}

		[Fact]
		public void CopiedViewStateCarriesEveryValueAndTheViewDrawsWithIt()
		{
			// A generic family name resolves on any machine, so the palettes compare equal.
			string family = FontFamily.GenericSerif.Name;
			// What the option dialog writes, label kind by label kind.
			EcpViewStateManager options = new EcpViewStateManager();
			options.EcpComponentFontFamilyName = family; options.EcpComponentFontSize = 20; options.EcpComponentFontStyle = FontStyle.Bold;
			options.EcpComponentForeColor = Color.Orange; options.EcpComponentBackColor = Color.Blue;
			options.AlignmentFontFamilyName = family; options.AlignmentFontSize = 30; options.AlignmentFontStyle = FontStyle.Italic;
			options.AlignmentForeColor = Color.Black; options.AlignmentBackColor = Color.Yellow;
			options.JointNodeFontFamilyName = family; options.JointNodeFontSize = 24; options.JointNodeFontStyle = FontStyle.Underline;
			options.JointNodeForeColor = Color.Cyan; options.JointNodeBackColor = Color.Maroon;
			options.GridWidth = 25; options.EnableGridRegion = true; options.GridRegion = new BoundingBox2d(-50, -40, 300, 200); options.ViewScale = 1.5f;
			// The three palettes in component, alignment, joint-node order, then grid width as a
			// boxed double; object Equals on boxed values also matches type, so GridWidth must be
			// a double.
			object[] expected = {
				new DrawingPalette(family, 20, FontStyle.Bold, Color.Orange, Color.Blue),
				new DrawingPalette(family, 30, FontStyle.Italic, Color.Black, Color.Yellow),
				new DrawingPalette(family, 24, FontStyle.Underline, Color.Cyan, Color.Maroon),
				25.0, true, new BoundingBox2d(-50, -40, 300, 200), 1.5f };
			// Projects a state manager into the same order as expected.
			Func<EcpViewStateManager, object[]> values = s => new object[] {
				s.EcpComponentPalette, s.AlignmentInfoPalette, s.JointNodeInfoPalette, s.GridWidth, s.EnableGridRegion, s.GridRegion, s.ViewScale };

			EcpDataSet dataSet = TwoAnchors();
			using (TestView view = Open(dataSet, new EcpViewStateManager()))
			using (Bitmap bitmap = new Bitmap(view.Width, view.Height))
			{
				// Width at the default scale, taken before the options are copied in.
				float width = view.DrawData[0].Bounds.Width;
				view.PaintOn(bitmap);
				// Label sizes are only set once the view paints, so PaintOn must run before
				// AlignmentNumberSymbols is read.
				SizeF label = view.DrawData[0].AlignmentNumberSymbols[0].Size;

				// On OK the viewer copies the dialog's state into the shared state and the view.
				EcpViewStateManager shared = new EcpViewStateManager();
				shared.Copy(options);
				view.ViewStates.Copy(options);
				// Changed after both copies, so the equality checks below fail if a copy still
				// follows later edits of the dialog's state.
				options.AlignmentFontSize = 10;
				Assert.Equal(expected, values(shared));
				Assert.Equal(expected, values(view.ViewStates));

				// The larger scale widens the layout, and labels are measured in the copied font.
				Assert.True(view.DrawData[0].Bounds.Width > width);
				// A second paint remeasures the labels with the copied 30-point alignment font.
				view.PaintOn(bitmap);
				Assert.True(view.DrawData[0].AlignmentNumberSymbols[0].Size.Width > label.Width);
			}
		}

		[Fact]
		public void SideNumbersFollowTheRotateFlipOfVector2d()
		{
			// Outward normals of the sides in the view's order: bottom, left, top, right.
			Vector2d[] sides = { new Vector2d(0, -1), new Vector2d(-1, 0), new Vector2d(0, 1), new Vector2d(1, 0) };
			// GetPositionIndex needs no data set, so a bare view is enough.
			using (TestView view = new TestView())
			{
				foreach (GeometricRotateFlipType t in Enum.GetValues(typeof(GeometricRotateFlipType)))
				{
					// index[i] is the side that side i turns into under t. For Rotate90FlipNone
					// the bottom normal (0, -1) becomes (1, 0), so index[0] is 3, the right side.
					int[] index = view.PositionIndex(t);
					for (int i = 0; i < 4; i++)
					{
						Assert.True(sides[index[i]] == Vector2d.RotateFlip(sides[i], t, false), t + " side " + i);
					}
				}
			}
		}
	}
}
