/*
 * Computes cosine and sine from a precomputed table with linear interpolation, and uses them to
 * build polygon vertices that approximate a circle. The static constructor fills the table once,
 * before any member runs. Cos folds every angle into the first quarter turn and interpolates
 * between neighbouring entries. Sin shifts its angle by a quarter turn and calls Cos, and
 * GetLinearCircle calls both for each vertex.
 */
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using System;

namespace Obmenix.Mems.Libraries.Geometry
{
    public static class GeometricDataSupporter
    {
        #region Constant & Static Variable
        /// <summary>
        /// Number of table entries; GetLinearCircle also uses it as the exclusive upper bound on
        /// the vertex count.
        /// </summary>
        private const uint _DATA_TABLE_SIZE = 1000;
        private const double _halfPI = 1.5707963267948966;

        /// <summary>
        /// Table step, equal to _halfPI divided by _DATA_TABLE_SIZE, so the entries cover angles
        /// from 0 up to just under a quarter turn.
        /// </summary>
        private const double _DATA_INTERVAL = 0.0015707963267948967;

        /// <summary>
        /// Cosine values at successive multiples of the table step, filled by the static
        /// constructor.
        /// </summary>
        static double[] _cosTable;
        #endregion

        #region Constructor
        static GeometricDataSupporter()
        {
            _cosTable = new double[_DATA_TABLE_SIZE];

            double theta = 0.0;

            for (int i = 0; i < _DATA_TABLE_SIZE; i++)
            {
                theta = i * _DATA_INTERVAL;
                _cosTable[i] = Math.Cos(theta);
            }
        }
        #endregion

        #region Method
        public static double Cos(double theta)
        {
            if (theta < 0.0)
            {
                theta = -theta;
            }

            double sign = 1;
            double value = theta / Math.PI;

            // Strips whole turns, leaving value in [0, 2) measured in half turns; e.g. theta = 5π
            // gives 5 - 2*2 = 1.
            value -= 2 * (int)(0.5 * value);
            // cos(2π − x) = cos x folds the second half turn onto the first.
            if (value > 1)
            {
                value = 2 - value;
            }
            // cos(π − x) = −cos x folds into the first quarter turn and flips the sign; e.g. 3π/4
            // becomes π/4 with sign −1, giving about −0.7071.
            if (value > 0.5)
            {
                value = 1 - value;
                sign = -1;

            }

            theta = value * Math.PI;

            int index = (int)(theta / _DATA_INTERVAL);
            // An angle at or past the last entry has no right-hand neighbour to interpolate with,
            // so it returns 0, the cosine of a quarter turn.
            if (index >= (_DATA_TABLE_SIZE - 1))
            {
                return 0;
            }

            double theta1 = index * _DATA_INTERVAL;
            double theta2 = (index + 1) * _DATA_INTERVAL;

            // Weights each neighbouring entry by the distance to the other one; dividing by the
            // step below makes the two weights sum to 1.
            double result = ((theta2 - theta) * _cosTable[index] + (theta - theta1) * _cosTable[index + 1]);

            return sign * (result / _DATA_INTERVAL);
        }

        public static double Sin(double theta)
        {
            // Uses sin θ = cos(θ − π/2).
            return Cos(theta - _halfPI);
        }

        public static Vector3d[] GetLinearCircle(Point3d center, double radius, uint numberOfVertex)
        {
            // numberOfVertex is unsigned, so <= 0 only catches zero; null comes back for a zero
            // radius, zero vertices, or 1000 or more vertices.
            if (radius == 0 || numberOfVertex <= 0 || numberOfVertex >= _DATA_TABLE_SIZE)
            {
                return null;
            }

            double theta = 0.0;
            // Even angular spacing; e.g. 4 vertices give angles 0, π/2, π and 3π/2.
            double delta = 2 * Math.PI / numberOfVertex;

            Vector3d[] vertices = new Vector3d[numberOfVertex];
            for (uint i = 0; i < numberOfVertex; i++)
            {
                theta = i * delta;

                vertices[i].X = radius * Cos(theta);
                vertices[i].Y = radius * Sin(theta);
                vertices[i].Z = 0;

                // Moves each vertex, built in the XY plane around the origin, by center.
                vertices[i] = (Vector3d)(center + vertices[i]);
            }

            return vertices;
        } 
        #endregion
    }
}
