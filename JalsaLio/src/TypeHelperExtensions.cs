using System;

namespace JalsaLio
{
	/// <summary>
	/// Type helpers for JSONExtension.
	/// </summary>
	public static class TypeHelperExtensions
	{
		/// <summary>
		/// The type of the elements a collection type holds: the element type of an array, the item
		/// type of a List&lt;T&gt;, the value type of a Dictionary&lt;K,V&gt; (its last generic
		/// argument). Null for any other type.
		/// </summary>
		public static Type GetEnumeratedType( this Type type ) {
			if( type.IsArray ) {
				return type.GetElementType( );
			}
			Type[] arguments = type.GetGenericArguments( );
			if( arguments.Length > 0 ) {
				return arguments[arguments.Length - 1];
			}
			return null;
		}
	}
}
