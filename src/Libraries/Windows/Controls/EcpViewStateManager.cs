/*
 * Holds the drawing settings of an .ecp view: scale, grid step and region, view plane, and three
 * DrawingPalette values for component, alignment and joint-node labels. Each setter stores its
 * value and then raises Changed. Copy takes every value of another instance before raising Changed
 * once, so a listener sees the complete new state. The palettes are struct fields, so the
 * per-label setters change a palette in place, while the palette getters hand out copies.
 */
using System;
using System.Drawing;

using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;

namespace Obmenix.Mems.Libraries.Windows.Controls {
	/// <summary>
	/// EcpView の描画状態（フォント、色、グリッド、拡大率、視点）を保持するクラス。
	/// Every setter raises Changed, so a view using this state rebuilds its drawing.
	/// </summary>
	public class EcpViewStateManager {

		#region Fields

		private float _viewScale = 0.0f;
		private double _gridWidth = 10.0;
		private bool _enableGridRegion = false;
		private BoundingBox2d _gridRegion = new BoundingBox2d( -1000.0, -1000.0, 2000.0, 2000.0 );
		private ViewDirection _viewDirection = ViewDirection.XY;
		/// <summary>
		/// Held as fields so the setters below can assign members of the stored struct directly.
		/// Assigning a member of a struct returned by a property does not compile.
		/// </summary>
		private DrawingPalette _ecpComponentPalette;
		private DrawingPalette _alignmentInfoPalette;
		private DrawingPalette _jointNodeInfoPalette;

		#endregion

		#region Constructors

		/// <summary>
		/// 新しいインスタンスを既定値で初期化する。
		/// </summary>
		public EcpViewStateManager() {
			// All three palettes share the generic sans-serif family. Component labels are 12 pt
			// on light sky blue; alignment and joint-node labels are 10 pt on red and green. All
			// three use white text.
			string fontFamilyName = FontFamily.GenericSansSerif.Name;
			this._ecpComponentPalette = new DrawingPalette( fontFamilyName, 12, FontStyle.Regular, Color.White, Color.LightSkyBlue );
			this._alignmentInfoPalette = new DrawingPalette( fontFamilyName, 10, FontStyle.Regular, Color.White, Color.Red );
			this._jointNodeInfoPalette = new DrawingPalette( fontFamilyName, 10, FontStyle.Regular, Color.White, Color.Green );
		}

		#endregion

		#region Events

		/// <summary>
		/// 描画状態が変更されたときに発生する。
		/// </summary>
		public event EventHandler Changed;

		#endregion

		#region Methods

		/// <summary>
		/// Takes every value of source; the palettes are copied by value.
		/// </summary>
		public void Copy( EcpViewStateManager source ) {
			// source must not be null, or this first read throws NullReferenceException. Handlers
			// subscribed to source's Changed are not taken over.
			this._viewScale = source._viewScale;
			this._gridWidth = source._gridWidth;
			this._enableGridRegion = source._enableGridRegion;
			this._gridRegion = source._gridRegion;
			this._viewDirection = source._viewDirection;
			this._ecpComponentPalette = source._ecpComponentPalette;
			this._alignmentInfoPalette = source._alignmentInfoPalette;
			this._jointNodeInfoPalette = source._jointNodeInfoPalette;
			// Raised once, after all fields are set, rather than once per value as the setters do.
			this.OnChanged();
		}

		private void OnChanged() {
			// Changed is null while nothing is subscribed, so this check keeps an unobserved
			// instance from throwing.
			if ( this.Changed != null ) {
				this.Changed( this, EventArgs.Empty );
			}
		}

		#endregion

		#region Properties

		public float ViewScale {
			get { return this._viewScale; }
			// No setter compares with the old value, so assigning the same value still raises
			// Changed.
			set {
				this._viewScale = value;
				this.OnChanged();
			}
		}

		/// <summary>
		/// Grid step in µm.
		/// </summary>
		public double GridWidth {
			get { return this._gridWidth; }
			set {
				this._gridWidth = value;
				this.OnChanged();
			}
		}

		public bool EnableGridRegion {
			get { return this._enableGridRegion; }
			set {
				this._enableGridRegion = value;
				this.OnChanged();
			}
		}

