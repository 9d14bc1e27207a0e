/***************************************************************************************************
  EcpView.cs
***************************************************************************************************/
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;
using Obmenix.Mems.Libraries.Data.Ssl;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

#endregion

namespace Obmenix.Mems.Libraries.Windows.Controls
{
    /// <summary>
    /// ECPビュークラス。
    /// </summary>
    public class EcpView : PictureBox
    {
        #region EcpComponentDrawData
        /// <summary>
        /// EcpComponentに別名を表示するクラス。
        /// </summary>
        public class SymbolDrawData
        {
            // 文字列
            public int _number = -1;
            // 図形データの描画位置
            public PointF _location = PointF.Empty;
            // 図形データの描画サイズ
            public SizeF _size = SizeF.Empty;
            // 図形データの描画位置にある文字列の媒介あたりの描画位置
            public PointF _numberLocation = PointF.Empty;

            #region コンストラクタ
            /// <summary>
            /// 各データメンバをデフォルト値で初期化します。
            /// </summary>
            protected SymbolDrawData() { }

            /// <summary>
            /// 指定した数値およびデータメンバをデフォルト値で初期化します。
            /// </summary>
            /// <param name="number">内部文字列を示す数値。</param>
            /// <param name="location">描画の中心位置。</param>
            /// <param name="numberLocation">描画位置の数値がある座標。</param>
            public SymbolDrawData(int number, PointF location, SizeF size, PointF numberLocation)
            {
                // The two symbol builders in UpdateComponentDrawLocations pass a zero or empty
                // size here; DrawAlignmentNumber and DrawJointNodeNumber overwrite Size with the
                // measured square text size at paint time, so Bounds has a real extent only after
                // a paint.
                _number = number;
                _location = location;
                _size = size;
                _numberLocation = numberLocation;
            }
            /// <summary>
            /// 指定した数値、境界、および描画座標で初期化します。
            /// </summary>
            /// <param name="number">描画文字列の数値。</param>
            /// <param name="bounds">数値の描画領域。</param>
            /// <param name="numberLocation">数値の描画位置。</param>
            public SymbolDrawData(int number, RectangleF bounds, PointF numberLocation)
                : this(number, bounds.Location, bounds.Size, numberLocation) { }
            #endregion

            #region プロパティ
            /// <summary>
            /// 描画の境界領域を取得します。
            /// </summary>
            public RectangleF Bounds { get { return new RectangleF(_location, _size); } }
            /// <summary>
            /// 描画位置を取得または設定します。
            /// </summary>
            public PointF Location { get { return _location; } set { _location = value; } }
            /// <summary>
            /// 描画する数値を取得または設定します。
            /// </summary>
            public int Number { get { return _number; } set { _number = value; } }
            /// <summary>
            /// 描画位置の数値があるの座標を取得または設定します。
            /// </summary>
            public PointF NumberLocation { get { return _numberLocation; } set { _numberLocation = value; } }
            /// <summary>
            /// 描画サイズを取得または設定します。
            /// </summary>
            public SizeF Size { get { return _size; } set { _size = value; } }
            #endregion
        }

        /// <summary>
        /// EcpComponentの描画に必要な情報を有するクラス。
        /// </summary>
        public class EcpComponentDrawData : IDisposable
        {
            // 中間描画用データパス
            protected GraphicsPath _path;
            // 接続番号データコレクション
            protected List<SymbolDrawData> _alignmentNumberSymbols;
            // 節点番号データコレクション
            protected List<SymbolDrawData> _jointNodeNumberSymbols;
            // コンポーネントのタイプ
            protected EcpComponentType _componentType = EcpComponentType.None;
            // コンポーネント名
            protected string _componentName = string.Empty;
            // 描画時での表示領域
            protected RectangleF _bounds = RectangleF.Empty;
            // Disposeを行ったかどうかを判断するフラグ。
            protected bool _disposed = false;

            #region コンストラクタ
            /// <summary>
            /// パラメータで指定されたコンポーネントタイプで初期化します。
            /// </summary>
            /// <param name="componentType">コンポーネントタイプ。</param>
            public EcpComponentDrawData(EcpComponentType componentType, string componentName)
            {
                // The new instance owns a fresh GraphicsPath and two empty symbol lists;
                // UpdateComponentDrawPath fills the path and UpdateComponentDrawLocations fills
                // the lists after construction.
                _componentType = componentType;
                _componentName = componentName;
                _path = new GraphicsPath();
                _alignmentNumberSymbols = new List<SymbolDrawData>();
                _jointNodeNumberSymbols = new List<SymbolDrawData>();
            }
            #endregion

            #region メソッド
            /// <summary>
            /// オブジェクトが使用しているリソースを解放します。
            /// </summary>
            public void Dispose()
            {
                // Only the GraphicsPath wraps a GDI+ resource here; the symbol lists are plain
                // managed objects and need no release.
                this.Dispose(true);
            }
            /// <summary>
            /// オブジェクトが使用しているリソースを解放します。
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    // disposing is true only when called through the public Dispose; a call with
                    // false leaves the path untouched.
                    if (disposing)
                    {
                        // Once released, the path returned by ShapesPath can no longer be drawn or
                        // measured, so code holding that reference must not use it after the
                        // owning entry is disposed.
                        _path.Dispose();
                    }
                }
            }
            #endregion

