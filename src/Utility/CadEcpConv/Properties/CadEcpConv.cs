/*
 * Exposes the converter's read-only application settings: material constants and the text symbols
 * for component types and rotate/flip kinds. One shared instance is reached through Default. Each
 * property looks up its value in the base class indexer under its own name and casts it to the
 * declared type. The DefaultSettingValue string is used when the .config file gives no value, and
 * none of the properties has a setter.
 */
using System.Configuration;

namespace Obmenix.Mems.Utility.CadEcpConv.Properties
{
	/// <summary>
	/// 環境情報Settings: read from the program's .config file (applicationSettings); the
	/// defaults below are used where the file holds no value.
	/// </summary>
	internal sealed class CadEcpConv : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so its settings can be read from several threads. The
		/// static readonly field is initialized once, before the type is first used.
		/// </summary>
		private static readonly CadEcpConv _default =
			(CadEcpConv)ApplicationSettingsBase.Synchronized(new CadEcpConv());

		public static CadEcpConv Default
		{
			get{return _default;}
		}

		/// <summary>
		/// The test file's Si string uses the same density 2.33e-15 and Young's modulus 1.69e5. It
		/// gives them in kg/µm³ and MPa, with µm, kg and s as program units.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("2.33E-15")]
		public double Density
		{
			// The key must equal the property name: ApplicationSettingsBase finds settings by
			// property name and throws SettingsPropertyNotFoundException for an unknown key.
			get{return (double)this["Density"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("0.22")]
		public double PoissonsRatio
		{
			get{return (double)this["PoissonsRatio"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("169000")]
		public double YoungsModulus
		{
			get{return (double)this["YoungsModulus"];}
		}

		/// <summary>
		/// Fifteen component-kind symbols follow. Each default is a short text that a .config file
		/// can replace, and all fifteen default texts are different.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("Comb")]
		public string ComponentTypeSymbol_Comb
		{
			get{return (string)this["ComponentTypeSymbol_Comb"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Anchor")]
		public string ComponentTypeSymbol_Anchor
		{
			get{return (string)this["ComponentTypeSymbol_Anchor"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Beam")]
		public string ComponentTypeSymbol_Beam
		{
			get{return (string)this["ComponentTypeSymbol_Beam"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Oshape")]
		public string ComponentTypeSymbol_Oshape
		{
			get{return (string)this["ComponentTypeSymbol_Oshape"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Df1")]
		public string ComponentTypeSymbol_Df1
		{
			get{return (string)this["ComponentTypeSymbol_Df1"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Df2")]
		public string ComponentTypeSymbol_Df2
		{
			get{return (string)this["ComponentTypeSymbol_Df2"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Mass")]
		public string ComponentTypeSymbol_Mass
		{
			get{return (string)this["ComponentTypeSymbol_Mass"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Mframe")]
		public string ComponentTypeSymbol_Mframe
		{
			get{return (string)this["ComponentTypeSymbol_Mframe"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Eplate")]
		public string ComponentTypeSymbol_Eplate
		{
			get{return (string)this["ComponentTypeSymbol_Eplate"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Pbeam")]
		public string ComponentTypeSymbol_Pbeam
		{
			get{return (string)this["ComponentTypeSymbol_Pbeam"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Mag")]
		public string ComponentTypeSymbol_Mag
		{
			get{return (string)this["ComponentTypeSymbol_Mag"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Acplate")]
		public string ComponentTypeSymbol_Acplate
		{
			get{return (string)this["ComponentTypeSymbol_Acplate"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Acchan")]
		public string ComponentTypeSymbol_Acchan
		{
			get{return (string)this["ComponentTypeSymbol_Acchan"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Accont")]
		public string ComponentTypeSymbol_Accont
		{
			get{return (string)this["ComponentTypeSymbol_Accont"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("Acpipe")]
		public string ComponentTypeSymbol_Acpipe
		{
			get{return (string)this["ComponentTypeSymbol_Acpipe"];}
		}

		/// <summary>
		/// Seven rotate/flip symbols follow; their defaults CCW90, CW90, R180, FX, FY, CCW90FX and
		/// CCW90FY are all distinct.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("CCW90")]
		public string RotateFlipTypeSymbol_CCW90
		{
			get{return (string)this["RotateFlipTypeSymbol_CCW90"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("CW90")]
		public string RotateFlipTypeSymbol_CW90
		{
			get{return (string)this["RotateFlipTypeSymbol_CW90"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("R180")]
		public string RotateFlipTypeSymbol_Rotate180FlipNone
		{
			get{return (string)this["RotateFlipTypeSymbol_Rotate180FlipNone"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("FX")]
		public string RotateFlipTypeSymbol_RotateNoneFlipX
		{
			get{return (string)this["RotateFlipTypeSymbol_RotateNoneFlipX"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("FY")]
		public string RotateFlipTypeSymbol_RotateNoneFlipY
		{
			get{return (string)this["RotateFlipTypeSymbol_RotateNoneFlipY"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("CCW90FX")]
		public string RotateFlipTypeSymbol_CCW90FlipX
		{
			get{return (string)this["RotateFlipTypeSymbol_CCW90FlipX"];}
		}

		[ApplicationScopedSetting, DefaultSettingValue("CCW90FY")]
		public string RotateFlipTypeSymbol_CCW90FlipY
		{
			get{return (string)this["RotateFlipTypeSymbol_CCW90FlipY"];}
		}
	}
}
