/*
 * Holds the state of one component being moved: its data index, old and new location, size, grid
 * corner to round to, and a private copy of its outline path, which it owns and frees on Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obmenix.Mems.Libraries.Windows.Controls
{
    public class MovingComponentData: IDisposable
    {
        private GraphicsPath _shapePath = null;
        
        /// <summary>
        /// Stays -1 until a caller assigns an index.
        /// </summary>
        private int _dataIndex = -1;
        private PointF _oldLocation = PointF.Empty;
        private PointF _newLocation = PointF.Empty;
        private SizeF _size = SizeF.Empty;
        private RoundAnchor _roundCorner = RoundAnchor.None;

        public MovingComponentData()
        {
        }
        
        #region IDisposable Members
        /// <summary>
        /// Frees only the outline path and does nothing when no path was ever assigned.
        /// </summary>
        public void Dispose()
        {
            if (_shapePath != null)
                _shapePath.Dispose();
            
        }
        #endregion
        
        public int DataIndex
        {
            get
            {
                return _dataIndex;
            }
            set
            {
                _dataIndex = value;
            }
        }
        
        public PointF NewLocation
        {
            get
            {
                return _newLocation;
            }
            set
            {
                _newLocation = value;
            }
        }
        
        public PointF OldLocation
        {
            get
            {
                return _oldLocation;

            }
            set
            {
                _oldLocation = value;
            }
        }
        
        public RoundAnchor RoundGridCorner
        {
            get
            {
                return _roundCorner;
            }
            set
            {
                _roundCorner = value;
            }
        }
        
        public SizeF Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
        
        /// <summary>
        /// The getter returns the owned instance itself, so disposing the returned path also
        /// disposes the one held here.
        /// </summary>
        public GraphicsPath ShapePath
        {
            get
            {
                return _shapePath;
            }
            set
            {
                //need to clone value passed in as it is a refernece type
                //with the potential for modification 
                GraphicsPath clone = value.Clone() as GraphicsPath;
                
                // The copy is made before the old path is disposed, so assigning ShapePath to
                // itself still works. A null value throws on Clone before the old path is touched.
                if (_shapePath != null)
                {
                    _shapePath.Dispose();
                    _shapePath = null;
                }
                
                _shapePath = clone;
            }
        }        
    }
}
