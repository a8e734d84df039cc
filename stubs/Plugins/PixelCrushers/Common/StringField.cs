// Stand-in for Pixel Crushers' common library: StringField, a serializable text field.
using System;
using UnityEngine;

namespace PixelCrushers
{
	[Serializable]
	public class StringField
	{
		[SerializeField]
		private string m_text;

		public StringField()
		{
			m_text = string.Empty;
		}

		public StringField(string text)
		{
			m_text = text;
		}

		public string value
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public static string GetStringValue(StringField field)
		{
			return (field != null) ? field.value : string.Empty;
		}

		public static bool IsNullOrEmpty(StringField field)
		{
			return field == null || string.IsNullOrEmpty(field.value);
		}

		/// <summary>Equal to another StringField or to a string with the same text.</summary>
		public override bool Equals(object obj)
		{
			if (obj is StringField) return value == ((StringField)obj).value;
			if (obj is string) return value == (string)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return (value ?? string.Empty).GetHashCode();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
