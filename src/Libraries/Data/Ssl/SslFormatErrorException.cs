using System;

namespace Obmenix.Mems.Libraries.Data.Ssl
{
    /// <summary>
    /// SSLフォーマットが不正なことを表す例外クラスです。
    /// </summary>
    public class SslFormatErrorException : Exception
    {
        /// <summary>
        /// <see cref="SslFormatErrorException"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public SslFormatErrorException() : base()
        {
        }

        /// <summary>
        /// 発生した例外についての説明を表す指定された メッセージを使用して、
        /// <see cref="SslFormatErrorException"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外の原因を説明するメッセージ。</param>
        public SslFormatErrorException(string message) : base(message)
        {
        }
    }
}
