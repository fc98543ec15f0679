// Stand-in for the Nui UI library's renderer component and its art: NuiControlRenderer, TextureAtlas, FontSheet(Asset); drawing is not rebuilt, missing art is blank.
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

	// The art is missing: every name gets a blank 64x64 placeholder covering the whole texture.
	public SubTexture GetSubTexture(string name)
	{
		SubTexture s = new SubTexture();
		s.uvMin = Vector2.zero;
		s.uvMax = Vector2.one;
		s.frame = new Rect(0f, 0f, 64f, 64f);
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

	// The art is missing: every character gets a blank 64x64 glyph.
	public Char GetChar(char c)
	{
		Char g = new Char();
		g.uvMin = Vector2.zero;
		g.uvMax = Vector2.one;
		g.width = 64f;
		g.height = 64f;
		return g;
	}
}

public class FontSheetAsset
{
	public FontSheet theFontSheet = new FontSheet();
}
