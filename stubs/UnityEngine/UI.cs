// Stand-in for the Unity engine's UI (Canvas and UnityEngine.UI): not Unity, and no renderer; the
// components only keep what the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[RequireComponent (typeof(RectTransform))]
	public class Canvas : Component
	{
		public RenderMode renderMode;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent (typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public Sprite sprite;
		/// <summary>Kept within 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }

		/// <summary>Sizes the rect to the sprite's own size.</summary>
		public void SetNativeSize ()
		{
			if (sprite)
				((RectTransform)transform).sizeDelta = new Vector2 (sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : Graphic
	{
		public string text;
		public Font font;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	[RequireComponent (typeof(RectTransform))]
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action> ();

			public void AddListener (Action call) { listeners.Add (call); }

			/// <summary>What a click does.</summary>
			public void Invoke () { listeners.ForEach (call => call ()); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public ColorBlock colors;
		public bool interactable = true;
	}

	[RequireComponent (typeof(RectTransform))]
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public enum ScaleMode { ScaleWithScreenSize }

		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution;
	}

	public class GraphicRaycaster : MonoBehaviour { }
}
