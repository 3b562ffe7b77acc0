// Stand-in for the Unity engine: TextAsset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] _bytes = new byte[0];

		public byte[] bytes { get { return _bytes; } set { _bytes = value ?? new byte[0]; } }

		/// <summary>The bytes read as UTF-8 (a leading byte-order mark dropped).</summary>
		public string text { get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); } }

		public override string ToString() { return text; }
	}
}