            #region プロパティ
            /// <summary>
            /// 描画時に取るバウンディングボックスを取得または設定します。
            /// </summary>
            public RectangleF Bounds
            { get { return _bounds; } set { _bounds = value; } }
            /// <summary>
            /// コンポーネントの名称を取得または設定します。
            /// </summary>
            public string ComponentName
            { get { return _componentName; } set { _componentName = value; } }
            /// <summary>
            /// コンポーネントのタイプを取得または設定します。
            /// </summary>
            public EcpComponentType ComponentType
            { get { return _componentType; } set { _componentType = value; } }
            /// <summary>
            /// 接続番号の描画用文字列リソースを取得します。
            /// </summary>
            public List<SymbolDrawData> AlignmentNumberSymbols
            { get { return _alignmentNumberSymbols; } }
            /// <summary>
            /// 節点番号の描画用文字列リソースを取得します。
            /// </summary>
            public List<SymbolDrawData> JointNodeNumberSymbols
            { get { return _jointNodeNumberSymbols; } }
            /// <summary>
            /// コンポーネントを形成する図形のパスコレクションを取得します。
            /// </summary>
            public GraphicsPath ShapesPath
            { get { return _path; } }
            #endregion
        }
        #endregion

        #region EcpViewフィールド
        /// <summary>
        /// ECPデータの参照を保持するフィールド。
        /// </summary>
        protected EcpDataSet _ecpDataSet = null;
        /// <summary>
        /// 3Dショットデータの参照をキャッシュするフィールド。
        /// </summary>
        protected SslDataSet _sslDataSet;
        /// <summary>
        /// 情報描画の有効データ群を保持する変数。
        /// </summary>
        protected EcpViewStateManager _viewStates = null;
        /// <summary>
        /// 指定位置にあるECOPコンポーネントのインデックス。
        /// </summary>
        protected int _hitIndex = -1;
        /// <summary>
        /// 描画用情報を保持するフィールド。
        /// </summary>
        protected List<EcpComponentDrawData> _drawDataList;
        /// <summary>
        /// データ描画情報の描画情報を変更中であるかどうかをチェックするフィールド。
        /// </summary>
        protected bool _lockDrawData = false;

        // マウスドラッグ時のビュー点
        protected PointF _clickPosition = PointF.Empty;
        // マウスドラッグ方向ベクトル
        protected Vector2d _baseVector = Vector2d.Zero;

        // マウスドラッグ中であるかどうかを示すフィールド。
        protected bool _isDragging = false;
        // 移動
        protected bool _isMoveMode = false;
        /// <summary>
        /// Holds the state of a Shift-drag move between OnMouseDown and OnMouseUp: the list index,
        /// the shape path shifted so its bounds start at 0,0, the old and new window top-left
        /// corners, the size and the corner to snap. DrawComponent and DrawGridCorner read it while
        /// _isMoveMode is true.
        /// </summary>
        protected MovingComponentData _moveData = null;
        /// <summary>
        /// While false, DrawComponent still shows the name of the component under the mouse, so the
        /// user can identify one component without turning names on for all.
        /// </summary>
        protected bool _enabledComponentName = true;
        /// <summary>
        /// Set through VisibleAlignmentNumber; DrawComponent checks it before calling
        /// DrawAlignmentNumber for each entry.
        /// </summary>
        protected bool _enabledAlignmentNumber = true;
        /// <summary>
        /// Set through VisibleJointNodeNumber; DrawComponent checks it before calling
        /// DrawJointNodeNumber for each entry.
        /// </summary>
        protected bool _enabledJointNodeNumber = true;
        /// <summary>
        /// Set through VisibleOrigin; OnPaint checks it before calling DrawOrigin.
        /// </summary>
        protected bool _enabledOrigin = true;
        /// <summary>
        /// Besides showing the grid dots in OnPaint, this flag turns on the corner marker while
        /// dragging and the snapping in OnMouseUp, so with the grid hidden a moved component keeps
        /// its exact dropped position.
        /// </summary>
        protected bool _enabledGrid = true;

        // ドラッグ時の前のカーソル
        protected Cursor _prevCursor = null;
        /// <summary>
        /// Object-space extent used by ToWindowPosition and ToObjectPosition to fit the drawing
        /// into the control. It is recomputed only when UpdateComponentDrawData receives true,
        /// which happens in the DataResources setter, so panning, zooming and resizing keep the
        /// same reference box.
        /// </summary>
        protected BoundingBox2d _objMinMax = BoundingBox2d.Empty;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 各フィールドを既定値で初期化します。
        /// </summary>
        public EcpView()
        {
            // 情報描画の有効データ群
            _viewStates = new EcpViewStateManager();

            // 描画用情報
            _drawDataList = new List<EcpComponentDrawData>();

            // 移動
            _moveData = new MovingComponentData();

            // 描画状態が更新されたときのイベント関数連結
            _viewStates.Changed += OnViewStatesChanged;
        }
        #endregion

        #region 描画メンバ
        /// <summary>
        /// 描画に使用するコンポーネント毎の描画データを削除する。
        /// </summary>
        public void ClearComponentDrawData()
        {
            // The count is read once; the loop only disposes entries and never changes the list,
            // so the cached count stays valid until Clear runs.
            int iSize = _drawDataList.Count;

            // EcpComponentの描画状態
            EcpComponentDrawData comDrawData = null;

            for (int i = 0; i < iSize; ++i)
            {
                comDrawData = _drawDataList[i];
                // Null entries are tolerated here and in DrawComponent, although
                // UpdateComponentDrawData stores only newly built instances.
                if (comDrawData != null)
                {
                    // Disposing before clearing releases each entry's GraphicsPath; Clear alone
                    // would only drop the references.
                    comDrawData.Dispose();
                }
            }
            // With the list empty DrawComponent draws nothing, and the next
            // UpdateComponentDrawData rebuilds all entries by appending.
            _drawDataList.Clear();
        }
        #endregion

        #region テストメンバ
        /// <summary>
        /// オブジェクトが使用しているリソースを解放します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // マネージドリソースを解放します。   
            if (disposing)
            {
                // ECP情報の参照先イベント解除
                if (_ecpDataSet != null)
                {
                    // Detaching the handler stops the data set from calling OnEcpComponentsChanged
                    // on a disposed control if it raises ComponentsChanged later.
                    _ecpDataSet.ComponentsChanged -= OnEcpComponentsChanged;
                }

                // 描画用データ
                this.ClearComponentDrawData();
            }

            // 基本クラス。
            base.Dispose(disposing);
        }
        /// <summary>
        /// コンポーネントの接続番号を描画する。
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="drawData"></param>
        protected virtual void DrawAlignmentNumber(Graphics graphics, EcpComponentDrawData drawData)
        {
            // With either argument missing the method returns before creating the font, pen and
            // brush, so nothing needs releasing.
            if (graphics == null || drawData == null)
            {
                return;
            }

            // This is the same list instance held by drawData, so the Size written into each entry
            // below stays on the shared SymbolDrawData objects after this call.
            List<SymbolDrawData> dataList = drawData.AlignmentNumberSymbols;
            // 文字列数
            int size = dataList.Count;

            // 描画文字列
            string disp = string.Empty;

            // 描画位置
            PointF disposition = PointF.Empty;

            // 描画サイズ
            SizeF dispSize = SizeF.Empty;

            // 文字列描画領域
            RectangleF bounds = RectangleF.Empty;

            // 描画設定
            DrawingPalette setting = _viewStates.AlignmentInfoPalette;

            // 描画フォント
            Font drawFnt = new Font(setting.FontFamilyName,
                (float)setting.FontSize, setting.FontStyle);

            // 外枠の色設定
            Pen pen = new Pen(setting.BackColor);

            // 文字列描画の色設定
            SolidBrush brush = new SolidBrush(setting.ForeColor);

            // 描画用
            SymbolDrawData data = null;

            // 描画文字列のサイズを取得し図形を描画する
            for (int i = 0; i < size; ++i)
            {
                // Location is the upper left corner of the marker as computed by
                // UpdateComponentDrawLocations, 4 pixels left of and 5 pixels above the side
                // anchor point.
                data = dataList[i];

                // The number uses default integer formatting, so the measured width grows with the
                // digit count and the circle widens for larger numbers.
                disp = data.Number.ToString();
                disposition = data.Location;

                // MeasureString returns the layout size including GDI+ padding, so even a single
                // digit gives a box slightly larger than the glyph itself.
                dispSize = graphics.MeasureString(disp, drawFnt);
                // 幅が高さより大きい場合は同じ大きさの円を描画する
                if (dispSize.Width > dispSize.Height)
                {
                    // Squaring the box to its longer side makes the ellipse a circle: a text size
                    // of 18 by 15 becomes 18 by 18, and one of 9 by 15 becomes 15 by 15.
                    dispSize.Height = dispSize.Width;
                }
                else // 逆
                {
                    dispSize.Width = dispSize.Height;
                }
                
                // データ描画領域更新
                data.Size = dispSize;
                // Bounds is rebuilt from the stored Location and the new Size, so the circle grows
                // right and downward from Location rather than around the number's center.
                bounds = data.Bounds;

                // 背景の図形を作る
                using (LinearGradientBrush backBrush = new LinearGradientBrush(bounds,
                    Color.FromArgb(0, setting.BackColor),
                    setting.BackColor, LinearGradientMode.ForwardDiagonal))
                {
                    // The gradient goes from fully transparent at the top left to the opaque
                    // palette back color at the bottom right, and the outline is drawn over it in
                    // the same color.
                    graphics.FillEllipse(backBrush, bounds);
                }
                // 境界線を描く
                graphics.DrawEllipse(pen, bounds);
                // 中身を描く
                graphics.DrawString(disp, drawFnt, brush, data.NumberLocation);
            }

            // The font, pen and brush are created once per call and shared by every marker in the
            // loop, then released together here.
            brush.Dispose();
            pen.Dispose();
            drawFnt.Dispose();
        }
        /// <summary>
        /// コンポーネントを描画する。
        /// </summary>
        /// <param name="graphics">描画に使用するグラフィックス。</param>
        protected virtual void DrawComponent(Graphics graphics)
        {
            // 描画データがロック中であれば何もしない。
            if (this.IsLockedDrawData) { return; }

            // 回数
            int iSize = _drawDataList.Count;

            // 描画用コンポーネントデータ
            EcpComponentDrawData comDrawData = null;

            // 描画用パス
            GraphicsPath drawPath = null;

            // 描画領域
            RectangleF dispBounds = RectangleF.Empty;

            // 描画設定
            DrawingPalette setting = _viewStates.EcpComponentPalette;

            // ポイントしているコンポーネントのインデックス
            int iIndex = _hitIndex;

            // 描画位置
            PointF basePos = PointF.Empty;

            // コンポーネント描画
            for (int i = 0; i < iSize; ++i)
            {
                // Entries are drawn in list order, so a later component paints over an earlier one
                // where their outlines overlap.
                comDrawData = _drawDataList[i];
                if (comDrawData != null)
                {
                    // EcpComponent描画
                    drawPath = comDrawData.ShapesPath;
                    // GetBounds gives the path's extent in window pixels; a path with no width or
                    // no height, such as one from a solid without faces, skips its outline,
                    // highlight and name.
                    dispBounds = drawPath.GetBounds();
                    if (dispBounds.Width > 0.0f && dispBounds.Height > 0.0f)
                    {
                        // Every component that passes the size test gets a white outline; the
                        // highlight fill below is added on top only for the component under the
                        // mouse.
                        graphics.DrawPath(Pens.White, drawPath);
                        // 現在のコンポーネントのデータにマウスカーソルがポイントしているかどうか
                        if (iIndex == i)
                        {
                            // The index compared above comes from TryHitTest in OnMouseMove; the
                            // fill runs from transparent to partly opaque back color (alpha 125)
                            // diagonally across the path bounds.
                            using (LinearGradientBrush backBrush = new LinearGradientBrush(dispBounds,
                                Color.FromArgb(0, setting.BackColor),
                                Color.FromArgb(125, setting.BackColor), LinearGradientMode.ForwardDiagonal))
                            {
                                graphics.FillPath(backBrush, drawPath);
                            }

                            // コンポーネント名の描画設定
                            if (!_enabledComponentName)
                            {
                                // RigidBodyFrame names go to the bottom right corner of the bounds
                                // and other types are centered; this branch runs only for the
                                // hovered component when names are hidden, so no name is drawn
                                // twice.
                                if (comDrawData.ComponentType == EcpComponentType.RigidBodyFrame)
                                {// 図形固有の設定
                                    this.DrawComponentName(graphics, comDrawData.ComponentName,
                                        comDrawData.Bounds, ContentAlignment.BottomRight);
                                }
                                else
                                {// 図形固有の設定
                                    this.DrawComponentName(graphics, comDrawData.ComponentName,
                                        comDrawData.Bounds, ContentAlignment.MiddleCenter);
                                }
                            }
                        }

                        // コンポーネント名の描画設定
                        if (_enabledComponentName)
                        {
                            // With names enabled every component that passes the size test gets
                            // its name, using the same placement by component type as the hover
                            // case.
                            if (comDrawData.ComponentType == EcpComponentType.RigidBodyFrame)
                            {// 図形固有の設定
                                this.DrawComponentName(graphics, comDrawData.ComponentName,
                                    comDrawData.Bounds, ContentAlignment.BottomRight);
                            }
                            else
                            {// 図形固有の設定
                                this.DrawComponentName(graphics, comDrawData.ComponentName,
                                    comDrawData.Bounds, ContentAlignment.MiddleCenter);
                            }
                        }
                    }
                    // 接続番号
                    if (_enabledAlignmentNumber)
                    {
                        // Alignment and joint node markers are drawn after the outline and name,
                        // and also for components whose path failed the size test.
                        this.DrawAlignmentNumber(graphics, comDrawData);
                    }
                    // 節点番号
                    if (_enabledJointNodeNumber)
                    {
                        this.DrawJointNodeNumber(graphics, comDrawData);
                    }
                }
            }

            // マウスカーソルによるドラッグで移動するコンポーネントの描画
            if (_isMoveMode)
            {
                // 描画位置
                PointF pos;
                // 描画パス
                GraphicsPath path = _moveData.ShapePath;
                // ShapePath is assigned only in OnMouseDown, where the path was shifted so its
                // bounds start at 0,0; that is why a plain translation by NewLocation places the
                // preview.
                if (path != null)
                {
                    pos = _moveData.NewLocation;
                    // The preview works on a clone, so the stored path keeps its origin-based
                    // coordinates for the next paint while the mouse keeps moving.
                    using (GraphicsPath newPath = path.Clone() as GraphicsPath)
                    {
                        // Elements 1, 0, 0, 1 form the identity; only the last two shift the
                        // clone, so a NewLocation of (120, 80) moves a path point at (0, 0) to
                        // (120, 80).
                        using (Matrix matrix = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, pos.X, pos.Y))
                        {
                            newPath.Transform(matrix);
                        }
                        // The brush bounds come from the already shifted clone, so the gradient
                        // lines up with the preview rather than with the origin.
                        using (LinearGradientBrush backBrush = new LinearGradientBrush(newPath.GetBounds(),
                            Color.FromArgb(0, Color.White),
                            Color.FromArgb(150, Color.LightSkyBlue), LinearGradientMode.ForwardDiagonal))
                        {
                            graphics.FillPath(backBrush, newPath);
                        }
                        // The light blue outline over the light blue fill separates the preview
                        // from the white outlines of the components left in place.
                        using (Pen pen = new Pen(Color.SkyBlue))
                        {
                            graphics.DrawPath(pen, newPath);
                        }
                    }
                    // グリッド位置描画
                    if (_enabledGrid)
                    {
                        // The corner marker shows which corner of the dragged component will be
                        // snapped onto a grid point when the mouse is released.
                        this.DrawGridCorner(graphics);
                    }
                }
            }
        }
        /// <summary>
        /// コンポーネント名を描画する。
        /// </summary>
        /// <param name="graphics">描画に使用するグラフィックス。</param>
        /// <param name="componentName">描画するコンポーネントの名前。</param>
        /// <param name="bounds">描画領域。</param>
        /// <param name="drawAlign">描画時のコンポーネント名の座標。</param>
        protected virtual void DrawComponentName(
            Graphics graphics, string componentName, RectangleF bounds, ContentAlignment drawAlign)
        {
            // 表示設定
            DrawingPalette setting = _viewStates.EcpComponentPalette;
            // 描画フォント
            using (Font drawFnt = new Font(setting.FontFamilyName, (float)setting.FontSize, setting.FontStyle))
            {
                // Placement starts at the top left of the bounds in window coordinates; each
                // alignment case below only adds offsets to it.
                PointF drawPos = bounds.Location;
                // The text is measured with the same font that builds the outline path, so the
                // offsets match the drawn glyphs.
                SizeF fntSize = graphics.MeasureString(componentName, drawFnt);
                // The middle offsets subtract a third of the text size rather than half: bounds of
                // 120 by 60 with text of 60 by 15 give offsets of 40 and 25, so MiddleCenter
                // starts the text 40 right of and 25 below the corner.
                SizeF offsetInterval = new SizeF(
                    0.5f * bounds.Width - fntSize.Width / 3.0f, 
                    0.5f * bounds.Height - fntSize.Height / 3.0f);
                // 描画設定
                switch (drawAlign)
                {
                    // TopLeft keeps the bounds corner unchanged; alignment values without a case
                    // also fall through to this position.
                    case ContentAlignment.TopLeft:
                        break;
                    case ContentAlignment.TopCenter:
                        drawPos.X += offsetInterval.Width;
                        break;
                    case ContentAlignment.TopRight:
                        // Right alignments subtract the full text width, so the text's right edge
                        // touches the right edge of the bounds.
                        drawPos.X += bounds.Width - fntSize.Width;
                        break;
                    case ContentAlignment.MiddleLeft:
                        drawPos.Y += offsetInterval.Height;
                        break;
                    case ContentAlignment.MiddleCenter:
                        drawPos.X += offsetInterval.Width;
                        drawPos.Y += offsetInterval.Height;
                        break;
                    case ContentAlignment.BottomCenter:
                        drawPos.X += offsetInterval.Width;
                        // Bottom alignments subtract the full text height, so the text's lower
                        // edge touches the bottom of the bounds.
                        drawPos.Y += bounds.Height - fntSize.Height;
                        break;
                    case ContentAlignment.BottomLeft:
                        drawPos.Y += bounds.Height - fntSize.Height;
                        break;
                    case ContentAlignment.BottomRight:
                        drawPos.X += bounds.Width - fntSize.Width;
                        drawPos.Y += bounds.Height - fntSize.Height;
                        break;
                    case ContentAlignment.MiddleRight:
                        drawPos.X += bounds.Width - fntSize.Width;
                        drawPos.Y += offsetInterval.Height;
                        break;
                }
                // 縁取りを実現
                using (GraphicsPath path = new GraphicsPath())
                {
                    // Turning the text into a path lets it be filled with a gradient and stroked
                    // with a border, which plain DrawString cannot do.
                    path.AddString(componentName,
                        drawFnt.FontFamily, (int)drawFnt.Style, drawFnt.Size, drawPos,
                        StringFormat.GenericDefault);

                    // Closing each glyph figure makes the border follow the full outline of every
                    // letter.
                    path.CloseAllFigures();
                    // The fill fades from partly transparent (alpha 150) to opaque palette fore
                    // color along the reverse diagonal of the text bounds.
                    using (LinearGradientBrush backBrush = new LinearGradientBrush(path.GetBounds(),
                        Color.FromArgb(150, setting.ForeColor), setting.ForeColor, LinearGradientMode.BackwardDiagonal))
                    {
                        graphics.FillPath(backBrush, path);
                    }
                    // The dim gray border keeps the name readable when it crosses outlines and
                    // markers drawn earlier.
                    using (Pen pen = new Pen(Color.DimGray))
                    {
                        pen.Alignment = PenAlignment.Outset;
                        graphics.DrawPath(pen, path);
                    }
                }
            }
        }
        /// <summary> 
        /// 図面の原点から座標軸を描画する。
        /// </summary>
        /// <param name="graphics">描画に使用するグラフィックス。</param>
        protected void DrawGrid(Graphics graphics)
        {
            // 視覚：描画始点
            PointF visualBegin = PointF.Empty;
            // 視覚：描画終点
            PointF visualEnd = PointF.Empty;
            // コントロールサイズ
            Size ctrlSize = this.Size;
            // GridWidth is the grid step in object units; the scale bar below shows it with two
            // decimals and the μm suffix.
            double width = _viewStates.GridWidth;

            // 視覚位置
            float wndGridWidth = ToWindowPosition(new Point2d(width, 0.0)).X;
            // Subtracting the window position of the object origin from that of one step gives the
            // step in pixels, independent of panning: with scale 2 and the origin at x 205, the
            // step 10 projects to 225, so wndGridWidth is 20.
            PointF basePos = ToWindowPosition(Point2d.Zero);
            wndGridWidth = wndGridWidth - basePos.X;

            // Below a tenth of a pixel the dots would pile on top of each other, so both the dots
            // and the scale bar are skipped entirely.
            if (wndGridWidth < 0.1)
            {
                return;
            }

            // With a grid region enabled, the extent comes from the region's window rectangle;
            // only its start is clamped to the control's top left, its end is used as computed.
            if (_viewStates.EnableGridRegion)
            {
                // 座標軸を描画する領域
                BoundingBox2d region = _viewStates.GridRegion;
                RectangleF clipRect = ToWindowRectangle(region);
                visualBegin = clipRect.Location;
                visualEnd = new PointF(
                    visualBegin.X + clipRect.Width,
                    visualBegin.Y + clipRect.Height);

                if (visualBegin.X < 0.0f) { visualBegin.X = 0.0f; }
                if (visualBegin.Y < 0.0f) { visualBegin.Y = 0.0f; }
            }
            else
            {
                // Without a region the extent is the whole client area.
                visualBegin = PointF.Empty;
                visualEnd = new PointF(ctrlSize.Width, ctrlSize.Height);
            }

            // X方向の座標軸を描画
            float x, y;
            // Each count is the number of whole steps across the extent plus one: 400 pixels at a
            // 20 pixel step gives 21 columns.
            int xCount = (int)((visualEnd.X - visualBegin.X) / wndGridWidth) + 1;
            int yCount = (int)((visualEnd.Y - visualBegin.Y) / wndGridWidth) + 1;

            // Capping each count at 100 limits the grid to at most 100 by 100 dots after the
            // halving below, however far the view is zoomed out.
            if (xCount > 100) { xCount = 100; }
            if (yCount > 100) { yCount = 100; }

            // Halving splits the dots around the origin rather than around the extent: a count of
            // 21 becomes 10, and the loop runs from -10 to 9, ten columns left of the origin, the
            // origin column and nine to the right.
            xCount /= 2;
            yCount /= 2;

            for (int i = -xCount; i < xCount; ++i)
            {
                // Columns are measured from the window position of the object origin, so the dots
                // move with panning and zoom.
                x = basePos.X + i * wndGridWidth;
                for (int j = -yCount; j < yCount; ++j)
                {
                    y = basePos.Y + j * wndGridWidth;
                    // Each dot is a 2 by 2 pixel white circle centered on the grid point.
                    graphics.FillEllipse(Brushes.White,
                        new RectangleF(x - 1.0f, y - 1.0f, 2.0f, 2.0f));
                }
            }

            // 基本グリッドの描画
            using (Pen pen = new Pen(Brushes.Yellow, 3.0f))
            {
                // Arrow anchors on both ends make the bar read as a span whose length is one grid
                // step.
                pen.StartCap = LineCap.ArrowAnchor;
                pen.EndCap = LineCap.ArrowAnchor;
                pen.Alignment = PenAlignment.Center;

                // The bar is wndGridWidth pixels long and ends 5 pixels inside the bottom right
                // corner, so it shows the step size at the current zoom.
                PointF drawPos = new PointF(ctrlSize.Width - wndGridWidth - 5, ctrlSize.Height - 5);
                PointF end = new PointF(ctrlSize.Width - 5, ctrlSize.Height - 5);
                graphics.DrawLine(pen, drawPos, end);

                // 描画文字列
                string disp = width.ToString("f2") + "μm";
                // 描画文字列の実サイズ
                SizeF strSize;
                // The label uses the control's font family at a fixed 12 point bold, independent
                // of the palettes.
                using (Font drawFnt = new Font(this.Font.FontFamily, 12.0f, FontStyle.Bold))
                {
                    strSize = graphics.MeasureString(disp, drawFnt);
                    // The label is placed so its bottom right corner touches the bar's left end.
                    graphics.DrawString(disp, drawFnt, Brushes.Yellow, new PointF(
                        drawPos.X - strSize.Width,
                        drawPos.Y - strSize.Height));
                }
            }
        }
        /// <summary>
        /// 原点の角から固定した位置を描画するため、キャンバス座標を丸める。
        /// </summary>
        /// <param name="point">実寸法での絶対コンポーネント座標。</param>
        /// <param name="size">丸める座標に対するオブジェクト座標。</param>
        /// <param name="anchor">丸める対象となる座標の指定位置。</param>
        /// <returns>丸められたキャンバス座標。</returns>
        protected Point2d RoundCoordinates(Point2d point, Size2d size, RoundAnchor anchor)
        {
            // 指定アンカー位置
            Point2d objPos = point;
            // The anchor names a corner as the window shows it; object Y grows upward, so the
            // window's lower left is the minimum corner.
            switch (anchor)
            {
                // Object Y grows upward, so the upper corners add the height and the right corners
                // add the width; LowerLeft and None round the min corner itself.
                case RoundAnchor.UpperLeft:
                    objPos.Y += size.Height;
                    break;
                case RoundAnchor.LowerRight:
                    objPos.X += size.Width;
                    break;
                case RoundAnchor.UpperRight:
                    objPos.X += size.Width;
                    objPos.Y += size.Height;
                    break;
            }

            // Half a grid step is the threshold that decides whether the remainder rounds away
            // from or back to the truncated grid line.
            double width = _viewStates.GridWidth;
            double offset = 0.5 * width;
            // 座標格子に丸める
            Point intPos = new Point((int)(objPos.X / width), (int)(objPos.Y / width));
            // Remainder of each coordinate after removing whole grid steps, for example 23 with a
            // step of 10 leaves 3, and -27 leaves -7.
            Point2d roundPos = new Point2d(objPos.X - intPos.X * width, objPos.Y - intPos.Y * width);

            // dPointに近い交点
            Point2d cross = Point2d.Zero;
            // With a step of 10: 27 goes to 30, 23 to 20, -23 to -20 and -27 to -30; an exact half
            // rounds down, so 25 gives 20 and -25 gives -30.
            if (roundPos.X > offset) { cross.X = (intPos.X + 1) * width; }
            else if (roundPos.X > -offset) { cross.X = intPos.X * width; }
            else { cross.X = (intPos.X - 1) * width; }
            // Y is snapped with the same three-way rule as X.
            if (roundPos.Y > offset) { cross.Y = (intPos.Y + 1) * width; }
            else if (roundPos.Y > -offset) { cross.Y = intPos.Y * width; }
            else { cross.Y = (intPos.Y - 1) * width; }

            // 指定アンカー位置
            switch (anchor)
            {
                // Subtracting the same offsets returns the min corner again, so the chosen corner
                // lands on the grid: LowerRight with X 23 and width 5 checks 28, snaps it to 30
                // and returns X 25.
                case RoundAnchor.UpperLeft:
                    cross.Y -= size.Height;
                    break;
                case RoundAnchor.LowerRight:
                    cross.X -= size.Width;
                    break;
                case RoundAnchor.UpperRight:
                    cross.X -= size.Width;
                    cross.Y -= size.Height;
                    break;
            }

            // The result is the component's new min corner in object coordinates, as OnMouseUp
            // passes it to UpdateBounds.
            return cross;
        }
        /// <summary>
        /// グリッドの交点を描画する。
        /// </summary>
        /// <param name="graphics">絶対コンポーネント座標。</param>
        protected virtual void DrawGridCorner(Graphics graphics)
        {
            // The anchor was chosen by GetNearestCornerLocation on mouse down, and NewLocation is
            // the top left window corner of the dragged preview.
            RoundAnchor anchor = _moveData.RoundGridCorner;
            PointF pos = _moveData.NewLocation;

            using (GraphicsPath drawPath = new GraphicsPath())
            {
                PointF[] cornerPos = null;
                // 固定したい位置
                switch (anchor)
                {
                    // Without an anchor, the L-shaped marker opens right and down from
                    // NewLocation, each arm 12 pixels long and 4 pixels thick.
                    case RoundAnchor.None:
                        cornerPos = new PointF[]
                        {
                            new PointF(pos.X - 2, pos.Y - 2),
                            new PointF(pos.X + 10, pos.Y - 2),
                            new PointF(pos.X + 10, pos.Y + 2),
                            new PointF(pos.X + 2, pos.Y + 2),
                            new PointF(pos.X + 2, pos.Y + 10),
                            new PointF(pos.X - 2, pos.Y + 10),
                        };
                        break;
                    // Window Y grows downward, so adding the height moves to the bottom edge; the
                    // marker opens up and right from that corner.
                    case RoundAnchor.LowerLeft:
                        SizeF lowerLeftSize = _moveData.Size;
                        pos.Y += lowerLeftSize.Height;
                        cornerPos = new PointF[]
                        {
                            new PointF(pos.X - 2, pos.Y - 10),
                            new PointF(pos.X + 2, pos.Y - 10),
                            new PointF(pos.X + 2, pos.Y - 2),
                            new PointF(pos.X + 10, pos.Y - 2),
                            new PointF(pos.X + 10, pos.Y + 2),
                            new PointF(pos.X - 2, pos.Y + 2),
                        };
                        break;
                    // Adding the width moves to the top right corner; the marker opens left and
                    // down.
                    case RoundAnchor.UpperRight:
                        SizeF upperRightSize = _moveData.Size;
                        pos.X += upperRightSize.Width;
                        cornerPos = new PointF[]
                        {
                            new PointF(pos.X - 10, pos.Y - 2),
                            new PointF(pos.X + 2, pos.Y - 2),
                            new PointF(pos.X + 2, pos.Y + 10),
                            new PointF(pos.X - 2, pos.Y + 10),
                            new PointF(pos.X - 2, pos.Y + 2),
                            new PointF(pos.X - 10, pos.Y + 2),
                        };
                        break;
                    // Adding both width and height moves to the bottom right corner; the marker
                    // opens left and up.
                    case RoundAnchor.LowerRight:
                        SizeF lowerRightSize = _moveData.Size;
                        pos.X += lowerRightSize.Width;
                        pos.Y += lowerRightSize.Height;
                        cornerPos = new PointF[]
                        {
                            new PointF(pos.X - 10, pos.Y - 2),
                            new PointF(pos.X - 2, pos.Y - 2),
                            new PointF(pos.X - 2, pos.Y - 10),
                            new PointF(pos.X + 2, pos.Y - 10),
                            new PointF(pos.X + 2, pos.Y + 2),
                            new PointF(pos.X - 10, pos.Y + 2),
                        };
                        break;
                }

                // Only anchors with a case above produce points; otherwise the path stays empty
                // and nothing is drawn.
                if (cornerPos != null)
                {
                    // AddLines joins the six points in order and CloseAllFigures adds the last
                    // edge back to the first, forming the L polygon.
                    drawPath.AddLines(cornerPos);
                    drawPath.CloseAllFigures();
                    // A semi-transparent white fill (alpha 150) with a 2-pixel white outline keeps
                    // the marker visible over both the dark background and the light blue preview.
                    using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(150, Color.White)))
                    {
                        graphics.FillPath(backBrush, drawPath);
                    }
                    using (Pen pen = new Pen(Color.White, 2.0f))
                    {
                        graphics.DrawPath(pen, drawPath);
                    }
                }
            }
        }
        /// <summary>
        /// コンポーネントの節点番号を描画する
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="drawData"></param>
        public void DrawJointNodeNumber(Graphics graphics, EcpComponentDrawData drawData)
        {
            // With either argument missing the method returns before creating the font, pen and
            // brush.
            if (graphics == null || drawData == null)
            {
                return;
            }

            // As in DrawAlignmentNumber, this list is shared with drawData, so the sizes written
            // below stay on the stored symbols.
            List<SymbolDrawData> dataList = drawData.JointNodeNumberSymbols;
            // 文字列数
            int size = dataList.Count;

            // 描画文字列
            string disp = string.Empty;

            // 描画位置
            PointF disposition = PointF.Empty;

            // 描画サイズ
            SizeF dispSize = SizeF.Empty;

            // 文字列描画領域
            RectangleF bounds = RectangleF.Empty;

            // 描画設定
            DrawingPalette setting = _viewStates.JointNodeInfoPalette;

            // 描画フォント
            Font drawFnt = new Font(setting.FontFamilyName, (float)setting.FontSize, setting.FontStyle);

            // 外枠の色設定
            Pen pen = new Pen(setting.BackColor);

            // 文字列描画の色設定
            SolidBrush brush = new SolidBrush(setting.ForeColor);

            // 描画用
            SymbolDrawData data = null;

            // 描画文字列のサイズを取得し塗りつぶし四角描画。
            for (int i = 0; i < size; ++i)
            {
                data = dataList[i];

                disp = data.Number.ToString();
                disposition = data.Location;

                // The measured text size is squared to its longer side, so a node number gets a
                // square box just as alignment numbers get a circle.
                dispSize = graphics.MeasureString(disp, drawFnt);
                if (dispSize.Width > dispSize.Height)
                {
                    dispSize.Height = dispSize.Width;
                }
                else
                {
                    dispSize.Width = dispSize.Height;
                }

                // データ描画領域更新
                data.Size = dispSize;
                // The square grows right and downward from Location, the same way as the alignment
                // circles.
                bounds = data.Bounds;

                // 背景の図形を作る
                using (LinearGradientBrush backBrush = new LinearGradientBrush(bounds,
                    Color.FromArgb(0, setting.BackColor),
                    setting.BackColor, LinearGradientMode.ForwardDiagonal))
                {
                    // Squares instead of circles tell node numbers apart from alignment numbers
                    // placed at the same side positions.
                    graphics.FillRectangle(backBrush, bounds);
                }
                // 境界線を描く
                graphics.DrawRectangle(pen, new Rectangle(
                    (int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height));

                // 中身を描く
                graphics.DrawString(disp, drawFnt, brush, data.NumberLocation);
            }

            // The font, pen and brush were shared by every square and are released once after the
            // loop.
            brush.Dispose();
            pen.Dispose();
            drawFnt.Dispose();
        }
        /// <summary>
        /// 原点と座標軸を描画する。
        /// </summary>
        /// <param name="graphics">描画に使用するグラフィックス。</param>
        protected void DrawOrigin(Graphics graphics)
        {
            // 描画位置
            PointF drawPos = ToWindowPosition(Point2d.Zero);
            // 描画する図形の大きさ
            SizeF drawBoxSize = new SizeF(1.0f, 1.0f);

            // 原点を黄色で描画する。
            graphics.FillEllipse(Brushes.Yellow, new RectangleF(drawPos, drawBoxSize));

            // 座標軸の名称
            string xLegend = "X";
            string yLegend = "Y";

            // 描画する座標軸名称を設定する。
            switch (_viewStates.ViewDirection)
            {
                // XZ labels the horizontal axis X and the vertical Z, YZ labels them Y and Z; XY
                // and any other value keep the default X and Y.
                case ViewDirection.XZ:
                    xLegend = "X";
                    yLegend = "Z";
                    break;
                case ViewDirection.YZ:
                    xLegend = "Y";
                    yLegend = "Z";
                    break;
                case ViewDirection.XY:
                    break;
            }

            // 座標軸の凡例を描画する。
            using (Font axLegendFnt = new Font(this.Font.FontFamily, 12.0f,
                FontStyle.Bold | FontStyle.Italic))
            {
                // The 3-pixel yellow pen is reused for both axis arrows; only the end cap gets an
                // arrow.
                using (Pen pen = new Pen(Color.Yellow, 3.0f))
                {
                    pen.Alignment = PenAlignment.Center;
                    // The origin letter sits 22 pixels left of and 2 pixels below the origin
                    // point, outside the two arrows.
                    graphics.DrawString(
                        "O", axLegendFnt, Brushes.Yellow, new PointF(drawPos.X - 22, drawPos.Y + 2));

                    // x方向
                    pen.EndCap = LineCap.ArrowAnchor;
                    // The arrows have a fixed 50 pixel length whatever the zoom, so they mark
                    // direction rather than distance.
                    PointF xEnd = new PointF(drawPos.X + 50.0f, drawPos.Y);
                    graphics.DrawLine(pen, drawPos, xEnd);
                    // Each legend is drawn with its top left corner at its arrow tip.
                    graphics.DrawString(xLegend, axLegendFnt, Brushes.Yellow, xEnd);

                    // y方向
                    PointF yEnd = new PointF(drawPos.X, drawPos.Y - 50.0f);
                    // Subtracting 50 points the arrow up on screen, matching object Y growing
                    // upward in ToWindowPosition.
                    graphics.DrawLine(pen, drawPos, yEnd);
                    graphics.DrawString(yLegend, axLegendFnt, Brushes.Yellow, yEnd);
                }
            }
        }
        /// <summary>
        /// 接続番号の描画座標を描画位置と外枠の描画座標に取得する。
        /// </summary>
        /// <param name="box">データ描画境界表示オブジェクトの境界。</param>
        protected PointF[] GetAlignmentNumberDrawPosition(BoundingBox2d box)
        {
            // The box is converted to a window rectangle whose Top is the smaller window Y, since
            // ToWindowRectangle sorts the corners.
            RectangleF wndBounds = ToWindowRectangle(box);
            PointF wndCenterPos = new PointF(wndBounds.X + wndBounds.Width / 2,
                wndBounds.Y + wndBounds.Height / 2);

            // Index 0 is bottom center, 1 left middle, 2 top center and 3 right middle, each inset
            // from its edge; for the window box (100, 50, 80, 40) the points are (135, 76), (105,
            // 65), (135, 55) and (166, 65).
            PointF[] AlignmentNumPos = new PointF[]
            {
                new PointF(wndCenterPos.X - 5.0f, wndBounds.Bottom - 14.0f),
                new PointF(wndBounds.Left + 5.0f, wndCenterPos.Y - 5.0f),
                new PointF(wndCenterPos.X - 5.0f, wndBounds.Top + 5.0f),
                new PointF(wndBounds.Right - 14.0f, wndCenterPos.Y - 5.0f)
            };

            return AlignmentNumPos;
        }
        /// <summary>
        /// コンポーネントに有効なバウンディングボックスのコレクションを取得します。
        /// </summary>
        /// <param name="component">ECPコンポーネント。</param>
        /// <returns>コンポーネントに有効なバウンディングボックスのコレクション。</returns>
        protected BoundingBox2dCollection GetBoundingBoxes(EcpComponent component)
        {
            // A null component gives null rather than an empty collection, and
            // UpdateComponentDrawLocations returns early on it.
            if (component == null)
            {
                return null;
            }

            // Box order matters: UpdateComponentDrawLocations reads alignment entries 4*i to 4*i+3
            // for box i, so the order here must match the layout of the parameter's AlignmentData.
            BoundingBox2dCollection collect = new BoundingBox2dCollection();
            switch (component.ComponentType)
            {
                case EcpComponentType.TwoTerminalComb:
                    collect.Add((BoundingBox2d)component.ComponentParameter.Bounds);
                    break;
                case EcpComponentType.ElectrostaticParallelMonotony:
                    EcpElectrostaticParallelMonotonyParameter parameter1 =
                        component.ComponentParameter as EcpElectrostaticParallelMonotonyParameter;
                    // If the parameter is not of the expected type, the collection stays empty and
                    // the component gets no markers.
                    if (parameter1 != null)
                    {
                        // The upper box comes first and so pairs with the first four alignment
                        // entries.
                        collect.Add((BoundingBox2d)parameter1.UpperBounds);
                        collect.Add((BoundingBox2d)parameter1.LowerBounds);
                    }
                    break;
                case EcpComponentType.OTypeSpring:
                    EcpOTypeSpringParameter parameter2 =
                        component.ComponentParameter as EcpOTypeSpringParameter;
                    if (parameter2 != null)
                    {
                        // The outer box comes first and pairs with the first four alignment
                        // entries, the inner box with the next four.
                        collect.Add((BoundingBox2d)parameter2.OuterBounds);
                        collect.Add((BoundingBox2d)parameter2.InnerBounds);
                    }
                    break;
                case EcpComponentType.BeamSpring:
                    collect.Add((BoundingBox2d)component.ComponentParameter.Bounds);
                    break;
                case EcpComponentType.RigidBodyFrame:
                    EcpRigidBodyFrameParameter parameter3 =
                        component.ComponentParameter as EcpRigidBodyFrameParameter;
                    if (parameter3 != null)
                    {
                        // Frames use outer and inner boxes in the same order as OTypeSpring.
                        collect.Add((BoundingBox2d)parameter3.OuterBounds);
                        collect.Add((BoundingBox2d)parameter3.InnerBounds);
                    }
                    break;
                // Types without their own case get the single overall parameter bounds.
                default:
                    collect.Add((BoundingBox2d)component.ComponentParameter.Bounds);
                    break;
            }
            return collect;
        }
        /// <summary>
        /// 位置から一番近い角となる座標を取得する。
        /// </summary>
        /// <param name="bounds">描画座標。</param>
        /// <param name="position">描画位置。</param>
        /// <returns></returns>
        protected RoundAnchor GetNearestCornerLocation(RectangleF bounds, PointF position)
        {
            // None is only the start value; every branch below overwrites it, so the result is one
            // of the four corners.
            RoundAnchor anchor = RoundAnchor.None;
            // Center of the bounds in window coordinates; the position is compared against it per
            // axis.
            PointF basePos = new PointF(bounds.X + 0.5f * bounds.Width, bounds.Y + 0.5f * bounds.Height);

            // 現在のマウス座標に近い座標の角を取得する
            if (position.X > basePos.X)
            {
                // Window Y grows downward, so a larger Y means the lower half: with bounds (100,
                // 50, 80, 40) the center is (140, 70), a click at (150, 60) gives UpperRight and
                // one at (130, 80) gives LowerLeft.
                if (position.Y > basePos.Y)
                {// 下側
                    anchor = RoundAnchor.LowerRight;
                }
                else
                {// 上側
                    anchor = RoundAnchor.UpperRight;
                }
            }
            else if (position.Y > basePos.Y)
            {// 下側
                // Positions exactly on a center line fall to the left or upper side because the
                // comparisons are strict.
                anchor = RoundAnchor.LowerLeft;
            }
            else
            {// 上側
                anchor = RoundAnchor.UpperLeft;
            }

            return anchor;
        }
        /// <summary>
        /// 描画データのサイズを算出し、オブジェクトが収まるように座標の最小最大を求める。
        /// </summary>
        /// <returns>オブジェクトが収まるように求められた座標最小座標、最大座標を有する矩形オブジェクト。</returns>
        protected BoundingBox2d GetObjectMinMax()
        {
            BoundingBox2d minmax = BoundingBox2d.Empty;
            // Both data sets must exist; otherwise the box stays empty and the control size
            // fallback below is used.
            if (this.ExistDataResources)
            {
                EcpComponentCollection components = _ecpDataSet.EcpComponents;

                BoundingBox2d bound = BoundingBox2d.Empty;
                foreach (EcpComponent component in components)
                {
                    // Components with empty bounds are skipped, so they neither stretch the box
                    // nor pull it toward the origin.
                    if (!component.Bounds.IsEmpty)
                    {
                        bound = (BoundingBox2d)component.Bounds;
                        // Every non-empty component box is merged, so the result covers all placed
                        // components.
                        minmax.Union(bound);
                    }
                }
            }

            // The fallback gives ToWindowPosition nonzero extents to divide by when there is no
            // geometry, as long as the control itself has a size.
            if (minmax.IsEmpty)
            {
                Size size = this.Size;
                minmax = new BoundingBox2d(0.0, 0.0, size.Width, size.Height);
            }

            return minmax;
        }
        /// <summary>
        /// 指定した配置のための 描画時のコンポーネント固有の配列番号を算出する。
        /// </summary>
        protected int[] GetPositionIndex(GeometricRotateFlipType rotateFlipType)
        {
            // Identity order for no rotation; entry i is the side where unrotated side i lands.
            int[] retVal = new int[] { 0, 1, 2, 3 };

            // Entry i is the window side index used for boundary number i+1: with Rotate90FlipNone
            // boundary 1 is drawn at index 3, the right middle, instead of the bottom center.
            switch (rotateFlipType)
            {
                // Rotate90FlipNone and Rotate270FlipNone shift the sides cyclically in opposite
                // directions.
                case GeometricRotateFlipType.Rotate90FlipNone:
                    retVal[0] = 3; retVal[1] = 0; retVal[2] = 1; retVal[3] = 2;
                    break;
                case GeometricRotateFlipType.Rotate270FlipNone:
                    retVal[0] = 1; retVal[1] = 2; retVal[2] = 3; retVal[3] = 0;
                    break;
                case GeometricRotateFlipType.Rotate90FlipY:
                    retVal[0] = 1; retVal[1] = 0; retVal[2] = 3; retVal[3] = 2;
                    break;
                case GeometricRotateFlipType.Rotate90FlipX:
                    retVal[0] = 3; retVal[1] = 2; retVal[2] = 1; retVal[3] = 0;
                    break;
                // Rotate180FlipNone swaps bottom with top and left with right.
                case GeometricRotateFlipType.Rotate180FlipNone:
                    retVal[0] = 2; retVal[1] = 3; retVal[2] = 0; retVal[3] = 1;
                    break;
                // A flip about X swaps only the left and right slots, leaving bottom and top in
                // place.
                case GeometricRotateFlipType.RotateNoneFlipX:
                    retVal[0] = 0; retVal[1] = 3; retVal[2] = 2; retVal[3] = 1;
                    break;
                // A flip about Y swaps only the bottom and top slots, leaving left and right in
                // place.
                case GeometricRotateFlipType.RotateNoneFlipY:
                    retVal[0] = 2; retVal[1] = 1; retVal[2] = 0; retVal[3] = 3;
                    break;
            }

            // Rotate-flip values without a case return the identity order.
            return retVal;
        }
        /// <summary>
        /// 描画に使用する座標等を設定する。
        /// </summary>
        /// <returns>設定に成功した場合はtrue、失敗した場合はfalseを返す。</returns>
        protected bool InitializeComponentDrawData()
        {
            // Without an ECP data set nothing changes and false is returned; _sslDataSet and the
            // draw list keep their previous contents.
            if (_ecpDataSet == null) { return false; }

            // The conversion and the view direction below both read this local reference.
            EcpDataSet capturedEcpDataSet = _ecpDataSet;

            // 描画用の3次元データ作成
            SslDataSet sslDataSet = null;
            SslDataConverter sslConverter = new SslDataConverter();
            try
            {
                // The converter builds the three-dimensional shapes from the ECP data;
                // UpdateComponentDrawData later pairs shape i with component i, so both
                // collections must keep the same order.
                sslDataSet = (SslDataSet)sslConverter.ConvertFrom(capturedEcpDataSet);
                if (sslDataSet != null)
                {
                    ViewDirection viewDirection = capturedEcpDataSet.ViewDirection;
                    // The new data set replaces the cached one before its shapes are transformed,
                    // so the transform below works on the cached instance.
                    _sslDataSet = sslDataSet;
                    // XY shapes are used as converted; for other views every shape is transformed
                    // so that the view's axes become the two coordinates read by the Point2d cast
                    // in UpdateComponentDrawPath.
                    if (viewDirection != ViewDirection.XY)
                    {
                        SslShapeDataCollection shapeDataCollection = _sslDataSet.Shapes;
                        int size = shapeDataCollection.Count;
                        for (int i = 0; i < size; ++i)
                        {
                            shapeDataCollection[i].TransformViewDirection(viewDirection, false);
                        }
                    }
                }
            }
            catch (NotSupportedException)
            {
                // On NotSupportedException the user sees a warning, false is returned, and the
                // cached shapes and draw data keep their previous contents.
                MessageBox.Show(
                    "現在登録されているコンポーネントから\n" +
                    "3D CAD ファイルの立体情報を抽出できませんでした。\n" +
                    "現在の登録内容では、コンポーネントを表示できません。\n" +
                    "登録内容を確認してください。",
                    "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // 描画用データ
            this.ClearComponentDrawData();

            // Clearing only after a successful conversion makes UpdateComponentDrawData rebuild
            // every entry by appending from the new shapes.
            return true;
        }
        /// <summary>
        /// Answers whether an alignment number of the named component takes part in a connection:
        /// either some component's alignment info names it as the joint target, or the named
        /// component itself lists that alignment number.
        /// </summary>
        protected bool IsJointComponent(string componentName, int alignmentNumber)
        {
            // Without both data sets no connections can be looked up, so no alignment marker is
            // created.
            if (!this.ExistDataResources)
            {
                return false;
            }

            EcpComponent component;
            EcpComponentCollection components = _ecpDataSet.EcpComponents;
            foreach (EcpComponent cmm in components)
            {
                component = cmm;

                ComponentAlignmentInfoCollection infos = component.AlignmentInformations;
                foreach (ComponentAlignmentInfo info in infos)
                {
                    // Match on the joint side: for example a component A whose info has
                    // JointComponentName B and JointAlignmentNumber 3 makes (B, 3) a joint.
                    if (alignmentNumber == info.JointAlignmentNumber &&
                        componentName == info.JointComponentName)
                    {
                        return true;
                    }
                    // Match on the own side: the component named here lists the alignment number
                    // in its own infos.
                    if (alignmentNumber == info.AlignmentNumber &&
                        componentName == component.Name)
                    {
                        return true;
                    }
                }
            }

            // Reached only when no info of any component matches either way.
            return false;
        }
        /// <summary>
        /// 描画データをロック中にする
        /// </summary>
        protected void LockDrawData()
        {
            // DrawComponent returns at once while this is set, so no list is drawn while
            // UpdateComponentDrawData replaces its entries.
            _lockDrawData = true;
        }
        /// <summary>
        /// 出力形態を変更したときの関数。
        /// </summary>
        protected void OnComponentsChanged(object sender, EventArgs e)
        {
            // Rebuilds the shapes, then recomputes the paths and markers with the current fit box,
            // and repaints; unlike OnEcpComponentsChanged it does not forward any event.
            this.InitializeComponentDrawData();
            this.UpdateComponentDrawData(false);
            this.Invalidate();
        }
        /// <summary>
        /// ウィンドウ位置をオブジェクト座標に変換する。
        /// </summary>
        public Point2d ToObjectPosition(PointF point)
        {
            // The 10 pixel margin is split evenly, 5 pixels on each side, matching
            // ToWindowPosition.
            const int offset = 10;
            int width = this.Width - offset;
            int height = this.Height - offset;
            // Dividing by twice the object extent fits the object into half the usable size: 400
            // by 300 usable pixels and an extent of 100 by 50 give rates 2 and 3, and the smaller,
            // 2, keeps the aspect ratio.
            double rateX = width / (2.0 * _objMinMax.Width);
            double rateY = height / (2.0 * _objMinMax.Height);
            double scale = (rateX < rateY) ? rateX : rateY;
            // ViewScale is added to the fitted scale rather than multiplied, so a negative
            // ViewScale shrinks the view and can push the sum below zero.
            scale += _viewStates.ViewScale;

            if (scale < 0.0)
            {// 負数は値を変える
                // A negative sum is replaced by DataStateManager.Tolerance instead of being used
                // as a scale factor.
                scale = DataStateManager.Tolerance;
            }

            // 一旦原点を合わせる
            double x = point.X - 0.5 * offset;
            // フォームと座標軸のX+軸が逆
            double y = height - point.Y + 0.5 * offset;
            // 比率をかけて逆のドラッグベクトルをかけて原点を移動する。
            x = ((x - _baseVector.X) - 0.5 * width) / scale;
            // This undoes ToWindowPosition step by step: with scale 2, usable size 400 by 300 and
            // no pan, window (225, 145) gives x 220 and y 160, and then object (10, 5).
            y = ((y + _baseVector.Y) - 0.5 * height) / scale;

            // The result is in object units, ready for grid rounding or bounds updates.
            return new Point2d(x, y);
        }
        /// <summary>
        /// Converts both corners of a window rectangle and sorts them, because the Y flip turns the
        /// window top into the object maximum.
        /// </summary>
        public BoundingBox2d ToObjectRectangle(RectangleF rectangle)
        {
            PointF location = rectangle.Location;
            PointF reverse = new PointF(rectangle.Right, rectangle.Bottom);
            Point2d[] points = new Point2d[]
            {
                ToObjectPosition(location),
                ToObjectPosition(reverse)
            };

            double temp = 0.0;
            // Swapping per axis makes points[0] the minimum corner, so the size below is never
            // negative.
            if (points[0].X > points[1].X)
            {
                temp = points[0].X;
                points[0].X = points[1].X;
                points[1].X = temp;
            }
            if (points[0].Y > points[1].Y)
            {
                temp = points[0].Y;
                points[0].Y = points[1].Y;
                points[1].Y = temp;
            }

            return new BoundingBox2d(points[0], new Size2d(
                points[1].X - points[0].X, points[1].Y - points[0].Y));
        }
        /// <summary>
        /// オブジェクト座標をウィンドウ位置に変換する。
        /// </summary>
        public PointF ToWindowPosition(Point2d point)
        {
            // The scale is computed exactly as in ToObjectPosition, so the two conversions stay
            // inverse for the same state.
            const int offset = 10;
            int width = this.Width - offset;
            int height = this.Height - offset;
            double rateX = width / (2.0 * _objMinMax.Width);
            double rateY = height / (2.0 * _objMinMax.Height);
            double scale = (rateX < rateY) ? rateX : rateY;
            scale += _viewStates.ViewScale;

            if (scale < 0.0)
            {// 負数は値を変える
                scale = DataStateManager.Tolerance;
            }

            // 表示点の算出
            float x = (float)(point.X * scale + _baseVector.X) + 0.5f * width;
            // The pan vector is subtracted here because the Y flip below turns it back into a
            // downward window shift matching the mouse drag.
            float y = (float)(point.Y * scale - _baseVector.Y) + 0.5f * height;

            // Window Y grows downward, so the position is flipped inside the usable height and the
            // 5 pixel half margin is added: object (10, 5) with scale 2 and usable size 400 by 300
            // lands at window (225, 145).
            return new PointF(x + 0.5f * offset, height - y + 0.5f * offset);
        }
        /// <summary>
        /// オブジェクト座標の境界をウィンドウ上の矩形に変換する。
        /// </summary>
        protected RectangleF ToWindowRectangle(BoundingBox2d box)
        {
            // Both corners are projected separately; with the Y flip the object minimum becomes
            // the bottom left in the window.
            Point2d minLoc = box.MinLocation;
            Point2d maxLoc = box.MaxLocation;
            PointF[] points = new PointF[]
            {
                ToWindowPosition(minLoc),
                ToWindowPosition(maxLoc)
            };

            float temp = 0.0f;
            // Sorting per axis makes the rectangle start at the smaller window X and Y, so its Top
            // is the upper edge on screen.
            if (points[0].X > points[1].X)
            {
                temp = points[0].X;
                points[0].X = points[1].X;
                points[1].X = temp;
            }
            if (points[0].Y > points[1].Y)
            {
                temp = points[0].Y;
                points[0].Y = points[1].Y;
                points[1].Y = temp;
            }

            // Width and height are the differences of the sorted corners and so are never
            // negative.
            return new RectangleF(points[0], new SizeF(
                points[1].X - points[0].X, points[1].Y - points[0].Y));
        }
        /// <summary>
        /// 描画データをロックを解除中にする
        /// </summary>
        protected void UnlockDrawData()
        {
            // Ends the window opened by LockDrawData, letting DrawComponent use the list again.
            _lockDrawData = false;
        }
        /// <summary>
        /// EcpComponentの座標等を更新する。
        /// </summary>
        /// <param name="isUpdateObjectBox">
        /// ビューポートに収まるバウンディングボックスを更新する場合はtrue、遮断する場合はfalse。
        /// </param>
        protected void UpdateComponentDrawData(bool isUpdateObjectBox)
        {
            // Both data sets are needed because shapes come from the 3D data and markers from the
            // ECP components.
            if (!this.ExistDataResources)
            {
                return;
            }

            // 更新したい描画描画情報をロック
            this.LockDrawData();

            // Shapes and components are paired by index in the loop below, so both collections
            // must stay in the same order.
            SslShapeDataCollection shapeDataCollection = _sslDataSet.Shapes;
            EcpComponentCollection components = _ecpDataSet.EcpComponents;

            // Only the DataResources setter passes true, so panning, zoom and resize keep the
            // existing fit box and only the projection changes.
            if (isUpdateObjectBox)
            {
                // オブジェクトのサイズを取得する。
                _objMinMax = GetObjectMinMax();
            }

            if (shapeDataCollection != null && components != null)
            {
                int iShapeSize = shapeDataCollection.Count;
                // The current list length decides whether entry i replaces an old one or is
                // appended.
                int iDrawSize = _drawDataList.Count;

                SslSolidData solidData = null;

                // 描画用のコンポーネントデータ
                EcpComponent component = null;
                EcpComponentDrawData newDrawData = null;
                EcpComponentDrawData prevDrawData = null;
                for (int i = 0; i < iShapeSize; ++i)
                {
                    // Shapes that are not solids produce no draw data.
                    solidData = shapeDataCollection[i] as SslSolidData;
                    if (solidData != null)
                    {
                        // The component at the same index as the shape provides type, name,
                        // rotation and alignment data for the entry.
                        component = components[i];
                        // 描画に必要なコンポーネントの設定
                        newDrawData = new EcpComponentDrawData(component.ComponentType, component.Name);

                        // 描画に使用する座標等を更新
                        UpdateComponentDrawPath(solidData, newDrawData);

                        // 接続位置を計算
                        this.UpdateComponentDrawLocations(component, newDrawData);

                        // 描画用コンポーネントリストに追加
                        if (i < iDrawSize)
                        {
                            // The replaced entry is disposed first, releasing the GraphicsPath
                            // that the new entry supersedes.
                            prevDrawData = _drawDataList[i];
                            prevDrawData.Dispose();
                            _drawDataList[i] = newDrawData;
                        }
                        else
                        {
                            // Appending grows the list and the local count together, keeping the
                            // replace-or-append test correct for later indices.
                            _drawDataList.Add(newDrawData);
                            ++iDrawSize;
                        }
                    }
                }
            }

            // Drawing is allowed again only after the whole list has been rebuilt.
            this.UnlockDrawData();
        }
        /// <summary>
        /// 描画に使用する座標を更新する。
        /// </summary>
        /// <param name="component">座標を更新するコンポーネント。</param>
        /// <param name="drawData">描画用データ。</param>
        protected void UpdateComponentDrawLocations(EcpComponent component, EcpComponentDrawData drawData)
        {
            // Missing arguments leave the symbol lists unchanged.
            if (component == null || drawData == null)
            {
                return;
            }

            EcpComponentParameter param = component.ComponentParameter;
            // Without a parameter there is no alignment data to place, so the lists keep their
            // previous contents.
            if (param == null)
            {
                return;
            }

            // A component without bounds cannot be projected, so its markers are not placed.
            if (component.Bounds.IsEmpty)
            {
                return;
            }
            // The overall component box in object coordinates; its window rectangle becomes
            // drawData.Bounds, used for name placement and for drag moves.
            BoundingBox2d componentBound = (BoundingBox2d)component.Bounds;

            BoundingBox2dCollection collect = this.GetBoundingBoxes(component);
            if (collect == null)
            {
                return;
            }

            // One pass below per box; a box is skipped when AlignmentData has fewer than four
            // entries for it.
            int iSize = collect.Count;
            // 回転及び反転を行う
            int[] iPositionIndex = GetPositionIndex(component.RotateFlipType);

            // 配置テーブルデータ
            GeometryAlignmentTableData[] geomAlignment = param.AlignmentData;

            // 境界情報の描画位置
            RectangleF wndCenterBound = ToWindowRectangle(componentBound);
            PointF wndCenterPos = new PointF(
                wndCenterBound.X + wndCenterBound.Width / 2,
                wndCenterBound.Y + wndCenterBound.Height / 2);

            // バウンディングボックス、四辺の座標取得
            BoundingBox2d box = BoundingBox2d.Empty;
            // 配列番号
            int iArrayIndex = 0;
            // 接続番号
            int iAlignmentNumber = 0;
            // 節点番号
            int iNodeNumber = 0;
            // Holds the node number chosen for the current box; it is reset per box so a node from
            // an earlier box never carries over.
            int iDispNodeNumber = 0;
            // ループ変数
            GeometryAlignmentTableData destAlignment;
            // Four window anchor points of the current box, filled by
            // GetAlignmentNumberDrawPosition.
            PointF[] dispAlignmentNumPos = null;
            // 描画位置
            PointF wndTempPos = PointF.Empty;
            // Counts how many of the box's four alignment entries share the chosen node number.
            int iOccurAlignment = 0;

            // コンポーネントを表す図形を描画するのに必要な情報を取得する
            List<SymbolDrawData> alignmentDrawDataList = drawData.AlignmentNumberSymbols;
            List<SymbolDrawData> jointDrawDataList = drawData.JointNodeNumberSymbols;

            // 座標、サイズの初期設定
            drawData.Bounds = wndCenterBound;
            // Both lists are emptied before rebuilding, so markers from an earlier layout or
            // rotation never remain.
            alignmentDrawDataList.Clear();
            jointDrawDataList.Clear();

            // データを表す図形を囲むように外接する境界四辺
            for (int i = 0; i < iSize; ++i)
            {
                box = collect[i];
                // The entries for box i start at 4*i, so the second box needs at least 8 entries;
                // with only 4 entries just the first box gets markers.
                if (geomAlignment.Length >= 4 * (i + 1))
                {
                    // Start index of this box's four alignment entries in AlignmentData.
                    iArrayIndex = 4 * i;
                    // 固定位置の面に回転反転を行う
                    box.RotateFlip(component.RotateFlipType, false);
                    // 接続番号描画位置
                    dispAlignmentNumPos = GetAlignmentNumberDrawPosition(box);

                    // 面が同じ配置データが発生した場合に 一つのコンポーネントデータに
                    // 配置番号が2つ以上ある場合に加算して、共通節点を描画する座標計算に使う。
                    iDispNodeNumber = 0;

                    // 一つの面に対して配置番号を見る
                    for (int j = 0; j < 4; ++j)
                    {
                        // Entry j of this box; BoundaryNumber picks the side and AlignmentNumber
                        // and NodeNumber give the values to show.
                        destAlignment = geomAlignment[iArrayIndex + j];

                        // 内部参照される配置番号
                        iAlignmentNumber = destAlignment.AlignmentNumber;
                        // 現在の配置に接続番号が設定されているかどうかで描画する
                        if (iAlignmentNumber != 0)
                        {
                            // Zero means no alignment number, and non-zero numbers are shown only
                            // when IsJointComponent finds a connection for them.
                            if (this.IsJointComponent(component.Name, iAlignmentNumber))
                            {
                                // Boundary numbers 1 to 4 map through the rotation table to a
                                // window side; any other value keeps wndTempPos from the previous
                                // entry.
                                switch (destAlignment.BoundaryNumber)
                                {
                                    case 1: wndTempPos = dispAlignmentNumPos[iPositionIndex[0]]; break;
                                    case 2: wndTempPos = dispAlignmentNumPos[iPositionIndex[1]]; break;
                                    case 3: wndTempPos = dispAlignmentNumPos[iPositionIndex[2]]; break;
                                    case 4: wndTempPos = dispAlignmentNumPos[iPositionIndex[3]]; break;
                                }
                                // The marker's top left is set 4 pixels left of and 5 above the
                                // anchor, and the text 3 pixels further right and 2 lower, so the
                                // digits sit inside the circle drawn later.
                                SymbolDrawData temp = new SymbolDrawData(iAlignmentNumber,
                                    new RectangleF(new PointF(wndTempPos.X - 4.0f, wndTempPos.Y - 5.0f), new SizeF(0.0f, 0.0f)),
                                    new PointF(wndTempPos.X - 1.0f, wndTempPos.Y - 3.0f));
                                if (!alignmentDrawDataList.Contains(temp))
                                {
                                    alignmentDrawDataList.Add(temp);
                                }
                            }
                        }

                        // After the four entries, iDispNodeNumber holds the last non-zero node
                        // number among them, or 0 when none is set.
                        iNodeNumber = destAlignment.NodeNumber;
                        if (iNodeNumber != 0)
                        {
                            iDispNodeNumber = iNodeNumber;
                        }
                    }

                    // 実際に描画するのに使用するデータの設定
                    if (iDispNodeNumber != 0)
                    {
                        // 現在の配置データと同数の配置データを算出する
                        iOccurAlignment = 0;
                        // Counts the entries that share the chosen node number: entries with nodes
                        // 5, 5, 0 and 0 give 2.
                        for (int j = 0; j < 4; ++j)
                        {
                            destAlignment = geomAlignment[iArrayIndex + j];
                            iNodeNumber = destAlignment.NodeNumber;
                            if (iNodeNumber == iDispNodeNumber)
                            {
                                ++iOccurAlignment;
                            }
                        }

                        // Two or more sides sharing one node are shown as a single square at the
                        // box center instead of one square per side.
                        if (iOccurAlignment > 1) // 同じ節点番号が複数ある場合は中心位置に矩形描画
                        {
                            // The center is taken from this box's window rectangle and shifted 5
                            // pixels up and left before the usual marker offset.
                            wndCenterBound = ToWindowRectangle(box);
                            wndCenterPos = new PointF(wndCenterBound.X + wndCenterBound.Width / 2 - 5.0f,
                                wndCenterBound.Y + wndCenterBound.Height / 2 - 5.0f);
                            SymbolDrawData nodeData = new SymbolDrawData(iDispNodeNumber,
                                    new PointF(wndCenterPos.X - 4.0f, wndCenterPos.Y - 5.0f), SizeF.Empty,
                                    new PointF(wndCenterPos.X - 1.0f, wndCenterPos.Y - 3.0f));
                            if (!jointDrawDataList.Contains(nodeData))
                            {
                                jointDrawDataList.Add(nodeData);
                            }
                        }
                        else // 各接続位置に矩形を描画する。
                        {
                            // With the node appearing only once, each side with a non-zero node
                            // number gets its own square at that side's anchor point.
                            for (int j = 0; j < 4; ++j)
                            {
                                destAlignment = geomAlignment[iArrayIndex + j];
                                iNodeNumber = destAlignment.NodeNumber;
                                if (iNodeNumber != 0)
                                {
                                    // Same side mapping as for the alignment numbers, so a node
                                    // square shares its anchor point with the circle of that side.
                                    switch (destAlignment.BoundaryNumber)
                                    {
                                        case 1: wndTempPos = dispAlignmentNumPos[iPositionIndex[0]]; break;
                                        case 2: wndTempPos = dispAlignmentNumPos[iPositionIndex[1]]; break;
                                        case 3: wndTempPos = dispAlignmentNumPos[iPositionIndex[2]]; break;
                                        case 4: wndTempPos = dispAlignmentNumPos[iPositionIndex[3]]; break;
                                    }
                                    SymbolDrawData nodeData = new SymbolDrawData(iNodeNumber,
                                        new PointF(wndTempPos.X - 4.0f, wndTempPos.Y - 5.0f), SizeF.Empty,
                                        new PointF(wndTempPos.X - 1.0f, wndTempPos.Y - 3.0f));
                                    if (!jointDrawDataList.Contains(nodeData))
                                    {
                                        jointDrawDataList.Add(nodeData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 描画に使用する座標等を更新する
        /// </summary>
        /// <param name="component">変化のあったコンポーネントのインデックス。</param>
        protected void UpdateComponentDrawPath(SslSolidData solidData, EcpComponentDrawData drawData)
        {
            // Missing arguments leave the entry's path unchanged.
            if (solidData == null || drawData == null)
            {
                return;
            }

            // ビューポートに基づいた描画に使用する座標を更新する
            // ビューポート描画確認で 使用する座標を決定する。
            List<int> drawIndexList = new List<int>();
            // Each block is asked for its face in ManualFace mode; blocks without one return a
            // negative index and are left out.
            int iRelationSize = solidData.Blocks.Count;
            int faceNumber = 0;
            FaceLocation faceChoice = FaceLocation.ManualFace;
            for (int j = 0; j < iRelationSize; ++j)
            {
                faceNumber = solidData.FaceIndexOf(j, faceChoice);
                if (faceNumber >= 0)
                {
                    // Face indices are stored one-based and converted back with minus one below.
                    drawIndexList.Add(faceNumber + 1);
                }
            }

            int iLoopVertSize = 0;
            int iVertSize = 0;
            // 三次元座標
            Point2d objTempPos = Point2d.Zero, objBeginPos = Point2d.Zero, objEndPos = Point2d.Zero;
            // 視覚座標
            PointF[] drawPos = new PointF[] { PointF.Empty, PointF.Empty};
            SslFaceData faceData = null;

            // Vertex numbers in the loops are one-based indices into this collection.
            Vector3dCollection vert = solidData.Vertices;

            GraphicsPath path = drawData.ShapesPath;
            // Resetting first means the path holds only the faces of this update, never leftovers
            // from an earlier projection.
            path.Reset();

            foreach (int iFaceIndex in drawIndexList)
            {
                faceData = solidData.Faces[iFaceIndex - 1];
                foreach (SslLoopData loopData in faceData.Loops)
                {
                    // The first vertex of the loop starts the chain of edges.
                    iVertSize = loopData.VertexNumberSet[0] - 1;
                    objBeginPos = (Point2d)(Point3d)vert[iVertSize];

                    iLoopVertSize = loopData.VertexNumberSet.Count;
                    for (int i = 1; i < iLoopVertSize; ++i)
                    {
                        iVertSize = loopData.VertexNumberSet[i] - 1;
                        // The 3D vertex is cast to 2D; the shapes were already transformed for the
                        // view direction in InitializeComponentDrawData.
                        objTempPos = (Point2d)(Point3d)vert[iVertSize];

                        // 視覚座標の取得
                        drawPos[0] = this.ToWindowPosition(objBeginPos);
                        drawPos[1] = this.ToWindowPosition(objTempPos);

                        // Each edge is projected with the current pan and zoom, so the path must
                        // be rebuilt whenever they change.
                        path.AddLine(drawPos[0], drawPos[1]);

                        objBeginPos = objTempPos;
                    }

                    iVertSize = loopData.VertexNumberSet[0] - 1;
                    objEndPos = (Point2d)(Point3d)vert[iVertSize];

                    // The last edge goes from the final vertex back to the first, closing the loop
                    // even if the vertex list does not repeat it.
                    path.AddLine(
                        this.ToWindowPosition(objBeginPos),
                        this.ToWindowPosition(objEndPos));

                    // Closing here ends each loop as its own figure, so holes in a face stay
                    // separate outlines.
                    path.CloseAllFigures();
                }
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ECP解析データを取得または設定します。
        /// </summary>
        public EcpDataSet DataResources
        {
            get { return _ecpDataSet; }
            // Reassigning moves the event subscription from the old data set to the new one before
            // anything is rebuilt.
            set
            { 
                // 参照元を削除するためのイベントを解除
                if (_ecpDataSet != null)
                {
                    _ecpDataSet.ComponentsChanged -= OnEcpComponentsChanged;
                }
                
                // Assigning null only detaches the old data set; the cached shapes and draw list
                // stay, but ExistDataResources turns false and OnPaint draws nothing.
                _ecpDataSet = value;
                
                if (_ecpDataSet != null)
                {
                    // 現在診ている参照元が変更するときのイベント処理を登録
                    _ecpDataSet.ComponentsChanged += OnEcpComponentsChanged;

                    // 描画用に3次元データ作成
                    this.InitializeComponentDrawData();
                    // This is the only call that passes true, so a new data set also recomputes
                    // the fit box used by the coordinate conversions.
                    this.UpdateComponentDrawData(true);
                }
            }
        }
        /// <summary>
        /// EcpDataSetが存在し、ECPビューがデータを保持しているかどうかを取得します。
        /// </summary>
        public bool ExistDataResources
        { get { return _ecpDataSet != null && _sslDataSet != null; } }
        /// <summary>
        /// グリッド上の接続番号を表示するかどうかを取得または設定します。
        /// </summary>
        /// <remarks>
        /// true : グリッド上に接続番号を表示します。
        /// false: グリッド上に接続番号を表示しません。
        /// </remarks>
        public bool VisibleAlignmentNumber
        {
            get { return _enabledAlignmentNumber; }
            set
            {
                // Setting the current value again does not repaint.
                if (value != _enabledAlignmentNumber)
                {
                    _enabledAlignmentNumber = value;
                    // Only a repaint is needed, since DrawComponent checks the flag at draw time.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// グリッド上のコンポーネント名稱を表示するかどうかを取得または設定します。
        /// </summary>
        /// <remarks>
        /// true : グリッド上にコンポーネント名稱を表示します。
        /// false: グリッド上にコンポーネント名稱を表示しません。
        /// </remarks>
        public bool VisibleComponentName
        {
            get { return _enabledComponentName; }
            set
            {
                if (value != _enabledComponentName)
                {
                    _enabledComponentName = value;
                    // Turning names off still leaves the hovered component's name visible, as
                    // DrawComponent shows.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// グリッドを表示するかどうかを取得または設定します。
        /// </summary>
        /// <remarks>
        /// true : グリッドを表示します。
        /// false: グリッドを表示しません。
        /// </remarks>
        public bool VisibleGrid
        {
            get { return _enabledGrid; }
            set
            {
                if (value != _enabledGrid)
                {
                    _enabledGrid = value;
                    // Besides the dots, this flag affects the drag corner marker and the snapping
                    // in OnMouseUp.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 節点番号を表示するかどうかを取得または設定します。
        /// </summary>
        /// <remarks>
        /// true : 節点番号を表示します。
        /// false: 節点番号を表示しません。
        /// </remarks>
        public bool VisibleJointNodeNumber
        {
            get { return _enabledJointNodeNumber; }
            set
            {
                if (value != _enabledJointNodeNumber)
                {
                    _enabledJointNodeNumber = value;
                    // Markers are already computed; the flag only decides whether DrawComponent
                    // draws them.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// オブジェクト原点を表示するかどうかを取得または設定します。
        /// </summary>
        /// <remarks>
        /// true : オブジェクト原点を表示します。
        /// false: オブジェクト原点を表示しません。
        /// </remarks>
        public bool VisibleOrigin
        {
            get { return _enabledOrigin; }
            set
            {
                if (value != _enabledOrigin)
                {
                    _enabledOrigin = value;
                    // Only a repaint is needed, since OnPaint checks the flag before calling
                    // DrawOrigin.
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// データ描画情報の描画情報を変更中であるかどうかを取得します。
        /// </summary>
        protected bool IsLockedDrawData { get { return _lockDrawData; } }
        /// <summary>
        /// ビューの拡大率の設定する。
        /// </summary>
        public float ViewScale
        {
            // The value is added to the fitted scale in ToWindowPosition and ToObjectPosition, so
            // 0 shows the fitted size.
            get { return _viewStates.ViewScale; }
            set
            {
                // A change needs new paths and markers because they are stored in window
                // coordinates.
                if (value != _viewStates.ViewScale)
                {
                    _viewStates.ViewScale = value;
                    // The fit box is kept; only the projection changes.
                    this.UpdateComponentDrawData(false);
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 情報描画の有効データを取得します。
        /// </summary>
        public EcpViewStateManager ViewStates
        {
            // Changes to these states raise Changed, which OnViewStatesChanged handles by
            // rebuilding and repainting.
            get { return _viewStates; }
        }
        #endregion

        #region イベント処理
        /// <summary>
        /// マウスボタンが押下時に発生するイベント処理を行います。
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Every press starts a drag; whether it pans or moves a component is decided below.
            base.OnMouseDown(e);

            _isDragging = true;
            _clickPosition = e.Location;

            // The cursor is saved so OnMouseUp can restore it after showing a drag cursor.
            _prevCursor = this.Cursor;

            // マウスオーバー
            int iIndex = _hitIndex;
            // Moving needs Shift and a component under the mouse; otherwise the drag pans the
            // view.
            if (Control.ModifierKeys == Keys.Shift && iIndex != -1)
            {
                // キーボードの Shift キーが押されており、コンポーネントをポイントしている時は移動する
                _isMoveMode = true;

                // _hitIndex is used as an index into the draw list.
                EcpComponentDrawData drawData = _drawDataList[iIndex];
                // バウンディングボックスをコンポーネントの大きさのサイズに変更する。境界設定
                RectangleF bounds = drawData.Bounds;

                // 図形パス取得
                GraphicsPath path = drawData.ShapesPath;

                // The component's path is shifted in place so its bounds start at 0,0;
                // DrawComponent then places the preview by translating a clone by NewLocation.
                using (Matrix matrix = new Matrix(1.0f, 0.0f, 0.0f, 1.0f, -bounds.X, -bounds.Y))
                {
                    path.Transform(matrix);
                }

                // データ格納
                _moveData.DataIndex = iIndex;
                // The stored path is the same object held by the draw entry, not a copy.
                _moveData.ShapePath = path;
                _moveData.OldLocation = bounds.Location;
                _moveData.NewLocation = bounds.Location;
                _moveData.Size = bounds.Size;
                // The corner nearest the press point becomes the corner snapped to the grid on
                // release.
                _moveData.RoundGridCorner = GetNearestCornerLocation(bounds, e.Location);

                this.Cursor = Cursors.NoMove2D;
            }
            else
            {
                // Panning shows the four-way cursor; component moves use the move cursor set
                // above.
                this.Cursor = Cursors.SizeAll;
            }
        }
        /// <summary>
        /// マウスオーバー位置のコンポーネントのインデックスを求めます。
        /// </summary>
        /// <param name="point">位置。</param>
        /// <returns>
        /// 当たり判定していて「真」の場合は、コンポーネント特定のインデックスを返します。
        /// 当たり判定していて「偽」の場合は-1を返します。
        /// </returns>
        public int TryHitTest(PointF point)
        {
            // Without data no component can be hit.
            if (!this.ExistDataResources) { return -1; }

            // Starts at -1 and is incremented before the first test, so the first component with
            // bounds gets index 0.
            BoundingBox3d box = BoundingBox3d.Empty;
            RectangleF position = RectangleF.Empty;
            bool isFound = false;
            int retvalue = -1;
            foreach (EcpComponent component in _ecpDataSet.EcpComponents)
            {
                box = component.Bounds;
                if (!box.IsEmpty)
                {
                    // Only components with non-empty bounds are counted, so the returned index
                    // counts those components alone.
                    ++retvalue;
                    position = this.ToWindowRectangle((BoundingBox2d)box);
                    // A hit test on each component's window rectangle; the first match in
                    // collection order wins.
                    if (position.Contains(point))
                    {
                        // Components other than rigid frames are hit anywhere inside their outer
                        // rectangle.
                        if (component.ComponentType != EcpComponentType.RigidBodyFrame)
                        {
                            isFound = true;
                            break;
                        }
                        else
                        {
                            // A rigid frame counts as hit only on its ring: the point must be
                            // inside the outer rectangle but outside the inner one.
                            EcpRigidBodyFrameParameter rigid = component.ComponentParameter as EcpRigidBodyFrameParameter;
                            if (rigid != null)
                            {
                                box = rigid.InnerBounds;
                                if (!box.IsEmpty)
                                {
                                    position = this.ToWindowRectangle((BoundingBox2d)box);
                                    // A point inside the inner rectangle of a frame is not a hit,
                                    // and the search continues with the next component.
                                    if (!position.Contains(point))
                                    {
                                        isFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // No hit gives -1 even though the counter has advanced.
            if (!isFound) { return -1; }
            return retvalue;
        }
        /// <summary>
        /// マウスポインタが移動するときに発生するイベント処理を行います。
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The hovered component is updated on every move, dragging or not, so the highlight
            // follows the mouse.
            base.OnMouseMove(e);

            // オーバーしているコンポーネントの当たり判定
            _hitIndex = this.TryHitTest(e.Location);

            if (_isDragging)
            {
                // The delta is taken from the previous event, so each move adds only its own step:
                // going from (100, 100) to (105, 98) gives (5, -2).
                Vector2d vector = new Vector2d(e.X - _clickPosition.X, e.Y - _clickPosition.Y);
                _clickPosition = e.Location;

                if (_isMoveMode)
                {
                    // In move mode only the preview position changes; the component data is
                    // written on release.
                    PointF location = _moveData.NewLocation;
                    location.X += (float)vector.X;
                    location.Y += (float)vector.Y;
                    _moveData.NewLocation = location;
                }
                else
                {
                    // When panning, the delta accumulates in _baseVector, which both coordinate
                    // conversions read.
                    _baseVector = _baseVector + vector;
                }
            }

            // Paths and markers are rebuilt on every move because they are stored in window
            // coordinates and panning changes them.
            this.UpdateComponentDrawData(false);
            this.Invalidate();
        }
        /// <summary>
        /// マウスボタンが解放されたときに発生するイベント処理を行います。
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing ends the drag whether it panned or moved a component.
            _isDragging = false;

            if (_isMoveMode)
            {
                // データを格納するインデックス
                int iIndex = _moveData.DataIndex;
                // A negative index means no component was stored for the move.
                if (iIndex >= 0)
                {
                    // The moved component and its shape are looked up by the index taken from the
                    // draw list.
                    EcpComponent component = _ecpDataSet.EcpComponents[iIndex];
                    SslSolidData solidData = _sslDataSet.Shapes[iIndex] as SslSolidData;
                    // パラメータと立体データの取得
                    EcpComponentParameter parameter = component.ComponentParameter;
                    if (parameter != null && solidData != null)
                    {
                        // 座標を変換して変更する
                        PointF movePos = _moveData.NewLocation;
                        // Adding the height turns the window top left into the bottom left, which
                        // becomes the object minimum corner after the Y flip.
                        movePos.Y += _moveData.Size.Height;
                        Point2d objRound = Point2d.Zero;
                        GeometricRotateFlipType rotateFlipType = component.RotateFlipType;
                        // Rotated components are moved by a delta instead, since their window
                        // rectangle is not the parameter's unrotated bounds.
                        if (rotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
                        {
                            PointF oldPos = _moveData.OldLocation;
                            oldPos.Y += _moveData.Size.Height;
                            // The move is the object-space difference between the new and the old
                            // bottom left corners.
                            objRound = this.ToObjectPosition(movePos);
                            objRound -= (Vector2d)this.ToObjectPosition(oldPos);

                            Vector2d move = (Vector2d)objRound;
                            // The delta is rotated back into the component's unrotated frame
                            // before it is added to the parameter bounds.
                            move.RotateFlip(rotateFlipType, true);
                            {
                                // 回転の中心が異なっていると描画時矩形の移動で移動する
                                BoundingBox3d bounds = parameter.Bounds;
                                // Adding the delta to the parameter's current minimum moves the
                                // unrotated bounds by the same amount the rotated image moved.
                                objRound = (Point2d)bounds.MinLocation;
                                objRound += move;
                            }
                        }
                        else
                        {
                            // Without rotation the new bottom left window corner converts directly
                            // to the new object minimum.
                            objRound = this.ToObjectPosition(movePos);
                        }

                        // グリッド上に丸める
                        if (_enabledGrid)
                        {
                            // Snapping uses the parameter's own size, so the chosen corner lands
                            // on a grid point.
                            objRound = this.RoundCoordinates(
                                objRound, (Size2d)parameter.Bounds.Size, _moveData.RoundGridCorner);
                        }

                        // 座標を書き換え
                        parameter.UpdateBounds(
                            new Point3d(objRound.X, objRound.Y, parameter.Bounds.Z));
                    }
                }

                // Leaving move mode stops DrawComponent from drawing the preview.
                _isMoveMode = false;
                _moveData.Dispose();
            }

            // Restores the cursor saved in OnMouseDown for both panning and moving.
            this.Cursor = _prevCursor;
        }
        /// <summary>
        /// IDE(ECPビュー建形編集器)を描画します。
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Without both data sets the control paints only its base content.
            if (this.ExistDataResources)
            {
                // The drawing below runs with antialiasing and the original mode is restored
                // afterwards.
                Graphics graphics = e.Graphics;
                // 描画品質設定を保存する。
                SmoothingMode oldMode = graphics.SmoothingMode;
                
                // 描画品質をアンチエリアにする。
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // グリッドを画図
                if (_enabledGrid)
                {
                    // The grid goes first, then the origin and then the components, so components
                    // are drawn over the grid dots and axes.
                    DrawGrid(graphics);
                }

                // 原点を画図
                if (_enabledOrigin)
                {
                    DrawOrigin(graphics);
                }

                // 部品を画図
                this.DrawComponent(graphics);

                // 保存していた描画品質を設定する。
                graphics.SmoothingMode = oldMode;
            }
        }
        /// <summary>
        /// イベント処理を実行するときに発生します。
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A zero size can occur when the control is minimized, and the coordinate math works
            // with the control's width and height.
            if (this.Width > 0 && this.Height > 0)
            {
                // Paths are rebuilt because the fitted scale depends on the control size.
                this.UpdateComponentDrawData(false);
                this.Invalidate();
            }
        }
        /// <summary>
        /// EcpComponentsが変更されるときに発生します。
        /// </summary>
        public event EventHandler EcpComponentsChanged;
        /// <summary>
        /// ViewStatesが変更されるときに発生します。
        /// </summary>
        protected void OnViewStatesChanged(object sender, EventArgs e)
        {
            // 各描画状態が変更されていればデータを更新する。
            if (this.ExistDataResources)
            {
                // Palette or view-state changes can move markers, so paths and symbols are rebuilt
                // before the repaint.
                this.UpdateComponentDrawData(false);
                this.Invalidate();
            }
        }
        /// <summary>
        /// Handles the data set's ComponentsChanged event: rebuilds the shapes and drawing data,
        /// repaints, then raises EcpComponentsChanged with the original sender and arguments.
        /// </summary>
        protected virtual void OnEcpComponentsChanged(object sender, EventArgs e)
        {
            if (this.ExistDataResources)
            {
                // The shapes are converted again before the paths are rebuilt, so the drawing
                // matches the changed components.
                this.InitializeComponentDrawData();
                this.UpdateComponentDrawData(false);
                this.Invalidate();
            }

            // The event is raised even when the view holds no data, so listeners still hear about
            // every change.
            if (EcpComponentsChanged != null)
            {
                EcpComponentsChanged(sender, e);
            }
        }
        #endregion
    }
}
