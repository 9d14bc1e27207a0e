/*
 * Models rows of a geometry arrangement table. Each GeometryArrangementTableRow wraps a
 * GeometryAlignmentTableData record together with start, end and center positions, a direction
 * flag and an ordered list of nearest-neighbor entries. GeometryArrangementTable ties one
 * component type to a collection of such rows. Neighbor entries are appended, read back and
 * removed by index, so every index-based getter relies on insertion order, and removing an entry
 * shifts the index of every later one. ToString flattens a row into separator-joined text with one
 * line per neighbor entry.
 */
using System.Collections;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    class GeometryArrangementTableRow
    {
        #region 内包クラス
        /// <summary>
        /// Entries are stored boxed in an untyped ArrayList, so each cast back yields a copy.
        /// Changing a field of a value read from the list does not change the stored entry.
        /// </summary>
        internal struct NearestNeighborData
        {
            public string ComponentName;
            public double Distance;
            public double SecondaryDistance;
            public int RowNumber;

            public NearestNeighborData(string componentName, double distance, double secondaryDistance, int rowNumber)
            {
                ComponentName = componentName;
                Distance = distance;
                SecondaryDistance = secondaryDistance;
                RowNumber = rowNumber;
            }
        }
        #endregion

        #region フィールド
        protected GeometryAlignmentTableData _tableData;
        protected DirectionFlag _directionFlag;
        protected Vector3d _startVector = Vector3d.Zero;
        protected Vector3d _endVector = Vector3d.Zero;
        protected Vector3d _centerVector = Vector3d.Zero;
        /// <summary>
        /// Holds NearestNeighborData values in insertion order. The index arguments of the getters
        /// and of RemoveNearestNeighborData are positions in this list.
        /// </summary>
        protected ArrayList _nearestDataArray = new ArrayList();
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Builds a fresh table data record, passing the numbers in the order shown; the direction
        /// flag keeps its default value and the three vectors start at zero.
        /// </summary>
        public GeometryArrangementTableRow(EcpComponentType componentType, int boxNumber, int boudaryNumber, int alignmentNumber, int nodeNumber, ConfigurationNumberType configNumberType)
        {
            _tableData = new GeometryAlignmentTableData(componentType, boxNumber, boudaryNumber, alignmentNumber, nodeNumber, configNumberType);
        }

        public GeometryArrangementTableRow(GeometryAlignmentTableData tableData)
        {
            _tableData = tableData;
        }
        #endregion

        #region インスタンスメソッド
        /// <summary>
        /// Silently ignores the entry when either distance is negative or the row number is zero or
        /// less, so the caller gets no signal that nothing was added. Zero distances are accepted.
        /// </summary>
        public void AddNearestNeighborData(string componentName, double distance, double secondaryDistance, int rowNumber)
        {
            if (distance < 0 || secondaryDistance < 0 || rowNumber <= 0)
            {
                return;
            }

            _nearestDataArray.Add(new NearestNeighborData(componentName, distance, secondaryDistance, rowNumber));
        }

        public void ClearNearestNeighborData()
        {
            _nearestDataArray.Clear();
        }

        /// <summary>
        /// Out-of-range indices return sentinels instead of throwing: an empty name here,
        /// double.MaxValue from both distance getters and -1 from the row-number getter. Callers
        /// must test for these values.
        /// </summary>
        public string GetNearestNeighborComponentName(int index)
        {
            if (index < 0 || index >= _nearestDataArray.Count)
            {
                return string.Empty;
            }

            return ((NearestNeighborData)_nearestDataArray[index]).ComponentName;
        }

        public double GetNearestNeighborDistance(int index)
        {
            if (index < 0 || index >= _nearestDataArray.Count)
            {
                return double.MaxValue;
            }

            return ((NearestNeighborData)_nearestDataArray[index]).Distance;
        }

        public int GetNearestNeighborRowNumber(int index)
        {
            if (index < 0 || index >= _nearestDataArray.Count)
            {
                return -1;
            }

            return ((NearestNeighborData)_nearestDataArray[index]).RowNumber;
        }

        public double GetSecondaryNeighborDistance(int index)
        {
            if (index < 0 || index >= _nearestDataArray.Count)
            {
                return double.MaxValue;
            }

            return ((NearestNeighborData)_nearestDataArray[index]).SecondaryDistance;
        }

        /// <summary>
        /// Unlike the getters, this method does no range check. An invalid index makes
        /// ArrayList.RemoveAt throw ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveNearestNeighborData(int index)
        {
            _nearestDataArray.RemoveAt(index);
        }

        public override string ToString()
        {
            string separator = ", ";
            return ToString(separator);
        }

        /// <summary>
        /// Writes the box number, boundary number, start vector, end vector, alignment number and
        /// center vector. It then writes the distance, secondary distance and row number of each
        /// neighbor entry. Component names are never written.
        /// </summary>
        public string ToString(string separator)
        {
            string buffer = _tableData.BoxNumber.ToString();
            buffer = buffer + separator + _tableData.BoundaryNumber.ToString();
            buffer = buffer + separator + "(" + _startVector.ToString("e", ", ") + ")";
            buffer = buffer + separator + "(" + _endVector.ToString("e", ", ") + ")";
            buffer = buffer + separator + _tableData.AlignmentNumber.ToString();
            buffer = buffer + separator + "(" + _centerVector.ToString("e", ", ") + ")";
            // Repeats the separator six times in all (one plus five more), e.g. ", , , , , , " for
            // ", ".
            string secondSeparator = separator;
            for (int i = 0; i < 5; i++)
            {
                secondSeparator += separator;
            }
            int nearestDataCount = _nearestDataArray.Count;
            // The first entry continues the header line, and each later entry starts on a new
            // line, led by the six separators. With separator "," and two entries the text ends
            // "center),,,,,,d1,s1,r1\n,,,,,,d2,s2,r2".
            for (int i = 0; i < nearestDataCount; i++)
            {
                NearestNeighborData data = ((NearestNeighborData)_nearestDataArray[i]);
                buffer = buffer + secondSeparator + data.Distance.ToString("e");
                buffer = buffer + separator + data.SecondaryDistance.ToString("e");
                buffer = buffer + separator + data.RowNumber.ToString();
                buffer += "\n";
            }
            // Drops the "\n" left after the last entry. With no entries nothing was appended, so
            // nothing is removed.
            if (nearestDataCount > 0)
            {
                buffer = buffer.Remove(buffer.Length - 1);
            }
            return buffer;
        }
        #endregion

        #region インスタンスプロパティ
        public Vector3d CenterPosition
        {
            get
            {
                return _centerVector;
            }
            set
            {
                _centerVector = value;
            }
        }

        public DirectionFlag Direction
        {
            get
            {
                return _directionFlag;
            }
            set
            {
                _directionFlag = value;
            }
        }

        public Vector3d EndPosition
        {
            get
            {
                return _endVector;
            }
            set
            {
                _endVector = value;
            }
        }

        public int NearestNeighborDataCount
        {
            get
            {
                return _nearestDataArray.Count;
            }
        }

        public Vector3d StartPosition
        {
            get
            {
                return _startVector;
            }
            set
            {
                _startVector = value;
            }
        }

        public GeometryAlignmentTableData TableData
        {
            get
            {
                return _tableData;
            }
            set
            {
                _tableData = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Associates one component type, fixed at construction, with a row collection created empty.
    /// The Rows reference has no setter, so only the collection's contents can change.
    /// </summary>
    class GeometryArrangementTable
    {
        #region フィールド
        protected readonly EcpComponentType _componentType;
        protected GeometryArrangementTableRowCollection _rows;
        #endregion

        #region コンストラクタ
        public GeometryArrangementTable(EcpComponentType componentType)
        {
            _componentType = componentType;
            _rows = new GeometryArrangementTableRowCollection();
        }
        #endregion

        #region インスタンスプロパティ
        public EcpComponentType ComponentType
        {
            get
            {
                return _componentType;
            }
        }

        public GeometryArrangementTableRowCollection Rows
        {
            get
            {
                return _rows;
            }
        }
        #endregion
    }
}
