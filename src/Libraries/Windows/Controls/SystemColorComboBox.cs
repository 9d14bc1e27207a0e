/*
 * Lists every KnownColor value as a Color item in an owner-drawn drop-down list, and draws each
 * item itself as a colour swatch followed by its name in bold. The constructor fills Items once,
 * and OnDrawItem reads the Color back from Items by index on each paint, so drawing depends on the
 * items being Color values. KnownColorCount reports how many values the constructor iterates over.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Obmenix.Mems.Libraries.Windows.Controls {
	/// <summary>
	/// 線が丸める位置を示す。
	/// </summary>
	public enum RoundAnchor {
		/// <summary>
		/// 左上。
		/// </summary>
		UpperLeft = 0,

		/// <summary>
		/// 右上。
		/// </summary>
		UpperRight,

		/// <summary>
		/// 左下。
		/// </summary>
		LowerLeft,

		/// <summary>
		/// 右下。
		/// </summary>
		LowerRight,

		/// <summary>
		/// なし。
		/// </summary>
		None
	}


	/// <summary>
	/// システムに設定可能な色をコンボボックスで選択するコントロールです。
	/// </summary>
	public class SystemColorComboBox : ComboBox {

		#region Constructors

		/// <summary>
		/// 新しいインスタンスを初期化する。
		/// </summary>
		public SystemColorComboBox() {
			// OwnerDrawFixed makes the base control raise OnDrawItem for every item at one fixed
			// height, so the drawing below replaces the default text; DropDownList stops the user
			// from typing a value.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;

			Array knownColors = Enum.GetValues( typeof( KnownColor ) );
			if ( knownColors == null || knownColors.Length == 0 ) {
				throw new InvalidOperationException();
			}

			foreach ( KnownColor color in knownColors ) {
				this.Items.Add( Color.FromKnownColor( color ) );
			}

		}

		#endregion

		#region Properties

		/// <summary>
		/// Counts the KnownColor values on each call, which is the number of items the constructor
		/// adds.
		/// </summary>
		public static int KnownColorCount {
			get {
				Array knownColors = Enum.GetValues( typeof( KnownColor ) );
				return knownColors.Length;
			}
		}

		#endregion

		#region Methods

		#region Override

		/// <summary>
		/// 項目が描画されるたびに発生させる。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem( DrawItemEventArgs e ) {
			base.OnDrawItem( e );

			// The control passes index -1 when there is no item to draw, such as an empty
			// selection, and Items[-1] would throw.
			if ( e.Index < 0 ) {
				return;
			}

			e.DrawBackground();

			Object item = this.Items[ e.Index ];
			// Items of any other type get only the background, because the swatch and name need
			// the Color unboxed below.
			if ( item.GetType() != typeof( Color ) ) {
				return;
			}

			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;

			Color itemColor = (Color)item;
			KnownColor knonwColor = itemColor.ToKnownColor();
			string colorName = string.Empty;
			// ToKnownColor returns 0 for a colour not created from a known colour, and such items
			// are shown with the custom label.
			if ( knonwColor != 0 ) {
				colorName = knonwColor.ToString();
			} else {
				colorName = "カスタム";
			}

			// 色のサンプルを表示する。
			Rectangle sampleRect = r;
			// Insets the swatch by 2 pixels and fixes its width at 30; for bounds (0,0,200,16) it
			// becomes (2,2,30,12).
			sampleRect.Offset( 2, 2 );
			sampleRect.Size = new Size( 30, sampleRect.Height - 4 );

			if ( ( e.State & DrawItemState.Selected ) != 0 ) {
				using ( SolidBrush sampleBrush = new SolidBrush( itemColor ) ) {
					g.FillRectangle( sampleBrush, sampleRect );
				}
			} else {
				using ( LinearGradientBrush sampleBrush = new LinearGradientBrush( sampleRect,
					Color.FromArgb( 150, itemColor ),
					itemColor,
					LinearGradientMode.ForwardDiagonal ) ) {
					g.FillRectangle( sampleBrush, sampleRect );
				}
			}
			g.DrawRectangle( Pens.Black, sampleRect );

			// 色の名前を表示する。
			PointF point = new PointF( sampleRect.Right + 5, r.Y + 2 );
			// The bold font is built from the control's font on every draw and disposed at block
			// end; the name starts 5 pixels right of the swatch, and its measured size bounds the
			// gradient brush.
			using ( Font boldFont = new Font( this.Font, FontStyle.Bold ) ) {
				RectangleF strRect = new RectangleF( point, g.MeasureString( colorName, boldFont ) );
				if ( ( e.State & DrawItemState.Selected ) != 0 ) {
					g.DrawString( colorName, boldFont, Brushes.Black, point );
				} else {
					using ( LinearGradientBrush backBrush = new LinearGradientBrush( strRect,
						Color.FromArgb( 150, Color.Black ),
						Color.Black,
						LinearGradientMode.ForwardDiagonal ) ) {
						g.DrawString( colorName, boldFont, backBrush, point );
					}
				}
			}

			e.DrawFocusRectangle();
		}

		#endregion

		#endregion
	}
}
