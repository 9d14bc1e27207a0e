/*
 * Round-trip tests for component parameters. A parameter is built by reflection from a name=value
 * string and exported as the only component of an EcpDataSet to an .ssl file. The file is read
 * back, view and rotate/flip are undone, and the type's own converter extracts the parameter
 * again. The parameter is also written as .ecp Parameter text and parsed back. Each result must
 * match the built parameter in every writable non-string property to a relative 1e-6.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Xunit;

namespace ObmenixMems.Tests
{
	public class ConverterRoundTripTests
	{
		// Program units as CadEcpConvForm sets them: µm, kg, s (density kg/µm³, Young's modulus MPa).
		const string Si = "Density=2.33e-15 YoungsModulus=1.69e5";

		/// <summary>
		/// xUnit makes a new instance for every test, so these static unit orders are set again
		/// before each one: lengths in µm, weights in kg, time in s.
		/// </summary>
		public ConverterRoundTripTests()
		{
			DataStateManager.LengthOrder = OrderType.Micro;
			DataStateManager.TimeOrder = OrderType.None;
			DataStateManager.WeightOrder = OrderType.Kilo;
		}

		// Values not held by the solid are set to what extraction gives for them.
		public static TheoryData<EcpComponentType, string> Parameters = new TheoryData<EcpComponentType, string>
		{
			{ EcpComponentType.TwoTerminalComb, "UpperGapWidth=3 LowerGapWidth=5 OverlappedInitialWidth=20 CombLength=50 CombWidth=4 UpperCombThickness=10 LowerCombThickness=8 Length=200 UpperWidth=30 LowerWidth=40 RepeatCombNumber=5 Density=2.33e-15" },
			{ EcpComponentType.Anchor, "Length=100 Width=50 Thickness=10" },
			{ EcpComponentType.BeamSpring, "Length=200 Width=4 Thickness=10 " + Si },
			{ EcpComponentType.OTypeSpring, "Width=100 Length=80 TipWidth=20 HorizontalWidth=10 VerticalWidth=8 UpperJointLength=15 LowerJointLength=12 Thickness=10 " + Si },
			{ EcpComponentType.DoubleFoldedSpring1, "FirstLength=100 FirstWidth=2 SecondLength=30 SecondWidth=5 ThirdLength=20 ForthLength=10 FifthLength=40 Thickness=10 " + Si },
			{ EcpComponentType.DoubleFoldedSpring2, "FirstLength=80 FirstWidth=4 LowerTabLength=10 SecondLength=60 SecondWidth=6 ThirdLength=100 UpperTabLength=12 Thickness=10 " + Si },
			{ EcpComponentType.RigidBodyPlate, "Length=300 Width=200 Thickness=20 Density=2.33e-15" },
			{ EcpComponentType.RigidBodyFrame, "OuterLength=300 OuterWidth=200 InnerLength=200 InnerWidth=100 Thickness=20 Density=2.33e-15" },
			{ EcpComponentType.ElectrostaticParallelMonotony, "Width=100 Length=200 UpperThickness=5 LowerThickness=3 GapWidth=2 Density=2.33e-15" },
			{ EcpComponentType.PiezoelectricDrivingBeam, "Length=300 Width=50 FirstLayerThickness=2 SecondLayerThickness=10 FirstLayerYoungsModulus=7e4 SecondLayerYoungsModulus=1.69e5 FirstLayerDensity=7.5e-15 SecondLayerDensity=2.33e-15" },
			{ EcpComponentType.MagneticDrivingBeam, "CantileverLength=300 CantileverWidth=40 CantileverHeight=20 CantileverFirstLayerThickness=2 CantileverSecondLayerThickness=10 CoilWidth=60 CoilLength=80 CoilLineWidth=4 CoilLineThickness=1 CoilFirstLength=10 CoilSecondLength=20 CoilThirdLength=30 CoilFrontPosition=218 FirstLayerDensity=8.9e-15 FirstLayerYoungsModulus=2e5 SecondLayerDensity=2.33e-15 SecondLayerYoungsModulus=1.69e5" },
			{ EcpComponentType.AcousticActuator, "FrameWidth=200 FrameDepth=200 HoleLength=100 DiagramRadius=50 DiagramThickness=2 ElectrodeGap=3 DiagramDensity=2.33e-15 DiagramPoissonsRatio=0.28 DiagramYoungsModulus=1.69e5" },
			{ EcpComponentType.AcousticChannel, "FrameWidth=100 FrameDepth=60 ChannelRegionWidth=50 ChannelRegionDepth=30 ChannelLength=500 ChannelRadius=5" },
			{ EcpComponentType.AcousticContainer, "FrameWidth=200 FrameDepth=100 CaveLength=300 CaveWidth=150 CaveDepth=60" },
			{ EcpComponentType.AcousticPipe, "FrameWidth=100 FrameDepth=100 PipeLength=500 PipeRadius=20" },
		};

		[Theory]
		[MemberData(nameof(Parameters))]
		public void ExportedSolidExtractsToTheSameParameter(EcpComponentType type, string values)
		{
			// Build looks up each name of the row with GetProperty, so the names must equal public
			// property names of the parameter class.
			EcpComponentParameter parameter = Build(type, values);
			AssertSameValues("ssl", parameter, RoundTrip(type, parameter, GeometricRotateFlipType.RotateNoneFlipNone, ViewDirection.XY));

			// The .ecp path skips geometry and exercises only ToOrderString and Parse.
			AssertSameValues("ecp", parameter, ThroughEcpLine(parameter, "="));
			// A hand-edited line may have spaces beside '='.
			AssertSameValues("ecp, spaced", parameter, ThroughEcpLine(parameter, " = "));
		}

		[Fact]
		public void PiezoelectricConstantSurvivesTheEcpLine()
		{
			EcpComponentType type = EcpComponentType.PiezoelectricDrivingBeam;
			// Appending to the table row works because Build splits on spaces, so the extra pair
			// sets one more property. The negative value checks that the sign survives.
			EcpComponentParameter parameter = Build(type, (string)Parameters.Single(row => (EcpComponentType)row[0] == type)[1] + " PiezoelectricConstant=-2e-11");
			AssertSameValues("ecp", parameter, ThroughEcpLine(parameter, "="));
		}

		// The parameter as an .ecp Parameter line (EcpDocument; CadEcpConvForm saves in m, kg, s).
		static EcpComponentParameter ThroughEcpLine(EcpComponentParameter parameter, string equals)
		{
			MethodInfo parse = parameter.GetType().GetMethod("Parse");
			// m, kg and s: None for length and time, Kilo for weight.
			object[] orders = { OrderType.None, OrderType.Kilo, OrderType.None };
			// ToOrderString's ", " separators become single spaces, and every '=' becomes the
			// given equals text.
			object[] args = new object[] { parameter.ToOrderString(OrderType.None, OrderType.Kilo, OrderType.None).Replace(", ", " ").Replace("=", equals) }
				.Concat(orders.Take(parse.GetParameters().Length - 1)).ToArray();
			return (EcpComponentParameter)parse.Invoke(null, args);
		}

		[Theory]
		[InlineData(EcpComponentType.TwoTerminalComb, GeometricRotateFlipType.Rotate90FlipY, ViewDirection.XY)]
		[InlineData(EcpComponentType.PiezoelectricDrivingBeam, GeometricRotateFlipType.RotateNoneFlipX, ViewDirection.YZ)]
		public void RotatedOrSideViewExportExtractsToTheSameParameter(EcpComponentType type, GeometricRotateFlipType rotateFlip, ViewDirection view)
		{
			EcpComponentParameter parameter = Build(type, (string)Parameters.Single(row => (EcpComponentType)row[0] == type)[1]);
			AssertSameValues("ssl", parameter, RoundTrip(type, parameter, rotateFlip, view));
		}

		static EcpComponentParameter Build(EcpComponentType type, string values)
		{
			EcpComponentParameter parameter = (EcpComponentParameter)Activator.CreateInstance(
				typeof(EcpComponentParameter).Assembly.GetTypes().Single(t => t.Name == "Ecp" + type + "Parameter"));
			foreach (string[] pair in values.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Split('=')))
			{
				PropertyInfo property = parameter.GetType().GetProperty(pair[0]);
				// Each value parses as a double and is converted to the property's type, so an int
				// property receives 5.0 as 5.
				property.SetValue(parameter, Convert.ChangeType(double.Parse(pair[1]), property.PropertyType));
			}
			parameter.UpdateBounds();
			return parameter;
		}

		// ExportCadFile: one component of the data set to its own .ssl file.
		static EcpComponentParameter RoundTrip(EcpComponentType type, EcpComponentParameter parameter,
			GeometricRotateFlipType rotateFlip, ViewDirection view)
		{
			EcpDataSet ecpDataSet = new EcpDataSet();
			ecpDataSet.ViewDirection = view;
			EcpComponent component = new EcpComponent("c1");
			component.ComponentParameter = parameter;
			component.RotateFlipType = rotateFlip;
			ecpDataSet.EcpComponents.Add(component);
			SslDataSet cadDataSet = (SslDataSet)new SslDataConverter().ConvertFrom(ecpDataSet);
			SslDataSet compSolidData = new SslDataSet();
			// Only the first shape the converter made goes into the file.
			compSolidData.Shapes.Add(cadDataSet.Shapes[0]);
			SslDocument document = new SslDocument();
			document.Update(compSolidData);
			string path = Path.GetTempFileName();
			document.Save(path);
			return ExtractFile(type, path, rotateFlip, view);
		}

		// ExtractParameter: open, undo view and rotate/flip, convert with the type's converter.
		static EcpComponentParameter ExtractFile(EcpComponentType type, string path, GeometricRotateFlipType rotateFlip, ViewDirection view)
		{
			SslDocument sslDoc = new SslDocument();
			sslDoc.Open(path);
			// The file is deleted right after Open, so no temporary file remains even when a later
			// assertion fails.
			File.Delete(path);
			SslDataSet cadDataSet = new SslDataSet();
			sslDoc.Fill(cadDataSet);
			SslDataSet correctDataSet = new SslDataSet();
			foreach (SslShapeData shape in cadDataSet.Shapes)
			{
				// Copied so the shape read from the file stays unchanged while its vertices are
				// replaced.
				SslShapeData shapeData = shape.Copy();
				Vector3d[] transformed = shapeData.Vertices.Cast<Vector3d>().Select(v =>
					Vector3d.RotateFlip(Vector3d.TransformViewDirection(v, view, false), rotateFlip, true)).ToArray();
				shapeData.Vertices.Clear();
				shapeData.Vertices.AddRange(transformed);
				correctDataSet.Shapes.Add(shapeData);
			}
			// The converter is chosen by component type, and only the first component of its
			// result is compared.
			EcpDataSet extracted = (EcpDataSet)EcpDataConverter.GetDataConverterFromType(type).ConvertFrom(correctDataSet);
			Assert.NotNull(extracted);
			return extracted.EcpComponents[0].ComponentParameter;
		}

		static void AssertSameValues(string path, EcpComponentParameter expected, EcpComponentParameter actual)
		{
			Assert.NotNull(actual);
			foreach (PropertyInfo property in expected.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType != typeof(string)))
			{
				double e = Convert.ToDouble(property.GetValue(expected)), a = Convert.ToDouble(property.GetValue(actual));
				// Relative tolerance: for e = 200, a may differ by at most 0.0002; when e is 0 the
				// values must be exactly equal. path only labels the failure message.
				Assert.True(Math.Abs(e - a) <= 1e-6 * Math.Abs(e), path + " " + property.Name + ": expected " + e + ", got " + a);
			}
		}
	}
}
