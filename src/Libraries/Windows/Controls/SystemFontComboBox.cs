using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obmenix.Mems.Libraries.Windows.Controls {
	/// <summary>
	/// システムにインストールされたフォントファミリ名をコンボボックスで選択するコントロールです。
	/// </summary>
	public class SystemFontComboBox : ComboBox {

		#region Fields

		private FontStyle _fontStyle = FontStyle.Regular;

		#endregion

		#region Constructors

		/// <summary>
		/// 新しいインスタンスを初期化する。
		/// </summary>
		public SystemFontComboBox() {
			// Owner drawing shows each name in its own font; only listed names can be chosen.
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;

			foreach ( FontFamily family in FontFamily.Families ) {
				this.Items.Add( family.Name );
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Style the items are drawn in.
		/// </summary>
		public FontStyle FontStyle {
			get { return this._fontStyle; }
			set {
				this._fontStyle = value;
				this.Invalidate();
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

			if ( e.Index < 0 ) {
				return;
			}

			e.DrawBackground();

			string familyName = this.Items[ e.Index ] as string;
			if ( familyName == null ) {
				return;
			}

			// A family that lacks the style is drawn in the control's own font.
			Font itemFont = this.Font;
			using ( FontFamily family = new FontFamily( familyName ) ) {
				if ( family.IsStyleAvailable( this._fontStyle ) ) {
					itemFont = new Font( family, this.Font.Size, this._fontStyle );
				}
			}

			using ( SolidBrush brush = new SolidBrush( e.ForeColor ) ) {
				e.Graphics.DrawString( familyName, itemFont, brush, e.Bounds.X + 2, e.Bounds.Y + 2 );
			}
			if ( itemFont != this.Font ) {
				itemFont.Dispose();
			}

			e.DrawFocusRectangle();
		}

		#endregion

		#endregion
	}
}
