/*
 * Turns the sprite IDs of tile map chunks into Unity meshes. Build walks each layer's grid of
 * chunks, skips empty chunks and, unless forced, chunks whose own and color data are both clean,
 * clears the old mesh and passes the rest to BuildForChunk. BuildForChunk visits tiles in the
 * order BuilderUtil gives, copies each sprite's vertices, UVs and corner-interpolated colors, and
 * buckets triangle indices by material. It then writes one submesh per material that received
 * triangles and assigns the mesh to the chunk's MeshFilter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tk2dRuntime.TileMap {
	[System.Serializable]
	public class LayerInfo {
		public float z = 0.1f;
		public string name;
		public int hash;
		public bool useColor;
		public bool generateCollider;
		public int unityLayer;
		public int sortingOrder;
		public string sortingLayerName = string.Empty;
		public bool skipMeshGeneration;
		public PhysicMaterial physicMaterial;
		public PhysicsMaterial2D physicsMaterial2D;

		public LayerInfo() {
            unityLayer = 0;
			useColor = true;
			generateCollider = true;
			skipMeshGeneration = false;
		}
	}

	[System.Serializable]
	public class TileInfo {
		public string stringVal = string.Empty;
		public int intVal;
		public float floatVal;
		public bool enablePrefabOffset;

		public TileInfo() {}
	}

	// Mesh builders
	public static class RenderMeshBuilder
	{
		public static void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY) {
			List<Vector3> vertices = new List<Vector3>();
			List<Color> colors = new List<Color>();
			List<Vector2> uvs = new List<Vector2>();
			
			int[] spriteIds = chunk.spriteIds;
			Vector3 tileSize = tileMap.data.tileSize;
			int numDefinitions = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
			UnityEngine.Object[] tilePrefabs = tileMap.data.tilePrefabs;
			
			tk2dSpriteDefinition firstValidDefinition = tileMap.SpriteCollectionInst.FirstValidDefinition;
			bool hasNormals = (firstValidDefinition != null && firstValidDefinition.normals != null && firstValidDefinition.normals.Length > 0);
			
			// The clear color is picked before useColor can be switched off below, so a chunk
			// without color samples still gets the channel's clear color.
			Color32 clearColor = useColor?((tileMap.ColorChannel != null)?tileMap.ColorChannel.clearColor:Color.white):Color.white;
			if (colorChunk == null || colorChunk.colors.Length == 0) {
				useColor = false;
			}
			
			int x0, x1, dx, y0, y1, dy;
			BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, tileMap.partitionSizeX, tileMap.partitionSizeY,
			                   out x0, out x1, out dx, out y0, out y1, out dy);
			float tileOffsetX, tileOffsetY;
			tileMap.data.GetTileOffset(out tileOffsetX, out tileOffsetY);
			
			List<int>[] allIndices = new List<int>[tileMap.SpriteCollectionInst.materials.Length];
			for (int i = 0; i < allIndices.Length; ++i)
				allIndices[i] = new List<int>();
			
			// Color samples sit on tile corners, so each row holds one more sample than tiles:
			// with partitionSizeX 32, tile (2,1) reads samples 35, 36, 68 and 69.
			int colorSampleScanlineDelta = tileMap.partitionSizeX + 1;
			for (int y = y0; y != y1; y += dy) {
				// Rows whose absolute index is odd shift right by tileOffsetX tiles; even rows get
				// 0.
				float offset = (((baseY + y) & 1)) * tileOffsetX;
				for (int x = x0; x != x1; x += dx) {
					int rawTile = spriteIds[y * tileMap.partitionSizeX + x];
					int tile = BuilderUtil.GetTileFromRawTile(rawTile);

					bool flipHorizontal = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipX);
					bool flipVertical = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipY);
					bool rot90 = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.Rot90);

					Vector3 tilePosition = new Vector3(tileSize.x * (x + offset), tileSize.y * y, 0.0f);
					if (tile < 0 || tile >= numDefinitions) continue;
					if (skipPrefabs && tilePrefabs[tile]) continue;
					
					tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[tile];
					// Sprite indices are local to the sprite, so this count is added to them to
					// point into the chunk's shared vertex list.
					int currentVert = vertices.Count;
					
					for (int i = 0; i < def.positions.Length; ++i) {
						Vector3 v = BuilderUtil.ApplySpriteVertexTileFlags(tileMap, def, def.positions[i], flipHorizontal, flipVertical, rot90);

						if (useColor) {
							Color c00 = colorChunk.colors[y * colorSampleScanlineDelta + x];
							Color c10 = colorChunk.colors[y * colorSampleScanlineDelta + x + 1];
							Color c01 = colorChunk.colors[(y + 1) * colorSampleScanlineDelta + x];
							Color c11 = colorChunk.colors[(y + 1) * colorSampleScanlineDelta + (x + 1)];
							
							// Maps the vertex to 0..1 across the tile and blends the four corners
							// bilinearly: p_x 0.25 and p_y 0.5 give half of (0.75·c00+0.25·c10)
							// plus half of (0.75·c01+0.25·c11).
							Vector3 b0 = v - def.untrimmedBoundsData[0];
							Vector3 pos = b0 + tileMap.data.tileSize * 0.5f;
							float p_x = Mathf.Clamp01(pos.x / tileMap.data.tileSize.x);
							float p_y = Mathf.Clamp01(pos.y / tileMap.data.tileSize.y);
							Color c = Color.Lerp(Color.Lerp(c00, c10, p_x), Color.Lerp(c01, c11, p_x), p_y);
							colors.Add(c);
						}
						else {
							colors.Add(clearColor);
						}
					
						vertices.Add(tilePosition + v);
						uvs.Add(def.uvs[i]);
					}

					// One flip mirrors the sprite and reverses triangle winding, so the index
					// order is reversed to restore it; two flips cancel out.
					bool anyFlipFlag = false;
					if (flipHorizontal) anyFlipFlag = !anyFlipFlag;
					if (flipVertical) anyFlipFlag = !anyFlipFlag;

					List<int> currentIndices = allIndices[def.materialId];
					for (int i = 0; i < def.indices.Length; ++i) {
						int dest = (!anyFlipFlag) ? i : def.indices.Length - 1 - i;
						currentIndices.Add((int)(currentVert + def.indices[dest]));
					}
				}
			}
			
			if (chunk.mesh == null) {
				chunk.mesh = tk2dUtil.CreateMesh();
			}
			
			chunk.mesh.vertices = vertices.ToArray();
			chunk.mesh.uv = uvs.ToArray();
			chunk.mesh.colors = colors.ToArray();
			
			List<Material> finalMaterials = new List<Material>();
			
			int originalIndex = 0;
			int subMeshCount = 0;
			// Only materials that received triangles get a submesh, and the second loop uses the
			// same order so submesh n matches material n.
			foreach (List<int> l in allIndices) {
				if (l.Count > 0) {
					finalMaterials.Add(tileMap.SpriteCollectionInst.materialInsts[originalIndex]);
					++subMeshCount;
				}
				++originalIndex;
			}
			// With no triangles, the submesh count and renderer materials keep their previous
			// values.
			if (subMeshCount > 0) {
				chunk.mesh.subMeshCount = subMeshCount;
				chunk.gameObject.renderer.materials = finalMaterials.ToArray();
				
				int destSubmesh = 0;
				foreach (List<int> l in allIndices) {
					if (l.Count > 0) {
						chunk.mesh.SetTriangles(l.ToArray(), destSubmesh);
						++destSubmesh;
					}
				}
			}
			
			chunk.mesh.RecalculateBounds();
			if (hasNormals) {
				chunk.mesh.RecalculateNormals();
			}

			var filter = chunk.gameObject.GetComponent<MeshFilter>();
			filter.sharedMesh = chunk.mesh;
		}
		
		public static void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			// Prefab tiles are drawn into the mesh only in edit mode.
			bool skipPrefabs = editMode?false:true;
			bool onlyIfDirty = !forceBuild;
			
			int numLayers = tileMap.data.NumLayers;
			var allLayers = tileMap.Layers;
			var layerInfos = tileMap.data.Layers;
			var colorChannel = tileMap.ColorChannel;
			
			for (int layerIdx = 0; layerIdx < numLayers; ++layerIdx)
			{
				Layer layer = allLayers[layerIdx];
				if (layer.IsEmpty)
					continue;
				var layerInfo = layerInfos[layerIdx];
				bool useColor = !colorChannel.IsEmpty && tileMap.data.Layers[layerIdx].useColor;
				bool buildSortingLayer = tileMap.data.useSortingLayers;
				
				for (int y = 0; y < layer.numRows; ++y)
				{
					// baseY is the first tile row of this chunk, used for the odd-row offset
					// parity.
					int baseY = y * layer.divY;
					for (int x = 0; x < layer.numColumns; ++x)
					{
						int baseX = x * layer.divX;
						SpriteChunk chunk = layer.GetChunk(x, y);
						ColorChunk colorChunk = colorChannel.GetChunk(x, y);
						
						bool colorChunkDirty = colorChunk!=null && colorChunk.Dirty;
						if (onlyIfDirty && !colorChunkDirty && !chunk.Dirty)
							continue;
						
						// Clearing happens before the emptiness check so a chunk that became empty
						// loses its old geometry.
						if (chunk.mesh != null) {
							chunk.mesh.Clear();
						}
						
						if (chunk.IsEmpty)
							continue;
						
						// Equivalent to editMode or not skipMeshGeneration; in play mode a skipped
						// layer keeps its cleared mesh.
						if (editMode || (!editMode && !layerInfo.skipMeshGeneration)) {
							BuildForChunk(tileMap, chunk, colorChunk, useColor, skipPrefabs, baseX, baseY);
							if (chunk.gameObject != null && buildSortingLayer) {
								Renderer r = chunk.gameObject.renderer;
								if(r != null) {
									r.sortingLayerName = layerInfo.sortingLayerName;
									r.sortingOrder = layerInfo.sortingOrder;
								}
							}
						}

						if (chunk.mesh != null) {
							tileMap.TouchMesh(chunk.mesh);
						}
					}
				}
			}
		}
	}
}
