using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CraterShapeExplosionEvent : ExplosionEvent
{	
	private struct GatherableTile	
	{
		public Transform faceTransform;
		public Vector3 facePos;
		public Quaternion faceRot;
		public Substance.Type substance;
	}
		
	ShapeDetail targetShape;
	
	
	
	public void Init(ShapeDetail shapeDetail)
	{
		targetShape = shapeDetail;
		originOfExplosion = targetShape.GetCenter();
		explosionVfx = DestructionManager.instance.craterExplosionVFX;
	}
	
	/// <summary>
	/// Tile data for every removed cover is gathered first. After a one-frame wait, capture then
	/// runs one tile per frame.
	/// </summary>
	public override IEnumerator Go()
	{		
		DestructionManager.TriggerFX(explosionSoundEvent, explosionVfx, originOfExplosion, Vector3.up, true);
		List<GatherableTile> tiles = new List<GatherableTile>();
		for (int i = 0; i < targetShape.GetNumFaces(); i++)
		{
			// clear floating tiles: connected or empty
			bool minedFaceHasCoverTile = false;			
			TileCoverDetail tileCover = targetShape.GetTileCoverDetail(i);
			// Only an enabled cover on an unconnected face is removed, and connected faces are
			// left as they are.
			minedFaceHasCoverTile = !targetShape.IsConnected(i) && tileCover != null && tileCover.enabled;
			if (minedFaceHasCoverTile)
			{
				// Read before the cover goes, so the tile keeps the cover's substance.
				tiles.Add(GetTile(i));
				targetShape.RemoveTileCover(i, targetConstruct, false);
			}
		}
		yield return null;
		//move this construct into Gatherables
		foreach (GatherableTile tile in tiles)
		{
			yield return null;		
			Gatherables.instance.CaptureWithoutCollision(tile.faceTransform, tile.substance, tile.facePos, tile.faceRot);
		}
		yield break;
	}
		
	private GatherableTile GetTile(int face)
	{
		GatherableTile tile = new GatherableTile();
		MineableDetail.GetShapeFaceTile(targetShape, face, out tile.faceTransform, out tile.facePos, out tile.faceRot);
		tile.substance = targetShape.GetMineableSubstance(face);
		return tile;
	}
	
}
