/*
 * Shatters a whole construct in one frame: shape faces become tiles captured straight into the
 * gatherables, shapes that gave a tile go on the player's discovery list, and the construct is
 * then deleted from the world.
 */
using System.Collections;
using UnityEngine;

public class BreakEvent : DestructionEvent {

	public Construct triggerConstruct;
	public Vector3 breakPos;
	public Vector3 breakNormal;
	public Vector3 impactForce;
	
	public override IEnumerator Go()
	{
		triggerConstruct.UpdateShapeDetailTransforms();
		System.Collections.Generic.Dictionary<int, ShapeDetail>.Enumerator sdEnum = triggerConstruct.GetShapeDetailEnumerator();
		while (sdEnum.MoveNext())
		{
			ShapeDetail sd = sdEnum.Current.Value;
			bool atLeastOneTileSpawned = false;
			for (int i = 0; i < sd.GetNumFaces(); i++)
			{
				bool spawnTile = true;
				// When conservativeTileMode is on and IsConnectionInternal holds for a face, the
				// tile spawns only if the connected shape's index is higher than this shape's, so
				// of shapes 2 and 5 joined across that face only shape 2 spawns one.
				if (GameManager.instance.conservativeTileMode && sd.IsConnectionInternal(i, triggerConstruct.myIndex))
				{
					spawnTile = sd.connections[i].shapeIndex > sd.indexInConstruct;
				}
				if (spawnTile)
				{
					Transform faceTransform;
					Vector3 facePos;
					Quaternion faceRot;
					MineableDetail.GetShapeFaceTile(sd, i, out faceTransform, out facePos, out faceRot);					
					Gatherables.instance.CaptureWithoutCollision(faceTransform, sd.substance, facePos, faceRot);
					atLeastOneTileSpawned = true;
				}
			}
			if (atLeastOneTileSpawned)
			{
				GameManager.instance.dude.AddToDiscoveryList(sd);
			}
		}		
		WorldConstructionBench.instance.DeleteConstructFromWorld(triggerConstruct, false);
		yield break;
	}
	
}
