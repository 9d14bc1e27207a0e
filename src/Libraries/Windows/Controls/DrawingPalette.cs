using System.Drawing;

namespace Obmenix.Mems.Libraries.Windows.Controls {
	/// <summary>
	/// Font and colours EcpView draws one kind of label with. A value type, so a copy never
	/// changes the palette it was taken from.
	/// </summary>
	public struct DrawingPalette {

		#region Constructors

		/// <summary>
		/// 新しいインスタンスを初期化する。
		/// </summary>
		public DrawingPalette( string fontFamilyName, int fontSize, FontStyle fontStyle, Color foreColor, Color backColor ) {
			this.FontFamilyName = fontFamilyName;
			this.FontSize = fontSize;
			this.FontStyle = fontStyle;
			this.ForeColor = foreColor;
			this.BackColor = backColor;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Name of an installed font family.
		/// </summary>
		public string FontFamilyName { get; set; }

		/// <summary>
		/// Size in points.
		/// </summary>
		public int FontSize { get; set; }

		public FontStyle FontStyle { get; set; }

		public Color ForeColor { get; set; }

		public Color BackColor { get; set; }

		#endregion
	}
}
