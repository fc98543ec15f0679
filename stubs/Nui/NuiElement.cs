// Stand-in for the Nui UI library's node tree: NuiElement and its kinds (root, container, pictures, texts, button, slider, touch area).
using System;
using System.Collections.Generic;
using UnityEngine;

public class NuiElement
{
	public string name;
	public List<NuiElement> children = new List<NuiElement>();
	public Vector2 localPosition;
	public Vector2 scale = Vector2.one;
	public float localRotation;
	public bool hidden;
	public bool disabled;
	public bool locked;
	NuiElement _parent;

	public NuiElement parent
	{
		get { return _parent; }
		set
		{
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
		}
	}

	public float localPositionX
	{
		get { return localPosition.x; }
		set { localPosition.x = value; }
	}

	public float localPositionY
	{
		get { return localPosition.y; }
		set { localPosition.y = value; }
	}

	public Vector2 position
	{
		get { return _parent == null ? localPosition : _parent.position + localPosition; }
		set { localPosition = _parent == null ? value : value - _parent.position; }
	}

	public bool hiddenRecursive
	{
		set
		{
			hidden = value;
			foreach (NuiElement c in children)
				c.hiddenRecursive = value;
		}
	}

	public bool disabledRecursive
	{
		set
		{
			disabled = value;
			foreach (NuiElement c in children)
				c.disabledRecursive = value;
		}
	}

	public bool lockedRecursive
	{
		set
		{
			locked = value;
			foreach (NuiElement c in children)
				c.lockedRecursive = value;
		}
	}

	// On screen when this node is not hidden and its root is alive: each node draws alone, hiddenRecursive reaches the children.
	public virtual bool onScreen
	{
		get { return !hidden && _parent != null && _parent.live; }
	}

	internal virtual bool live
	{
		get { return _parent != null && _parent.live; }
	}

	// Whether a touch reaches this node now.
	public bool reachable
	{
		get { return touchable && onScreen && !disabled && !locked; }
	}

	internal virtual bool touchable { get { return false; } }
	internal virtual bool Hit(Vector2 units) { return false; }
	internal virtual void TouchBegan(CustomTouch touch) { }
	internal virtual void TouchMoved(CustomTouch touch) { }
	internal virtual void TouchEnded(CustomTouch touch, bool over) { }

	internal virtual string Line()
	{
		return name;
	}

	// Within the screen: the centre lies inside the UI's width and height (everywhere until the game sets them).
	internal bool insideScreen
	{
		get
		{
			Vector2 p = position;
			return TouchBox.orthoSize.x == 0f || (Math.Abs(p.x) <= TouchBox.orthoSize.x * 0.5f && Math.Abs(p.y) <= TouchBox.orthoSize.y * 0.5f);
		}
	}

	// Adds the descendants shown within the screen in tree order.
	internal void Collect(List<NuiElement> list)
	{
		foreach (NuiElement c in children)
		{
			if (!c.hidden && c.insideScreen)
				list.Add(c);
			c.Collect(list);
		}
	}

	protected T Init<T>(string name, Vector2 localPosition) where T : NuiElement
	{
		this.name = name;
		this.localPosition = localPosition;
		return (T)this;
	}
}

public class NuiRoot : NuiElement
{
	internal static List<NuiRoot> all = new List<NuiRoot>();
	public Holder holder;

	// The component that carries the root on its game object; the UI goes when the object does.
	public class Holder : MonoBehaviour
	{
	}

	public static NuiRoot Create(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		NuiRoot root = new NuiRoot().Init<NuiRoot>(name, Vector2.zero);
		root.holder = go.AddComponent<Holder>();
		all.Add(root);
		return root;
	}

	public override bool onScreen
	{
		get { return !hidden && holder != null; }
	}

	internal override bool live
	{
		get { return onScreen; }
	}
}

public class NuiContainer : NuiElement
{
	public static NuiContainer Create(string name, Vector2 localPosition)
	{
		return new NuiContainer().Init<NuiContainer>(name, localPosition);
	}
}

public class NuiControl : NuiElement
{
	public NuiControlRenderer renderer;
	public Color colour = Color.white;
	public Nui.HorizontalAnchor horizontalAnchor;

	protected T Init<T>(string name, NuiControlRenderer renderer, Vector2 localPosition) where T : NuiControl
	{
		this.renderer = renderer;
		return Init<T>(name, localPosition);
	}

	protected Rect Frame(string textureName)
	{
		return renderer == null || renderer.textureAtlas == null || textureName == null ? new Rect() : renderer.textureAtlas.GetSubTexture(textureName).frame;
	}
}

public class NuiPicture : NuiControl
{
	public Vector2 size;

	public static NuiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string textureName, float depth)
	{
		NuiPicture p = new NuiPicture().Init<NuiPicture>(name, renderer, localPosition);
		Rect f = p.Frame(textureName);
		p.size = new Vector2(f.width, f.height);
		return p;
	}
}

public class NuiMultiPicture : NuiControl
{
	public int textureIndex;

	public static NuiMultiPicture Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textureNames, float depth)
	{
		return new NuiMultiPicture().Init<NuiMultiPicture>(name, renderer, localPosition);
	}

	internal override string Line()
	{
		return name + " [" + textureIndex + "]";
	}
}

public class NuiText : NuiControl
{
	public string text;

