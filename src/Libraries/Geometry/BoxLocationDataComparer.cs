/*
 * Orders boxes by how close their nearest edge midpoint lies to a fixed origin in the XY plane,
 * for sorting through the non-generic IComparer. Each box is paired with an integer index in
 * BoxLocationData, so after sorting the caller can still tell which item each box belongs to. The
 * comparer keeps only the origin, flattened to Z = 0 when it is built, and Compare reads nothing
 * else.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;
using Obmenix.Mems.Libraries.Geometry.Geometry2D;

namespace Obmenix.Mems.Libraries.Geometry
{
    public sealed class BoxLocationDataComparer: IComparer
    {
        /// <summary>
        /// Immutable pair of an index and a box; Compare reads only the box.
        /// </summary>
        public struct BoxLocationData
        {
            int _dataIndex;
            BoundingBox3d _box;

            public BoxLocationData(int dataIndex, BoundingBox3d box)
            {
                _dataIndex = dataIndex;
                _box = box;
            }

            public int DataIndex
            {
                get { return _dataIndex; }
            }

            public BoundingBox3d Box
            {
                get { return _box; }
            }
        }

        #region Declarations

        Point3d _originPos = Point3d.Zero;

        #endregion

        private BoxLocationDataComparer()
        {
        }

        public BoxLocationDataComparer(Point3d origin)
        {
            _originPos = origin;
            // Z is cleared because every point measured in Compare lies at Z = 0, so neither the
            // boxes' depth nor the origin's height affects the order.
            _originPos.Z = 0.0;
        }

        /// <summary>
        /// For each box, takes the midpoints of its bottom, left, top and right edges and keeps the
        /// smallest distance to the origin; the nearer box sorts first. Example: origin (0, 0) and
        /// a box from X 2 to 4, Y 0 to 2 give points (3, 0), (2, 1), (3, 2), (4, 1) and a minimum
        /// of √5 ≈ 2.24.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            // Both arguments must be boxed BoxLocationData values; any other type throws
            // ArgumentException.
            if (x.GetType() != typeof(BoxLocationData) || y.GetType() != typeof(BoxLocationData))
                throw new ArgumentException();

            BoxLocationData locDataX = (BoxLocationData)x;
            BoxLocationData locDataY = (BoxLocationData)y;
            double[] dist = new double[] { 0.0, 0.0 };
            double[] distMin = new double[] { double.MaxValue, double.MaxValue };

            Point3d centerPosX = locDataX.Box.CenterPosition;
            Point3d centerPosY = locDataY.Box.CenterPosition;
            Point3d[,] planePos = new Point3d[,] {{new Point3d(centerPosX.X, locDataX.Box.Bottom, 0.0), 
                                                            new Point3d(locDataX.Box.Left, centerPosX.Y, 0.0), 
                                                            new Point3d(centerPosX.X, locDataX.Box.Top, 0.0), 
                                                            new Point3d(locDataX.Box.Right, centerPosX.Y, 0.0)}, 
                                                            {new Point3d(centerPosY.X, locDataY.Box.Bottom, 0.0), 
                                                            new Point3d(locDataY.Box.Left, centerPosY.Y, 0.0), 
                                                            new Point3d(centerPosY.X, locDataY.Box.Top, 0.0), 
                                                            new Point3d(locDataY.Box.Right, centerPosY.Y, 0.0)}};
            Vector3d[] vecDist = new Vector3d[] { Vector3d.Zero, Vector3d.Zero };
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    vecDist[i] = planePos[i, j] - _originPos;
                    dist[i] = vecDist[i].Length;

                    if (dist[i] < distMin[i])
                        distMin[i] = dist[i];
                }
            }

            // Equal minima fall through to 0.
            if (distMin[0] > distMin[1])
                return 1;
            if (distMin[0] < distMin[1])
                return -1;

            return 0;
        }
    }
}
