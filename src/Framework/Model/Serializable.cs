/*
 * Gives a settings class XML load and save through an XmlSerializer of its own type T, which each
 * derived class passes as itself.
 */
using System.IO;
using System.Xml.Serialization;

namespace drabevan.Framework.Model
{
	/// <summary>
	/// XMLファイルへ保存・復元できるクラスの基底クラスです。
	/// </summary>
	/// <typeparam name="T">保存するクラス。</typeparam>
	public abstract class Serializable<T> where T : Serializable<T>
	{
		/// <summary>
		/// XMLファイルから復元します。
		/// </summary>
		/// <param name="filepath">ファイル名。</param>
		/// <returns>復元したオブジェクト。ファイルが無い場合はこのインスタンス。</returns>
		public T Deserialize(string filepath)
		{
			if (!File.Exists(filepath))
			{
				// A missing file is not an error: the caller's instance comes back unchanged as
				// the default.
				return (T)this;
			}
			using (FileStream stream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		/// <summary>
		/// XMLファイルへ保存します。ファイルのフォルダが無ければ作成します。
		/// </summary>
		/// <param name="filepath">ファイル名。</param>
		public void Serialize(string filepath)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filepath));
			// FileMode.Create truncates any existing file, so each save replaces the whole
			// content.
			using (FileStream stream = new FileStream(filepath, FileMode.Create))
			{
				new XmlSerializer(typeof(T)).Serialize(stream, this);
			}
		}
	}
}
