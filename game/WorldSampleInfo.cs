using UnityEngine;
using System;
#if UNITY_EDITOR
#endif

[Serializable]
public class WorldSampleInfo
{
	public enum HITTYPE
	{
		NONE = 0,
		SHAPE = 1,
		CONSTRUCT = 2,
		TOPTILE = 3,
	}
	public HITTYPE	hitType;
	public bool		gotSubstance 			= false;
	public Substance.Type substance 		= Substance.Type.COUNT;
	public Substance.Type substanceUnderTopTile = Substance.Type.COUNT; // Use 'substance' when you need top tile substance (if it exists)
	public int 		shapeId;
	public Construct construct;
	public int 		shapeFace;
	public Shape    shape;
	public GameObject gameObject;
	public Vector3 	point;
	public Vector3 	normal;
	public bool 	onTileEdge;

	public ShapeDetail shapeDetail {
		get {
			if(construct == null) return null;
			return construct.GetShapeDetail(ShapeId.ExtractIndexOfShape(shapeId));
		}
	}
	public TileCoverDetail tileDetail {
		get {
			ShapeDetail sd = shapeDetail;
			if(sd == null) return null;
			return sd.GetTileCoverDetail(shapeFace);
		}
	}
}

public class WorldSampler
{
	public static WorldSampleInfo GetInfo (RaycastHit hit)
	{
		return GetInfo(hit.collider != null ? hit.collider.gameObject : null, hit.point, hit.normal, hit.triangleIndex);
	}
	public static WorldSampleInfo GetInfo (GameObject hitObject, Vector3 point, Vector3 normal, int triIndex)
	{
		WorldSampleInfo sample = new WorldSampleInfo();
		sample.gameObject = hitObject;
		sample.point = point;
		sample.normal = normal;
		if(hitObject == null || triIndex < 0) return sample;
		
		// Check if we hit a loose shape.
		Shape shape = hitObject.GetComponent<Shape>();
		if(shape != null) {
			sample.hitType = WorldSampleInfo.HITTYPE.SHAPE;
			sample.shape = shape;
			sample.substance = shape.substance;
			sample.construct = shape.GetConstruct();
			sample.shapeId = ShapeId.Calculate(shape.GetConstruct(), shape.details);
			sample.gotSubstance = true;
			return sample;
		}
		
		// Check if we hit a construct.
		Construct construct = hitObject.GetComponent<Construct>();
		sample.construct = construct;
		if(construct != null && !construct.shapesActive) {
			Construct.ShapeFace shapeFace = construct.GetShapeFaceFromTri(triIndex);
			if(shapeFace != null) {
				ShapeDetail sd = construct.GetShapeDetail(shapeFace.indexInConstruct);
				if(sd != null) {
					sample.shapeId = ShapeId.Calculate(construct, sd);				
					TileCoverDetail t = sd.GetTileCoverDetail(shapeFace.face);
					if(t != null) {
						sample.hitType = WorldSampleInfo.HITTYPE.TOPTILE;
						sample.shapeFace = shapeFace.face;
						sample.substance = t.substance;
						sample.substanceUnderTopTile = sd.substance;
						sample.gotSubstance = true;

						Vector3 underVertNormal = -(t.rotation * Vector3.forward);
						sample.onTileEdge = (underVertNormal - normal).sqrMagnitude > Tile.VectorEpsilon * Tile.VectorEpsilon;
						if(sample.onTileEdge) {
							sample.normal = underVertNormal;
						}
						
						return sample;
					}
					else {
						sample.hitType = WorldSampleInfo.HITTYPE.CONSTRUCT;
						sample.substance = sd.substance;
						sample.gotSubstance = true;
						return sample;
					}
				}
			}
		}
		
		// Check if we hit a tile. (A tile could in theory be a shape face.)
		Tile tile = hitObject.GetComponent<Tile>();
		if(tile != null) {
			sample.hitType = WorldSampleInfo.HITTYPE.TOPTILE;
			sample.substance = tile.substance;
			sample.gotSubstance = true;
			
			if(tile.isCover) {
				sample.construct = tile.GetConstruct();
				if(sample.construct != null) {
					ShapeDetail sd = tile.parentShapeDetail;
					sample.shapeId = ShapeId.Calculate(sample.construct, sd);
					TileCoverDetail td = tile.ToCoverDetail(sample.construct);
					if(td != null) {
						Vector3 underVertNormal = -(td.rotation * Vector3.forward);
						sample.onTileEdge = (underVertNormal - normal).sqrMagnitude > Tile.VectorEpsilon * Tile.VectorEpsilon;
						if(sample.onTileEdge) {
							sample.normal = underVertNormal;
						}
					}
				}
			}
		}
		return sample;
	}
}
