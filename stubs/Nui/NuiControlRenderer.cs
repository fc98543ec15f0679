// Stand-in for the Nui UI library's renderer component and its art: NuiControlRenderer, TextureAtlas, FontSheet(Asset); drawing is not rebuilt, missing art is blank.
using System.Collections.Generic;
using UnityEngine;

// One per draw layer; the host sets the camera it draws through and its atlas.
public class NuiControlRenderer : MonoBehaviour
{
	public TextureAtlas textureAtlas = new TextureAtlas();
	public GameObject renderingCamera;
}

public class TextureAtlas
{
	public class SubTexture
	{
		public Vector2 uvMin;
		public Vector2 uvMax;
		public Rect frame;
	}

	Dictionary<string, SubTexture> subTextures = new Dictionary<string, SubTexture>();

	// A name not in the atlas gets a blank 64x64 placeholder covering the whole texture.
	public SubTexture GetSubTexture(string name)
	{
		SubTexture s;
		if (!subTextures.TryGetValue(name, out s))
		{
			s = new SubTexture();
			s.uvMin = Vector2.zero;
			s.uvMax = Vector2.one;
			s.frame = new Rect(0f, 0f, 64f, 64f);
			subTextures[name] = s;
		}
		return s;
	}
}

public class FontSheet
{
	public class Char
	{
		public Vector2 uvMin;
		public Vector2 uvMax;
		public float width;
		public float height;
	}

	Dictionary<char, Char> chars = new Dictionary<char, Char>();

	// A character not in the sheet gets a blank 64x64 glyph.
	public Char GetChar(char c)
	{
		Char g;
		if (!chars.TryGetValue(c, out g))
		{
			g = new Char();
			g.uvMin = Vector2.zero;
			g.uvMax = Vector2.one;
			g.width = 64f;
			g.height = 64f;
			chars[c] = g;
		}
		return g;
	}
}

public class FontSheetAsset
{
	public FontSheet theFontSheet = new FontSheet();
}
