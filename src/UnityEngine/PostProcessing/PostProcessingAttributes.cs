/*
 * Marker attributes for serialized fields that only store their constructor arguments: a name and
 * a dirty flag, a minimum float, a method name, or nothing. Their meaning depends on the code that
 * reads them.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
	public sealed class GetSetAttribute : PropertyAttribute
	{
		public readonly string name;
		public bool dirty;
		
		public GetSetAttribute(string name)
		{
			this.name = name;
		}
	}

	public sealed class MinAttribute : PropertyAttribute
	{
		public readonly float min;
		
		public MinAttribute(float min)
		{
			this.min = min;
		}
	}

	public sealed class TrackballAttribute : PropertyAttribute
	{
		public readonly string method;
		
		public TrackballAttribute(string method)
		{
			this.method = method;
		}
	}

	public sealed class TrackballGroupAttribute : PropertyAttribute
	{
		public TrackballGroupAttribute()
		{
		}
	}
}
