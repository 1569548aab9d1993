// Stand-in for the UnityEngine attributes the game's scripts carry (Unity 4.x).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type pType)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string pMenuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float pMin, float pMax)
		{
		}
	}
}
