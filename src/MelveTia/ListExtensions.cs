using System.Collections.Generic;

namespace MelveTia
{
	public static class ListExtensions
	{
		public static void Enqueue<T>(this List<T> list, T item) {
			list.Add(item);
		}
	}
}
