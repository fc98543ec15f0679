/*
 * Builds a single textured, tinted quad on the object's MeshFilter from the public fields.
 * Initialise creates a fresh mesh, turns shadows off, writes vertices, UVs and colours through
 * UpdateMesh, and only then sets the two triangles. Changes to the fields show up only after
 * UpdateMesh or one of its three parts is called, and those parts do nothing until Initialise has
 * created the mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[AddComponentMenu("Su/Sprite")]
public class SuSprite : MonoBehaviour
{
	public Vector2 origin;
	public Vector2 size;
	public Vector2 minUV;
	public Vector2 maxUV;
	public Color color;
	public MeshFilter meshFilter;
	public MeshRenderer meshRenderer;

	private Mesh mesh;

	private Vector3[] _positions = new Vector3[4];
	private Vector2[] _uvs = new Vector2[4];
	private Color[] _colors = new Color[4];

	void Start()
	{
		Initialise();
	}

	void Reset()
	{
		origin = Vector2.zero;
		size = Vector2.one;
		minUV = Vector2.zero;
		maxUV = Vector2.one;
		color = Color.white;

		Initialise();
	}

	public void UpdateMesh()
	{
		UpdateMeshVertices();
		UpdateMeshUVs();
		UpdateMeshColors();
	}

	public void UpdateMeshVertices()
	{
		if (this.mesh != null)
		{
			Vector2 halfSize = size * 0.5f;
			Vector3 v3origin = origin;
			// Corners run top-left, top-right, bottom-right, bottom-left around the centre, then
			// are shifted by minus origin: size (2,1) with origin (0.5,0) puts the top-left corner
			// at (-1.5,0.5).
			_positions[0] = new Vector3(-halfSize.x, halfSize.y, 0) - v3origin;
			_positions[1] = new Vector3(halfSize.x, halfSize.y, 0) - v3origin;
			_positions[2] = new Vector3(halfSize.x, -halfSize.y, 0) - v3origin;
			_positions[3] = new Vector3(-halfSize.x, -halfSize.y, 0) - v3origin;
			mesh.vertices = _positions;
			mesh.RecalculateBounds();
		}
	}

	public void UpdateMeshUVs()
	{
		if (this.mesh != null)
		{
			_uvs[0] = new Vector2(minUV.x, maxUV.y);
			_uvs[1] = new Vector2(maxUV.x, maxUV.y);
			_uvs[2] = new Vector2(maxUV.x, minUV.y);
			_uvs[3] = new Vector2(minUV.x, minUV.y);
			mesh.uv = _uvs;
		}
	}

	public void UpdateMeshColors()
	{
		if (this.mesh != null)
		{
			for (int i = 0; i < 4; ++i)
			{
				_colors[i] = color;
			}
			mesh.colors = _colors;
		}
	}

	public void Initialise()
	{
		mesh = new Mesh();
		meshFilter = gameObject.GetComponent<MeshFilter>();
		meshFilter.sharedMesh = mesh;
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshRenderer.castShadows = false;
		meshRenderer.receiveShadows = false;

		mesh.Clear();

		// Two triangles, 0-1-2 and 0-2-3, share the diagonal from top-left to bottom-right and
		// cover the whole quad.
		int[] triangles = new int[6];
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		triangles[3] = 0;
		triangles[4] = 2;
		triangles[5] = 3;

		// Vertices must exist before the triangles are assigned, because Unity rejects triangle
		// indices beyond the current vertex count.
		UpdateMesh();

		mesh.triangles = triangles;
	}
}
