/*
 * Finds the last occurrence of a character at or before startIndex by reversing the string and
 * running a forward IndexOf; a startIndex of 0 or less returns -1.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenlato.UI.Framework
{
	public static class StringExtensions
	{
		public static int IndexOfReversed(this string s, char c, int startIndex = 0)
		{
			if (startIndex <= 0) return -1;
			if (string.IsNullOrEmpty(s)) return -1;
			if (startIndex > (s.Length - 1)) throw new ArgumentOutOfRangeException("startIndex");

			// create reverse view into string
			char[] arr = s.ToCharArray();
			Array.Reverse(arr);
			string rs = new string(arr);

			// convert from reverse index to forward index
			int rStart = s.Length - startIndex - 1;
			if (rStart < 0) return -1;

			int r = rs.IndexOf(c, rStart);
			if (r != -1) r = s.Length - r - 1;
			return r;
		}
	}
}
