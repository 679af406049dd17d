// Stands in for Unity's UI system (UnityEngine.UI: Graphic, Image, Text, Button, CanvasScaler, GraphicRaycaster)
// and its events (UnityEngine.Events: UnityAction, UnityEvent). Nothing is drawn; the state is kept.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();
		public int listenerCount => listeners.Count;
		public void Invoke()
		{
			foreach (var l in listeners.ToArray())
				try { l(); } catch (Exception e) { Debug.LogException(e); }
		}
		// Instantiate copies the listeners; one bound to an object inside the cloned tree is bound to its clone.
		internal UnityEvent Copy(Dictionary<object, object> map)
		{
			var n = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (var l in listeners)
				n.listeners.Add(l.Target != null && map.TryGetValue(l.Target, out var t) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), t, l.Method) : l);
			return n;
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => (RectTransform)transform;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
		public void SetAllDirty() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get => sprite; set => sprite = value; }
		public Type type { get; set; }
		public float fillAmount { get; set; } = 1;
		public bool preserveAspect { get; set; }
		public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public bool supportRichText { get; set; } = true;
		public float lineSpacing { get; set; } = 1;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
		public virtual bool IsInteractable() => interactable;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class CanvasScaler : MonoBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public ScaleMode uiScaleMode { get; set; }
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
		public float matchWidthOrHeight { get; set; }
	}

	public class GraphicRaycaster : MonoBehaviour { }
}
