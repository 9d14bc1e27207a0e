/*
 * Tests the ECP data path with xUnit. Box solids are written as .ssl files in a temp folder,
 * opened and filled into an SslDataSet, and converted to an anchor parameter. The parameters are
 * then placed and aligned in an EcpDataSet, its joint nodes are updated, and it is saved to and
 * reopened from .ecp text. The constructor creates the folder and sets the static DataStateManager
 * orders before any test body runs, and Dispose deletes the folder and everything written into it.
 * WriteBox and Extract are internal static so that other test classes build their inputs the same
 * way.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Xunit;

namespace ObmenixMems.Tests
{
	/// <summary>
	/// Extraction, alignment, joints and .ecp files, in the sequence of CadEcpConvForm
	/// (ExtractParameter, UpdateJointNodeInformations, SaveComponentTable, OpenEcpFile).
	/// </summary>
	public class EcpDocumentTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder and file
		/// names can repeat across tests.
		/// </summary>
		readonly string _dir = Path.Combine(Path.GetTempPath(), "ecpdoc-" + Guid.NewGuid().ToString("N"));

		public EcpDocumentTests()
		{
			Directory.CreateDirectory(_dir);
			// These are static settings, so they stay in force for every later test in the
			// process.
			DataStateManager.LengthOrder = OrderType.Micro;
			DataStateManager.TimeOrder = OrderType.None;
			DataStateManager.WeightOrder = OrderType.Kilo;
		}

		public void Dispose()
		{
			// Recursive, so the .ssl and .ecp files the test wrote go with the folder.
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// Writes a one-block box solid from (x0, y0, 0) to (x1, y1, z1) as an .ssl file.
		/// </summary>
		internal static string WriteBox(string dir, string name, double x0, double y0, double x1, double y1, double z1)
		{
			string path = Path.Combine(dir, name);
			// The SOLID row's counts match the eight corner rows and six face rows that follow,
			// and faces name corners by 1-based index (face 1,4,3,2 is the bottom at z = 0). The
			// closing empty element makes the file end with a newline, so a row appended later
			// starts on its own line.
			File.WriteAllText(path, string.Join("\n", new[] {
				"/ box", "SOLID,8,6,1",
				$"{x0},{y0},0", $"{x1},{y0},0", $"{x1},{y1},0", $"{x0},{y1},0",
				$"{x0},{y0},{z1}", $"{x1},{y0},{z1}", $"{x1},{y1},{z1}", $"{x0},{y1},{z1}",
				"1,4,3,2", "5,6,7,8", "1,2,6,5", "2,3,7,6", "3,4,8,7", "4,1,5,8",
				"6", "1,2,3,4,5,6", "" }));
			return path;
		}

		/// <summary>
		/// What ExtractParameter does for an XY view without rotate/flip.
		/// </summary>
		internal static EcpComponentParameter Extract(string sslPath, EcpComponentType type)
		{
			SslDocument doc = new SslDocument();
			doc.Open(sslPath);
			SslDataSet sslDataSet = new SslDataSet();
			doc.Fill(sslDataSet);
			EcpDataSet extracted = (EcpDataSet)EcpDataConverter.GetDataConverterFromType(type).ConvertFrom(sslDataSet);
			// A null conversion or one with no components gives null, not an exception.
			return (extracted == null || extracted.EcpComponents.Count == 0) ? null : extracted.EcpComponents[0].ComponentParameter;
		}

		/// <summary>
		/// Box a spans x 0..100 and box b spans x 100..160, so they share the face at x = 100 and
		/// comp002 should align to comp001.
		/// </summary>
		EcpDataSet TwoAlignedAnchors()
		{
			EcpDataSet dataSet = new EcpDataSet("EcpDataSet");
			dataSet.DeviceName = "dev_1";
			string[] files = { WriteBox(_dir, "a.ssl", 0, 0, 100, 50, 10), WriteBox(_dir, "b.ssl", 100, 0, 160, 50, 10) };
			// All components are added before any is placed, and placing then goes in index order,
			// so comp001 is already placed when comp002 is.
			for (int i = 0; i < files.Length; i++)
			{
				dataSet.EcpComponents.Add(new EcpComponent("comp00" + (i + 1)));
			}
			for (int i = 0; i < files.Length; i++)
			{
				EcpComponent component = dataSet.EcpComponents[i];
				component.CadFileName = files[i];
				component.ComponentType = EcpComponentType.Anchor;
				component.ComponentParameter = Extract(files[i], EcpComponentType.Anchor);
				component.RotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
				Assert.True(dataSet.CreateGeometryArrangementInformation(i, 1));
			}
			// Runs once every component is placed, so the joints see the final arrangement.
			dataSet.UpdateJointNodes();
			return dataSet;
		}

		[Fact]
		public void HandWrittenBoxExtractsAsAnchor()
		{
			// For a 100 × 50 × 10 box, the x, y and z extents give Length, Width and Thickness,
			// compared to 6 decimal places.
			EcpAnchorParameter anchor = (EcpAnchorParameter)Extract(WriteBox(_dir, "box.ssl", 0, 0, 100, 50, 10), EcpComponentType.Anchor);
			Assert.Equal(100, anchor.Length, 6);
			Assert.Equal(50, anchor.Width, 6);
			Assert.Equal(10, anchor.Thickness, 6);
		}

		[Fact]
		public void TouchingComponentsAreAlignedAndJoined()
		{
			EcpDataSet dataSet = TwoAlignedAnchors();
			Assert.Empty(dataSet.EcpComponents[0].AlignmentInformations);
			Assert.NotEmpty(dataSet.EcpComponents[1].AlignmentInformations);
			Assert.Equal("comp001", dataSet.EcpComponents[1].AlignmentInformations[0].JointComponentName);
			Assert.NotEmpty(dataSet.JointNodes);
		}

		[Fact]
		public void UnjoinedComponentAfterAJoinedPairLeavesThePairPlaced()
		{
			EcpDataSet dataSet = TwoAlignedAnchors();
			EcpComponent single = new EcpComponent("comp003");
			dataSet.EcpComponents.Add(single);
			single.ComponentType = EcpComponentType.Anchor;
			// The box at 500..540 touches neither anchor, so it gets no alignment.
			single.ComponentParameter = Extract(WriteBox(_dir, "c.ssl", 500, 500, 540, 540, 10), EcpComponentType.Anchor);
			single.RotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
			Assert.True(dataSet.CreateGeometryArrangementInformation(2, 1));
			Assert.Empty(single.AlignmentInformations);

			// As OpenEcpFile re-places components that have no CAD file.
			foreach (EcpComponent component in dataSet.EcpComponents)
			{
				component.ComponentParameter.UpdateBounds(Point3d.Zero);
			}
			// After every bound is updated from the zero point, CorrectOrder must put comp002's
			// left edge back on comp001's right edge, even with the unjoined comp003 after the
			// pair.
			Assert.True(dataSet.CorrectOrder());
			Assert.Equal(dataSet.GetComponentFromName("comp001").ComponentParameter.Bounds.Right,
				dataSet.GetComponentFromName("comp002").ComponentParameter.Bounds.Left, 6);
		}

		[Fact]
		public void SslFileWithTwoSolidsOpensBackWithTheirMaterials()
		{
			SslDataSet two = new SslDataSet();
			foreach (string box in new[] { WriteBox(_dir, "a.ssl", 0, 0, 100, 50, 10), WriteBox(_dir, "b.ssl", 100, 0, 160, 50, 10) })
			{
				SslDocument document = new SslDocument();
				document.Open(box);
				SslDataSet one = new SslDataSet();
				document.Fill(one);
				((SslSolidData)one.Shapes[0]).Blocks[0].Density = 2.33e-15;
				two.Shapes.Add(one.Shapes[0]);
			}
			// Kept so the finally block can restore it and later tests don't run under de-DE.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// A comma decimal separator, as on many users' machines.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				string path = Path.Combine(_dir, "two.ssl");
				SslDocument writer = new SslDocument();
				writer.Update(two);
				Assert.True(writer.Save(path));
				SslDocument reader = new SslDocument();
				reader.Open(path);
				SslDataSet read = new SslDataSet();
				reader.Fill(read);
				Assert.Equal(2, read.Shapes.Count);
				// The second box ends at x = 160; under a comma decimal separator this only holds
				// if writing and reading don't follow the current culture.
				Assert.Equal(160, read.Shapes[1].Bounds.Right, 6);
				Assert.All(read.Shapes.Cast<SslSolidData>(), solid => Assert.Equal(2.33e-15, solid.Blocks[0].Density));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void EcpFileSavesAndOpensBackToTheSameDataSet()
		{
			EcpDataSet dataSet = TwoAlignedAnchors();
			string path = Path.Combine(_dir, "dev.ecp");
			string text = SaveAndOpen(dataSet, path, out EcpDataSet loaded);

			Assert.Contains("Device Dname=dev_1", text);
			Assert.Equal(dataSet.DeviceName, loaded.DeviceName);
			Assert.Equal(dataSet.EcpComponents.Count, loaded.EcpComponents.Count);
			for (int i = 0; i < dataSet.EcpComponents.Count; i++)
			{
				EcpComponent a = dataSet.EcpComponents[i], b = loaded.EcpComponents[i];
				Assert.Equal(a.Name, b.Name);
				Assert.Equal(a.ComponentType, b.ComponentType);
				Assert.Equal(a.CadFileName, b.CadFileName);
				// The same orders as SaveAndOpen uses, so both strings are at the scale the file
				// was written in.
				Assert.Equal(a.ComponentParameter.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None),
					b.ComponentParameter.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None));
				Assert.Equal(a.AlignmentInformations.Count, b.AlignmentInformations.Count);
			}
			Assert.Equal(dataSet.JointNodes.Count, loaded.JointNodes.Count);
			// Saving the reopened data gives identical text, so nothing is lost or changed by one
			// save-and-open cycle.
			Assert.Equal(text, SaveAndOpen(loaded, path, out _));
		}

		/// <summary>
		/// Writer and reader use the same orders so values are read back at the scale they were
		/// written. The returned text is from this save; a second call overwrites the same path.
		/// </summary>
		static string SaveAndOpen(EcpDataSet dataSet, string path, out EcpDataSet loaded)
		{
			EcpDocument document = new EcpDocument();
			document.LengthOrder = OrderType.None;
			document.WeightOrder = OrderType.Kilo;
			document.TimeOrder = OrderType.None;
			document.Update(dataSet);
			Assert.True(document.Save(path));
			string text = File.ReadAllText(path);

			EcpDocument reader = new EcpDocument();
			reader.LengthOrder = OrderType.None;
			reader.WeightOrder = OrderType.Kilo;
			reader.TimeOrder = OrderType.None;
			Assert.True(reader.Open(path));
			loaded = new EcpDataSet("EcpDataSet");
			reader.Fill(loaded);
			return text;
		}

		[Fact]
		public void MalformedFilesRaiseTheirFormatErrors()
		{
			string ecp = Path.Combine(_dir, "bad.ecp");
			// A file whose first row is no known keyword fails on Open itself.
			File.WriteAllText(ecp, "Nonsense\n");
			Assert.Throws<EcpFormatErrorException>(() => new EcpDocument().Open(ecp));

			string ssl = Path.Combine(_dir, "bad.ssl");
			// The second corner row is not numeric.
			File.WriteAllText(ssl, "SOLID,8,6,1\n0,0,0\nx,y,z\n");
			Assert.Throws<SslFormatErrorException>(() => new SslDocument().Open(ssl));

			// One material number for a one-block solid is the only BLOCKMATERIAL row that fits.
			ssl = WriteBox(_dir, "badmaterial.ssl", 0, 0, 100, 50, 10);
			// Appended after a valid box, so this row alone causes the error.
			File.AppendAllText(ssl, "BLOCKMATERIAL,1,2\n");
			Assert.Throws<SslFormatErrorException>(() => new SslDocument().Open(ssl));
		}
	}
}