		/// <summary>
		/// Region the grid is drawn in while EnableGridRegion is true.
		/// </summary>
		public BoundingBox2d GridRegion {
			get { return this._gridRegion; }
			set {
				this._gridRegion = value;
				this.OnChanged();
			}
		}

		public ViewDirection ViewDirection {
			get { return this._viewDirection; }
			set {
				this._viewDirection = value;
				this.OnChanged();
			}
		}

		public DrawingPalette EcpComponentPalette {
			// Returns a copy; changing its members neither alters this state nor raises Changed.
			// Use the per-label properties below for that.
			get { return this._ecpComponentPalette; }
		}

		public DrawingPalette AlignmentInfoPalette {
			get { return this._alignmentInfoPalette; }
		}

		public DrawingPalette JointNodeInfoPalette {
			get { return this._jointNodeInfoPalette; }
		}

		#region EcpComponent
		public string EcpComponentFontFamilyName {
			get { return this._ecpComponentPalette.FontFamilyName; }
			set {
				// Changes the field's own palette in place; the other palette setters work the
				// same way for their label kind.
				this._ecpComponentPalette.FontFamilyName = value;
				this.OnChanged();
			}
		}

		public int EcpComponentFontSize {
			get { return this._ecpComponentPalette.FontSize; }
			set {
				this._ecpComponentPalette.FontSize = value;
				this.OnChanged();
			}
		}

		public FontStyle EcpComponentFontStyle {
			get { return this._ecpComponentPalette.FontStyle; }
			set {
				this._ecpComponentPalette.FontStyle = value;
				this.OnChanged();
			}
		}

		public Color EcpComponentForeColor {
			get { return this._ecpComponentPalette.ForeColor; }
			set {
				this._ecpComponentPalette.ForeColor = value;
				this.OnChanged();
			}
		}

		public Color EcpComponentBackColor {
			get { return this._ecpComponentPalette.BackColor; }
			set {
				this._ecpComponentPalette.BackColor = value;
				this.OnChanged();
			}
		}

		#endregion

		#region Alignment
		public string AlignmentFontFamilyName {
			get { return this._alignmentInfoPalette.FontFamilyName; }
			set {
				this._alignmentInfoPalette.FontFamilyName = value;
				this.OnChanged();
			}
		}

		public int AlignmentFontSize {
			get { return this._alignmentInfoPalette.FontSize; }
			set {
				this._alignmentInfoPalette.FontSize = value;
				this.OnChanged();
			}
		}

		public FontStyle AlignmentFontStyle {
			get { return this._alignmentInfoPalette.FontStyle; }
			set {
				this._alignmentInfoPalette.FontStyle = value;
				this.OnChanged();
			}
		}

		public Color AlignmentForeColor {
			get { return this._alignmentInfoPalette.ForeColor; }
			set {
				this._alignmentInfoPalette.ForeColor = value;
				this.OnChanged();
			}
		}

		public Color AlignmentBackColor {
			get { return this._alignmentInfoPalette.BackColor; }
			set {
				this._alignmentInfoPalette.BackColor = value;
				this.OnChanged();
			}
		}

		#endregion

		#region JointNode
		public string JointNodeFontFamilyName {
			get { return this._jointNodeInfoPalette.FontFamilyName; }
			set {
				this._jointNodeInfoPalette.FontFamilyName = value;
				this.OnChanged();
			}
		}

		public int JointNodeFontSize {
			get { return this._jointNodeInfoPalette.FontSize; }
			set {
				this._jointNodeInfoPalette.FontSize = value;
				this.OnChanged();
			}
		}

		public FontStyle JointNodeFontStyle {
			get { return this._jointNodeInfoPalette.FontStyle; }
			set {
				this._jointNodeInfoPalette.FontStyle = value;
				this.OnChanged();
			}
		}

		public Color JointNodeForeColor {
			get { return this._jointNodeInfoPalette.ForeColor; }
			set {
				this._jointNodeInfoPalette.ForeColor = value;
				this.OnChanged();
			}
		}

		public Color JointNodeBackColor {
			get { return this._jointNodeInfoPalette.BackColor; }
			set {
				this._jointNodeInfoPalette.BackColor = value;
				this.OnChanged();
			}
		}

		#endregion

		#endregion
	}
}
