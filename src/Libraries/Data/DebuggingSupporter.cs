using System;
using System.IO;

namespace Obmenix.Mems.Libraries.Data
{
	/// <summary>
	/// デバッグを支援するクラスです。
	/// </summary>
	/// <remarks>
	/// <para>継承クラスを作成してこのクラスの機能を利用することもできます。</para>
	/// </remarks>
	public class DebuggingSupporter : IDisposable
	{
		//# メンバ変数
		protected string _dumpFileName = string.Empty; // ファイル書込み情報のファイル名
		protected bool _dumpMode = false; // ダンプモード = true
		protected StreamWriter _streamWriter = null; // ファイル出力ストリーム


		/// <summary>
		/// 標準のコンストラクタです。指定なしで初期化されます。
		/// </summary>
		public DebuggingSupporter() { }

		/// <summary>
		/// このクラスの初期化に使用される、ファイル名が指定可能なコンストラクタです。
		/// </summary>
		/// <exception cref="System.IO.IOException">指定したパスで読み取りファイルにアクセスする場合</exception>
		public DebuggingSupporter(string dumpFileName)
		{
			this.DumpFileName = dumpFileName;
		}

		/// <summary>
		/// DumpFileNameにより参照されるファイル名で、objを表す文字列を書き込みます。
		/// </summary>
		/// <param name="obj">表示させるオブジェクトなど</param>
		/// <exception cref="System.NullReferenceException">objにより参照されるオブジェクトがnullの場合にスローされます。</exception>
		/// <exception cref="System.Text.EncoderFallbackException">文字列を変換できない場合にスローされます。</exception>
		/// <exception cref="System.ObjectDisposedException">Writer が閉じられた場合にスローされます。</exception>
		public void DumpString(object obj)
		{
			if (_streamWriter != null)
			{
				// A null obj throws only while a stream is open; with no stream open the call does
				// nothing.
				_streamWriter.WriteLine(obj.ToString());
			}
		}

		/// <summary>
		/// 現在の書込みファイルのクリアバッファを、基になるストリームに書き込ませます。
		/// </summary>
		public void Flush()
		{
			if (_streamWriter != null)
			{
				_streamWriter.Flush();
			}
		}

		#region IDisposable メンバ

		/// <summary>
		/// 出力ストリームを閉じます。
		/// </summary>
		public void Dispose()
		{
			if (_streamWriter != null)
			{
				_streamWriter.Dispose();
				_streamWriter = null;
			}
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// ダンプファイルに書き込みを行う際の参照名を取得または設定します。
		/// </summary>
		public string DumpFileName
		{
			get
			{
				return _dumpFileName;
			}
			set
			{
				// The part before the last backslash is taken as the directory; a value without a
				// backslash refers to the current directory.
				int lastSeparator = value.LastIndexOf('\\');
				string directory = lastSeparator < 0 ? Directory.GetCurrentDirectory() : value.Remove(lastSeparator);

				if (!Directory.Exists(directory))
				{
					// If the directory does not exist, the value is ignored: the file name and the
					// current stream are left unchanged.
					return;
				}

				_dumpFileName = value;

				// 現在のファイル書込み情報をDisposeする。
				if (_streamWriter != null)
				{
					// The old writer is disposed before a new one is made, so the previous file is
					// flushed and closed first.
					_streamWriter.Dispose();
					_streamWriter = null;
				}

                // 出力ストリームの新規作成
				_streamWriter = new StreamWriter(value);
			}
		}

		/// <summary>
		/// #を80個並べた表記の文字列で、大項目を区切ることを意図しています。
		/// </summary>
		public static string FirstParagraphString
		{
			get
			{
				string sharpString = string.Empty;

				// Eight blocks of ten characters give 80.
				for (int i = 0; i < 8; i++)
				{
					sharpString += "##########";
				}

				return sharpString;
			}
		}

		/// <summary>
		/// #を50個並べた表記の文字列で、中項目を区切ることを意図しています。
		/// </summary>
		public static string SecondParagraphString
		{
			get
			{
				string sharpString = string.Empty;

				// Five blocks of ten characters give 50.
				for (int i = 0; i < 5; i++)
				{
					sharpString += "##########";
				}

				return sharpString;
			}
		}

		/// <summary>
		/// #を10個並べた表記の文字列で、小項目を区切ることを意図しています。
		/// </summary>
		public static string ThirdParagraphString
		{
			get
			{
				return "##########";
			}
		}

		/// <summary>
		/// ダンプモードのスイッチを取得または設定します。
		/// </summary>
		public bool DumpMode
		{
			get
			{
				return _dumpMode;
			}
			set
			{
				// DumpMode is only stored; DumpString does not check it and writes whenever a
				// stream is open.
				_dumpMode = value;
			}
		}

		#endregion
	}
}
