/*
 * Gives a list of GeometryArrangementTableRow items typed access over the ArrayList that
 * CollectionBase keeps, casting on read so callers need no casts. Every member works on InnerList
 * directly, so CollectionBase's On hooks are never called.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    internal class GeometryArrangementTableRowCollection : CollectionBase
    {
        /// <summary>
        /// Checks the index itself so a bad index raises IndexOutOfRangeException; with three rows,
        /// index 3 or -1 throws on get and set alike.
        /// </summary>
        public GeometryArrangementTableRow this[int index]
        {
            get
            {
                if (index < 0 || index >= InnerList.Count)
                    throw new IndexOutOfRangeException();

                return (GeometryArrangementTableRow)InnerList[index];
            }
            set
            {
                if (index < 0 || index >= InnerList.Count)
                    throw new IndexOutOfRangeException();

                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Returns the new row's zero-based position, so the first row added gives 0.
        /// </summary>
        public int Add(GeometryArrangementTableRow tableRow)
        {
            return InnerList.Add(tableRow);
        }
        public void AddRange(GeometryArrangementTableRow[] tableRowArray)
        {
            InnerList.AddRange(tableRowArray);
        }
        public bool Contains(GeometryArrangementTableRow tableRow)
        {
            return InnerList.Contains(tableRow);
        }
        public void CopyTo(GeometryArrangementTableRow[] tableRowArray, int index)
        {
            InnerList.CopyTo(tableRowArray, index);
        }
        /// <summary>
        /// Matches rows by Equals and returns -1 when none matches.
        /// </summary>
        public int IndexOf(GeometryArrangementTableRow tableRow)
        {
            return InnerList.IndexOf(tableRow);
        }
        /// <summary>
        /// Accepts 0 to Count, where Count appends at the end.
        /// </summary>
        public void Insert(int index, GeometryArrangementTableRow tableRow)
        {
            InnerList.Insert(index, tableRow);
        }
        /// <summary>
        /// Removes only the first matching row; a row not in the list is ignored.
        /// </summary>
        public void Remove(GeometryArrangementTableRow tableRow)
        {
            InnerList.Remove(tableRow);
        }
    }
}
