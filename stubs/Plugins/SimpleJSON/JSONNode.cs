// Stand-in for the SimpleJSON plug-in (old JSONClass/JSONData build, with a Keys property): the base node.
// A missing key gives a lazy node that compares equal to null; Value of a scalar is its text.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		/// <summary>
		/// A scalar node's indexers give a lazy node that equals null; SimpleJSON's base indexers
		/// return null itself and also have setters.
		/// </summary>
		public virtual JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
		}

		public virtual JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this, null); }
		}

		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual IEnumerable<string> Keys
		{
			get { return new List<string>(); }
		}

		public int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, out v) ? v : 0;
			}
		}

		public static JSONNode Parse(string aJSON)
		{
			return JSON.Parse(aJSON);
		}

		public override string ToString()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					Write(writer);
				}
				return System.Text.Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		internal abstract void Write(Utf8JsonWriter aWriter);

		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
