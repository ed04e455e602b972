using System;

namespace MelveTia
{
	public static class StringExtensions
	{
		public static string[] SplitWithoutEmpty(this string text, char separator) {
			return text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
