using System;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// 構成要素とノード番号の情報へのアクセスを提供します。
    /// </summary>
    public struct ComponentJointInfo
    {
        private string _componentName;
        private int _nodePointNumber;
        private string _dataSeparator;

        /// <summary>
        /// ComponentJointInfo構造体の新しいインスタンスを生成します。
        /// </summary>
        /// <param name="componentName">構成要素名。</param>
        /// <param name="nodePointNumber">ノード番号。</param>
        public ComponentJointInfo(string componentName, int nodePointNumber)
        {
            this._componentName = componentName;
            this._nodePointNumber = nodePointNumber;
            // Every constructed value starts with ", " as separator; default(ComponentJointInfo)
            // has a null separator and a null name.
            this._dataSeparator = ", ";
        }

        /// <summary>
        /// 指定したオブジェクトがこのインスタンスと等しいかどうかを調べます。
        /// </summary>
        /// <param name="obj">このインスタンスと比較する<see cref="object"/>。</param>
        /// <returns>objがこのインスタンスと等しい場合はtrue、それ以外の場合はfalse。</returns>
        /// <exception cref="NullReferenceException">objがnullであるか、またはこのインスタンスの型と異なる型です。</exception>
        public override bool Equals(object obj)
        {
            // obj is dereferenced directly, so a null argument throws rather than returning false,
            // as the exception tag records.
            return obj.GetType() == typeof(ComponentJointInfo) && this == (ComponentJointInfo)obj;
        }

        /// <summary>
        /// このインスタンスのハッシュ コードを返します。
        /// </summary>
        /// <returns>32 ビット符号付き整数のハッシュ コード。</returns>
        public override int GetHashCode()
        {
            // Throws on a null component name, so a default instance cannot be hashed.
            return this._componentName.GetHashCode() ^ this._nodePointNumber.GetHashCode();
        }

        /// <summary>
        /// 現在のインスタンスを表す文字列を表す<see cref="string"/>文字列を返します。
        /// </summary>
        /// <returns>現在のインスタンスを表す<see cref="string"/>文字列。</returns>
        public override string ToString()
        {
            return this._componentName.ToString() + this._dataSeparator + this._nodePointNumber;
        }

        /// <summary>
        /// 指定した2つの情報が等しいかどうかを調べます。
        /// </summary>
        /// <param name="left">左辺値。</param>
        /// <param name="right">右辺値。</param>
        /// <returns>left と right が等しい場合は true、それ以外の場合は false。</returns>
        public static bool operator ==(ComponentJointInfo left, ComponentJointInfo right)
        {
            // The separator is not compared, so two values differing only in separator are equal,
            // keeping this consistent with GetHashCode.
            if (left._componentName != right._componentName) { return false; }
            if (left._nodePointNumber != right._nodePointNumber) { return false; }
            return true;
        }

        /// <summary>
        /// 指定した2つの情報が等しくないかどうかを調べます。
        /// </summary>
        /// <param name="left">左辺値。</param>
        /// <param name="right">右辺値。</param>
        /// <returns>left と right が等しくない場合は true、それ以外の場合は false。</returns>
        public static bool operator !=(ComponentJointInfo left, ComponentJointInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// 構成要素名を取得または設定します。
        /// </summary>
        public string ComponentName
        {
            get { return this._componentName; }
            set { this._componentName = value; }
        }

        /// <summary>
        /// ノード番号を取得または設定します。
        /// </summary>
        public int NodePointNumber
        {
            get { return this._nodePointNumber; }
            set { this._nodePointNumber = value; }
        }

        /// <summary>
        /// データ区切り文字を取得または設定します。
        /// </summary>
        public string DataSeparator
        {
            get { return this._dataSeparator; }
            set { this._dataSeparator = value; }
        }
    }
}