	public static NuiText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string text, float textScale, Color colour, float depth)
	{
		NuiText t = new NuiText().Init<NuiText>(name, renderer, localPosition);
		t.text = text;
		t.colour = colour;
		return t;
	}

	internal override string Line()
	{
		return name + " \"" + (text ?? "").Replace("\n", "\\n") + "\"";
	}
}

public class NuiFlowingText : NuiText
{
	public float width;
	public float lineSpacingScale = 1f;
	public Nui.Alignment alignment;

	public static NuiFlowingText Create(string name, NuiControlRenderer renderer, Vector2 localPosition, float width, string text, float textScale, Color colour, float depth)
	{
		NuiFlowingText t = new NuiFlowingText().Init<NuiFlowingText>(name, renderer, localPosition);
		t.width = width;
		t.text = text;
		t.colour = colour;
		return t;
	}
}

public class NuiButton : NuiControl
{
	public delegate void TouchEventHandler(NuiButton sender, CustomTouch touch);
	public event TouchEventHandler onTouchActive;
	public event TouchEventHandler onTouchEnded;
	public event TouchEventHandler onTouchAborted;

	public Color upColour = Color.white;
	public Color downColour = Color.white;
	public Color lockedColour = Color.white;
	public Nui.TouchOffset upTouchOffset;
	public Nui.TouchOffset downTouchOffset;

	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, float depth)
	{
		return new NuiButton().Init<NuiButton>(name, renderer, localPosition);
	}

	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string upTexture, string downTexture, string lockedTexture, float depth)
	{
		return new NuiButton().Init<NuiButton>(name, renderer, localPosition);
	}

	public static NuiButton Create(string name, NuiControlRenderer renderer, Vector2 localPosition, string[] textures, float depth)
	{
		return new NuiButton().Init<NuiButton>(name, renderer, localPosition);
	}

	internal override bool touchable { get { return true; } }

	internal override void TouchBegan(CustomTouch touch)
	{
		if (onTouchActive != null)
			onTouchActive(this, touch);
	}

	internal override void TouchEnded(CustomTouch touch, bool over)
	{
		TouchEventHandler h = over ? onTouchEnded : onTouchAborted;
		if (h != null)
			h(this, touch);
	}
}

public class NuiSlider : NuiControl
{
	public delegate void EventHandler(NuiSlider sender);
	public event EventHandler onValueChanged;

	public Nui.Orientation orientation;
	public float length;
	public string thumbUpTexture;
	public Color downColour = Color.white;
	public Nui.TouchOffset touchOffset;
	public float currentValue;

	public static NuiSlider Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Nui.Orientation orientation, float length, string thumbUpTexture, string thumbDownTexture, float depth)
	{
		NuiSlider s = new NuiSlider().Init<NuiSlider>(name, renderer, localPosition);
		s.orientation = orientation;
		s.length = length;
		s.thumbUpTexture = thumbUpTexture;
		return s;
	}

	internal override bool touchable { get { return true; } }

	// The track runs length units along the orientation, centred on the slider's position.
	internal override bool Hit(Vector2 units)
	{
		Vector2 d = units - position;
		Rect f = Frame(thumbUpTexture);
		bool horizontal = orientation == Nui.Orientation.Horizontal;
		return Math.Abs(horizontal ? d.x : d.y) <= length * 0.5f + touchOffset.margin
			&& Math.Abs(horizontal ? d.y : d.x) <= (horizontal ? f.height : f.width) * 0.5f + touchOffset.margin;
	}

	internal override void TouchBegan(CustomTouch touch)
	{
		TouchMoved(touch);
	}

	internal override void TouchMoved(CustomTouch touch)
	{
		Vector2 d = TouchBox.ToUnits(touch.position) - position;
		float along = orientation == Nui.Orientation.Horizontal ? d.x : d.y;
		currentValue = length <= 0f ? 0f : Math.Clamp(along / length + 0.5f, 0f, 1f);
		if (onValueChanged != null)
			onValueChanged(this);
	}
}

public class NuiTouchArea : NuiElement
{
	public delegate void TouchEventHandler(NuiTouchArea area, CustomTouch touch);
	public event TouchEventHandler onTouchBegan;
	public event TouchEventHandler onTouchMoved;
	public event TouchEventHandler onTouchEnded;

	public Vector2 size;

	public static NuiTouchArea Create(string name, NuiControlRenderer renderer, Vector2 localPosition, Vector2 size)
	{
		NuiTouchArea a = new NuiTouchArea().Init<NuiTouchArea>(name, localPosition);
		a.size = size;
		return a;
	}

	internal override bool touchable { get { return true; } }

	// The area is size units wide and high, centred on its position.
	internal override bool Hit(Vector2 units)
	{
		Vector2 d = units - position;
		return Math.Abs(d.x) <= size.x * 0.5f && Math.Abs(d.y) <= size.y * 0.5f;
	}

	internal override void TouchBegan(CustomTouch touch)
	{
		if (onTouchBegan != null)
			onTouchBegan(this, touch);
	}

	internal override void TouchMoved(CustomTouch touch)
	{
		if (onTouchMoved != null)
			onTouchMoved(this, touch);
	}

	internal override void TouchEnded(CustomTouch touch, bool over)
	{
		if (onTouchEnded != null)
			onTouchEnded(this, touch);
	}
}
