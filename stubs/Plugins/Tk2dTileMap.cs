// Stand-in for 2D Toolkit's tile map (tk2dTileMap, its data, sprite collection and the tk2dRuntime.TileMap chunks) as the game's copy of tk2d's RenderMeshBuilder.cs reads it: plain data, no editor or art. A raw tile is the sprite id in its low 24 bits with tk2dTileFlags above them; -1 is an empty tile.
using UnityEngine;
using tk2dRuntime.TileMap;

public enum tk2dTileFlags { FlipX = 0x01000000, FlipY = 0x02000000, Rot90 = 0x04000000 }

public static class tk2dUtil
{
	public static Mesh CreateMesh() { return new Mesh(); }
}

public class tk2dSpriteDefinition
{
	public Vector3[] positions, normals, untrimmedBoundsData;
	public Vector2[] uvs;
	public int[] indices;
	public int materialId;
}

public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions;
	public Material[] materials, materialInsts;

	public tk2dSpriteDefinition FirstValidDefinition
	{
		get
		{
			if (spriteDefinitions != null)
				foreach (var d in spriteDefinitions) if (d != null && d.positions != null && d.positions.Length > 0) return d;
			return null;
		}
	}
}

public class tk2dTileMapData
{
	// The named corner is drawn last, i.e. in front.
	public enum SortMethod { BottomLeft, TopLeft, BottomRight, TopRight }

	public Vector3 tileSize;
	public Object[] tilePrefabs;
	public SortMethod sortMethod;
	public bool useSortingLayers;

	// Holds the game's own tk2dRuntime.TileMap.LayerInfo objects: that class is declared in
	// src/tk2dRuntime/TileMap/RenderMeshBuilder.cs, which this assembly is built before and cannot name.
	public dynamic[] Layers { get; set; }

	public int NumLayers { get { return Layers == null ? 0 : Layers.Length; } }

	// Rectangular tiles: no row is shifted.
	public void GetTileOffset(out float x, out float y) { x = 0f; y = 0f; }
}

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData data;
	public int partitionSizeX = 32, partitionSizeY = 32;

	public tk2dSpriteCollectionData SpriteCollectionInst { get; set; }
	public ColorChannel ColorChannel { get; set; }
	public Layer[] Layers { get; set; }

	public void TouchMesh(Mesh mesh) { }
}

namespace tk2dRuntime.TileMap
{
	public class SpriteChunk
	{
		public int[] spriteIds;
		public GameObject gameObject;
		public Mesh mesh;

		public bool Dirty { get; set; }
		public bool IsEmpty { get { return spriteIds == null || System.Array.TrueForAll(spriteIds, t => t == -1); } }
	}

	public class ColorChunk
	{
		public Color32[] colors = new Color32[0];

		public bool Dirty { get; set; }
	}

	public class Layer
	{
		public int numColumns, numRows, divX, divY;
		readonly SpriteChunk[] chunks;

		public Layer(int numColumns, int numRows, int divX, int divY)
		{
			this.numColumns = numColumns; this.numRows = numRows; this.divX = divX; this.divY = divY;
			chunks = new SpriteChunk[numColumns * numRows];
			for (int i = 0; i < chunks.Length; ++i) chunks[i] = new SpriteChunk();
		}

		public bool IsEmpty { get { return System.Array.TrueForAll(chunks, c => c.IsEmpty); } }

		public SpriteChunk GetChunk(int x, int y) { return chunks[y * numColumns + x]; }
	}

	public class ColorChannel
	{
		readonly int numColumns;
		readonly ColorChunk[] chunks;

		public ColorChannel(int numColumns, int numRows)
		{
			this.numColumns = numColumns;
			chunks = new ColorChunk[numColumns * numRows];
			for (int i = 0; i < chunks.Length; ++i) chunks[i] = new ColorChunk();
		}

		public Color clearColor { get; set; } = Color.white;

		public bool IsEmpty { get { return System.Array.TrueForAll(chunks, c => c.colors.Length == 0); } }

		public ColorChunk GetChunk(int x, int y) { return chunks[y * numColumns + x]; }
	}

	public static class BuilderUtil
	{
		const int TileMask = 0x00FFFFFF;

		public static int GetTileFromRawTile(int rawTile) { return rawTile == -1 ? -1 : rawTile & TileMask; }

		public static bool IsRawTileFlagSet(int rawTile, tk2dTileFlags flag) { return rawTile != -1 && (rawTile & (int)flag) != 0; }

		// Turns (90 degrees clockwise) and mirrors a vertex about the sprite's untrimmed bounds centre.
		public static Vector3 ApplySpriteVertexTileFlags(tk2dTileMap tileMap, tk2dSpriteDefinition spriteDef, Vector3 pos, bool flipH, bool flipV, bool rot90)
		{
			var b = spriteDef.untrimmedBoundsData;
			Vector3 c = b != null && b.Length > 0 ? b[0] : Vector3.zero;
			float x = pos.x - c.x, y = pos.y - c.y;
			if (rot90) { float t = x; x = y; y = -t; }
			if (flipH) x = -x;
			if (flipV) y = -y;
			return new Vector3(c.x + x, c.y + y, pos.z);
		}

		public static void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int w, int h, out int x0, out int x1, out int dx, out int y0, out int y1, out int dy)
		{
			bool leftLast = sortMethod == tk2dTileMapData.SortMethod.BottomLeft || sortMethod == tk2dTileMapData.SortMethod.TopLeft;
			bool bottomLast = sortMethod == tk2dTileMapData.SortMethod.BottomLeft || sortMethod == tk2dTileMapData.SortMethod.BottomRight;
			if (leftLast) { x0 = w - 1; x1 = -1; dx = -1; } else { x0 = 0; x1 = w; dx = 1; }
			if (bottomLast) { y0 = h - 1; y1 = -1; dy = -1; } else { y0 = 0; y1 = h; dy = 1; }
		}
	}
}
