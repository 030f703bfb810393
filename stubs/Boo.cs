// Stand-in for the Boo and UnityScript runtime members that the game's scripts call.
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool EqualityOperator(object a, object b) => a == null ? b == null : a.Equals(b);
		// Boo compares arrays by their elements
		public static bool op_Equality(System.Array a, System.Array b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a == null || b == null || a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (!EqualityOperator(a.GetValue(i), b.GetValue(i))) return false;
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	// UnityScript's dynamic Array: a growable list of objects
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
		public void Clear() => items.Clear();
	}

	public static class UnityBuiltins
	{
		// UnityScript's parseInt: the leading integer of a string, 0 when there is none
		public static int parseInt(string value)
		{
			int i = 0, sign = 1, n = 0;
			value = value.Trim();
			if (i < value.Length && (value[i] == '-' || value[i] == '+')) sign = value[i++] == '-' ? -1 : 1;
			while (i < value.Length && char.IsDigit(value[i])) n = n * 10 + (value[i++] - '0');
			return sign * n;
		}
	}
}
