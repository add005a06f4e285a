// Stand-in for the Boo and UnityScript runtime helpers that FireButton calls, which no registry serves.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array : ArrayList { }

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		/// <summary>Writes an enumerated item back; the items enumerated here are references, which hold
		/// the change already.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}
}
