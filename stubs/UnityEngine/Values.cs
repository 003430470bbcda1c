// Stand-in for the Unity engine: value types, enums and attributes. Not Unity.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color (0, 0, 0, 1); } }

		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum RenderMode { ScreenSpaceOverlay }

	public enum TextAnchor { MiddleCenter }

	public enum RuntimePlatform { WindowsEditor, OSXEditor, Android, IPhonePlayer }

	[AttributeUsage (AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped in this stub; Unity's HeaderAttribute keeps it in its header
		/// field.
		/// </summary>
		public HeaderAttribute (string header) { }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here; Unity keeps it as componentMenu.
		/// </summary>
		public AddComponentMenu (string menuName) { }
	}
}
