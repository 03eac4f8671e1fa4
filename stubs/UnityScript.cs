// Stand-in for UnityScript's runtime helpers (UnityScript.Lang.Extensions): the array length
// accessor that scripts converted from UnityScript call.
using System;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array)
		{
			return array.Length;
		}
	}
}
