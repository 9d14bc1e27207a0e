using System;using System.Collections;using Obmenix.Mems.Libraries.Geometry.Geometry3D;using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;namespace Obmenix.Mems.Libraries.Data.Ecp { public
 sealed partial class EcpDoubleFoldedSpring2DataConverter :
 EcpDoubleFoldedSpringDataConverter { public override int[]
 ConvertibleNumberOfSslBlocks { get { return new int[] { 1 }; } } }}
