using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace Obmenix.Mems.Utility.CadEcpConv {
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public partial class VersionInfoForm : Form {
        #region Fields

        private Form _owner = null;

        #endregion

        #region Constructors

        /// <summary>
        /// 新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="owner">オーナ・フォーム</param>
        public VersionInfoForm( Form owner ) {
            // InitializeComponent creates the controls that the rest of the constructor assigns
            // to, so it has to run first.
            InitializeComponent();

            _owner = owner;

            Bitmap icon = Properties.Resources.CadEcpConvIcon64;
            // White pixels become transparent so the gradient painted by panelImage_Paint shows
            // around the icon, as the picture box has a transparent background.
            icon.MakeTransparent( Color.White );
            _pictureBoxIcon.Image = icon;

            _labelProductName.Text = Application.ProductName;
            _labelProductVersion.Text = "Version " + Application.ProductVersion;
            _labelCompanyName.Text = Application.CompanyName;


            Assembly entryAssembly = Assembly.GetEntryAssembly();
            object[] copyright = entryAssembly.GetCustomAttributes( typeof( AssemblyCopyrightAttribute ), false );
            string copyrightString = string.Empty;
            if ( copyright != null && copyright.Length > 0 ) {
                copyrightString = ((AssemblyCopyrightAttribute)copyright[ 0 ]).Copyright;
            }
            _labelCopyright.Text = copyrightString;

            object[] description = entryAssembly.GetCustomAttributes( typeof( AssemblyDescriptionAttribute ), false );
            string descriptionString = string.Empty;
            if ( description != null && description.Length > 0 ) {
                descriptionString = ((AssemblyDescriptionAttribute)description[ 0 ]).Description;
            }
            _labelDescription.Text = descriptionString;
        }

        #endregion

        #region Methods

        #region ClickCallbacks

        private void panelImage_Paint( object sender, PaintEventArgs e ) {
            Graphics graphics = e.Graphics;
            Rectangle baseRect = _panelImage.ClientRectangle;

            // Fills the whole image row left to right from royal blue to light blue, then writes
            // the title in white over it at (80, 20).
            using ( LinearGradientBrush brush = new LinearGradientBrush( baseRect,
                Color.RoyalBlue,
                Color.LightBlue,
                LinearGradientMode.Horizontal ) ) {
                graphics.FillRectangle( brush, baseRect );
            }

            using ( Font font = new Font( "Impact", 30.0f ) ) {
                using ( SolidBrush brush = new SolidBrush( Color.White ) ) {
                    graphics.DrawString( "Cad Ecp Conv.", font, brush, new PointF( 80, 20.0f ) );
                }
            }
        }


        private void panelVersionInfo_Paint( object sender, PaintEventArgs e ) {
            Graphics graphics = e.Graphics;
            Rectangle baseRect = _panelVersionInfo.ClientRectangle;
            // Only the top 50 pixels get the blue-to-white fade; below that the panel's white
            // BackColor shows.
            baseRect.Height = 50;

            using ( LinearGradientBrush brush = new LinearGradientBrush( baseRect,
                Color.RoyalBlue,
                Color.White,
                LinearGradientMode.Vertical ) ) {
                graphics.FillRectangle( brush, baseRect );
            }
        }


        private void flowLayoutPanelButtons_Paint( object sender, PaintEventArgs e ) {
            Graphics graphics = e.Graphics;
            Rectangle baseRect = _flowLayoutPanelButtons.ClientRectangle;

            // Shades the button row from white at the top to light gray at the bottom.
            using ( LinearGradientBrush brush = new LinearGradientBrush( baseRect,
                Color.White,
                Color.LightGray,
                LinearGradientMode.Vertical ) ) {
                graphics.FillRectangle( brush, baseRect );
            }
        }


        private void buttonOK_Click( object sender, EventArgs e ) {
            Close();
        }

        #endregion


        #region Utility

        /// <summary>
        /// 使用しているすべてのリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。 他方、アンマネージ リソースだけを解放する場合は false。</param>
        protected override void Dispose( bool disposing ) {
            // components is disposed only on the managed path, when disposing is true;
            // base.Dispose then releases the form itself.
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #endregion
    }
}
