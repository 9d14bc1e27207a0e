using System;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
	/// <summary>
	/// <para>Ecpデータのformat異常を示すExceptionクラス。</para>
	/// <para>Exception class which indicates of the Ecp data format abnormal.</para>
	/// </summary>
	public class EcpFormatErrorException : Exception
	{
		#region コンストラクタ

		/// <summary>
		/// <para>EcpFormatErrorExceptionクラスの初期化。</para>
		/// <para>Initialize EcpFormatErrorException class.</para>
		/// </summary>
		public EcpFormatErrorException() : base() { }

		/// <summary>
		/// <para>EcpFormatErrorExceptionクラスの初期化。</para>
		/// <para>Initialize EcpFormatErrorException class.</para>
		/// </summary>
		/// <param name="message">エラーメッセージ。</param>
		public EcpFormatErrorException(string message) : base(message) { }
		#endregion
	}
}
