/*
 * Holds the loops that make up one face of solid data. The face owns its loop collection from
 * construction, and the Loops property hands out that same collection, so callers add or remove
 * loops on it directly. Copy builds a new face whose collection is filled with copies of each
 * loop.
 */
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
    /// <summary>
    /// 面を構成するのに必要な各データを保持します。
    /// </summary>
    public class SslFaceData
    {
        #region Field

        /// <summary>
        /// 当該面が保有するループデータを格納します。
        /// </summary>
        protected SslLoopDataCollection _loops;

        #endregion

        #region Constructor

        /// <summary>
        /// SslFaceDataクラスのインスタンスを生成します。
        /// </summary>
        public SslFaceData()
        {
            // The collection is created here, so Loops and NumberOfLoop never see null.
            this._loops = new SslLoopDataCollection();
        }

        #endregion

        #region Method

        /// <summary>
        /// このインスタンスと同じ値を保有する新しいインスタンを生成して返します。
        /// </summary>
        /// <returns>このインスタンスと同一の値を保持するオブジェクト。</returns>
        public virtual SslFaceData Copy()
        {
            SslFaceData clone = new SslFaceData();
            // Each loop is copied by its own Copy method, so the clone never shares loop objects
            // with the original.
            foreach (SslLoopData loop in this._loops) { clone.Loops.Add(loop.Copy()); }
            return clone;
        }

        #endregion

        #region Property

        /// <summary>
        /// この面が保有するループの数を取得します。
        /// </summary>
        public int NumberOfLoop
        {
            // Reflects the live collection, so it changes as soon as loops are added through
            // Loops.
            get { return this._loops.Count; }
        }

        /// <summary>
        /// この面が保有するループを表すコレクション(<see cref="SslLoopDataCollection"/>)を
        /// 意味する<see cref="SslLoopDataCollection"/>オブジェクトを取得します。
        /// </summary>
        public SslLoopDataCollection Loops
        {
            // Returns the face's own collection, not a copy.
            get { return this._loops; }
        }

        #endregion
    }
}
