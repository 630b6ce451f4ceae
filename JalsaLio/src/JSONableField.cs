using System;

namespace JalsaLio
{
	/// <summary>
	/// Marks a field to be written by JSONExtension when it is asked for JSONable fields only.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class JSONableField : Attribute
	{
	}
}
