/*
 * Models a cover tile placed on a shape face. It stores the tile type, substance, pose and
 * per-face state, which is a disabled flag and a link to a neighbouring cover tile. Geometry
 * queries read the shared tile mesh that PrimManager holds for the type and transform it by
 * position and rotation. Faces are laid out in index order, with a square taking six indices and
 * other faces three. SnapToShapeFace places the tile. FindTileConnections links faces whose
 * centers coincide with faces of nearby tiles, and BreakTileConnections undoes those links on both
 * sides. ToTile builds a pooled scene Tile from this data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TileCoverDetail : Detail
{
	public int indexInConstruct;
	/// <summary>
	/// Collected by BreakTileConnections to report which constructs' tiles were changed.
	/// </summary>
	public int constructParentId;
	
	public bool enabled;

	public Tile.TYPE type;
	
	public Substance.Type substance;
	
	public Vector3 position;
	public Quaternion rotation;
	
	/// <summary>
	/// One flag per face. Disabled faces are left out of GetNumVerts and GetNumIndices.
	/// </summary>
	public bool[] disabledFaces;
	/// <summary>
	/// Per face, the neighbour tile whose face center matches it. Find and Break keep these links
	/// symmetric.
	/// </summary>
	public TileCoverDetail[] tileConnections;
	
	public TileCoverDetail(Tile.TYPE type, Substance.Type substance, Vector3 position, Quaternion rotation, int indexInConstruct, int constructParentId) {
		
		this.type = type;
		this.substance = substance;
		this.position = position;
		this.rotation = rotation;
		
		this.indexInConstruct = indexInConstruct;
		this.constructParentId = constructParentId;
		
		this.disabledFaces = new bool[Tile.GetNumFaces(type)];
		this.tileConnections = new TileCoverDetail[Tile.GetNumFaces(type)];
		
		enabled = true;
		
		// The top face is the side that SnapToShapeFace puts against the shape face, so it starts
		// disabled.
		int topTileIndex = Tile.GetTopFace(type);
		disabledFaces[topTileIndex] = true;

		ResetDurability();
	}
	
	public TileCoverDetail Clone() {
		var clone = new TileCoverDetail(type, substance, position, rotation, indexInConstruct, constructParentId); 
		// Array.Copy copies references, so the clone shares the same neighbour objects, and those
		// neighbours still point at the original.
		if(tileConnections != null) Array.Copy(tileConnections, clone.tileConnections, tileConnections.Length);
		if(disabledFaces != null) Array.Copy(disabledFaces, clone.disabledFaces, disabledFaces.Length);
		// The constructor already set the substance default, so maxDurability is copied before the
		// current durability.
		clone.maxDurability = maxDurability;
		clone.SetDurability(GetDurability());
		return clone;
	}

	
	/// <summary>
	/// Returns false on a null shape or a type mismatch. Otherwise it rotates the tile so the top
	/// face lies against the shape face, twists it to line up an edge, then moves it so the face
	/// centers meet.
	/// </summary>
	public bool SnapToShapeFace(ShapeDetail shape, int face) {
		if(shape == null){
			return false;
		}
		
		if(this.type != shape.GetTypeOfFace(face)){
			return false;
		}
		
		Vector3 normal = GetTopTileNormal();
		
		Vector3 connectNormal = shape.GetNormalForFace(face);

		// Maps -normal onto connectNormal, so the top face normal ends up opposite the shape face
		// normal.
		Quaternion normalRot = Quaternion.FromToRotation(-normal, connectNormal);
		this.rotation = normalRot * this.rotation;

		int p0 = 0;
		int p1 = 1;
		Vector3[] tileVerts = GetTopTileVerts();
		Vector3[] shapeVerts = shape.GetVertsForFace(face);
		// The shape edge runs from vertex b1 to vertex b0. Isosceles faces use vertices 2 and 1
		// instead of 1 and 0.
		int b0 = 1;
		int b1 = 0;
		
		if(type == Tile.TYPE.ISOSCELES) {
			b0 = 2;
			b1 = 1;
		}
		
		Vector3 t = tileVerts[p0] - tileVerts[p1];
		Vector3 s = shapeVerts[b0] - shapeVerts[b1];
		float angle = Vector3.Angle(t,s);
		// When the edges point more than 90 degrees apart, a half turn about the normal comes
		// first. This keeps the remaining alignment under 90 degrees, a small turn within the face
		// plane.
		if (angle > 90){
			var rot = Quaternion.AngleAxis(180, connectNormal);
			this.rotation = rot * this.rotation;
			tileVerts = GetTopTileVerts();
			shapeVerts = shape.GetVertsForFace(face);
			t = tileVerts[p0] - tileVerts[p1];
			s = shapeVerts[b0] - shapeVerts[b1];
		}
		Quaternion rotation0 = Quaternion.FromToRotation(t,s);
		this.rotation = rotation0 * this.rotation;
		

		// Translation comes last because the rotations pivot on position and move the face center.
		Vector3 shapeCenter = shape.GetCenterOfFace(face);
		Vector3 offset = shapeCenter - GetTopTileCenter();
		position += offset;

		return true;
	}
	
	public int GetNumVerts() {
		Tile.TYPE[] faces = Tile.GetTileFaces(type);
		int res = 0;
		for(int i=0; i<faces.Length; i++) {
			if(disabledFaces[i]) continue;
			
			res += Tile.GetNumVerts(faces[i]);
		}
		return res;
	}

	public int GetNumIndices()
	{
		Tile.TYPE[] faces = Tile.GetTileFaces(type);
		int res = 0;
		for(int i=0; i<faces.Length; i++) {
			if(disabledFaces[i]) continue;
			
			res += Tile.GetNumIndices(faces[i]);
		}
		return res;
	}
	
	/// <summary>
	/// Walks the faces, adding 6 indices per square and 3 per other face, to find where the top
	/// face starts. It returns that face's corners in world space, or an empty array if the face is
	/// not found.
	/// </summary>
	public Vector3[] GetTopTileVerts() {
		int topTileIndex = Tile.GetTopFace(type);
	
		Tile.TYPE[] faces = Tile.GetTileFaces(type);

		Matrix4x4 objTransform = GetTransform();

		int currIndex = 0;
		for(int i=0; i<faces.Length; i++)
		{
			int numIndices = 3;
			if(faces[i] == Tile.TYPE.SQUARE) numIndices = 6;
			
			if(topTileIndex == i)
			{
				PrimManager.MeshInfo tileInfo = PrimManager.instance.GetTileMeshInfo(type);

				if(faces[i] == Tile.TYPE.SQUARE)
				{
					Vector3[] res = new Vector3[4];
					
					res[0] = objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[currIndex]]);
					res[1] = objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[currIndex + 1]]);
					res[2] = objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[currIndex + 2]]);
					// The first three indices give three corners of the square. Index 5, the last
					// of its second triangle, supplies the fourth.
					res[3] = objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[currIndex + 5]]);
					
					return res;
				}
				else if(faces[i] == Tile.TYPE.ISOSCELES || faces[i] == Tile.TYPE.EQUILATERAL)
				{
					Vector3[] res = new Vector3[3];

					for(int j = 0; j<res.Length; j++)
					{
						res[j] = objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[currIndex + j]]);
					}

					return res;
				}
				else
				{
					Debug.Log("Unknown tile type");
				}
			}

			currIndex += numIndices;
		}
		
		Debug.Log("Didn't find top tile or unknown tile type?");

		return new Vector3[0];
	}
	
	/// <summary>
	/// Uses the vertex normal at the top face's first index. MultiplyVector applies only the
	/// rotation.
	/// </summary>
	public Vector3 GetTopTileNormal() {
		int topTileIndex = Tile.GetTopFace(type);
	
		Tile.TYPE[] faces = Tile.GetTileFaces(type);

		Matrix4x4 objTransform = GetTransform();
		
		
		int currIndex = 0;
		for(int i=0; i<faces.Length; i++) {
		
			if(topTileIndex == i) {
				PrimManager.MeshInfo tileInfo = PrimManager.instance.GetTileMeshInfo(type);
				
				return objTransform.MultiplyVector(tileInfo.normals[tileInfo.indices[currIndex]]);
			}
			
			currIndex += 3;
			if(faces[i] == Tile.TYPE.SQUARE) currIndex += 3;
		}
		
		Debug.Log("Didn't find top tile?");
			
		return new Vector3(0,0,1);
	}

	public Vector3 GetTopTileCenter() {
		int topTileIndex = Tile.GetTopFace(type);
		return GetFaceCenter(topTileIndex);
	}
	public Vector3 GetBotTileCenter() {
		int botTileIndex = Tile.GetBottomFace(type);
		return GetFaceCenter(botTileIndex);
	}
	
	/// <summary>
	/// Only the top face is disabled again. Other faces keep their flags until FindTileConnections
	/// checks them.
	/// </summary>
	public void ClearTileConnections()
	{
		tileConnections = new TileCoverDetail[Tile.GetNumFaces(type)];
		int topTileIndex = Tile.GetTopFace(type);

		disabledFaces[topTileIndex] = true;
	}
	
	/// <summary>
	/// Searches in three stages: bounds overlap between constructs, a distance check between
	/// shapes, then matching face centers. Links are written on both tiles, and the method returns
	/// each construct whose tile was changed, without duplicates.
	/// </summary>
	public List<Construct> FindTileConnections(ShapeDetail shapeParent, Construct constructParent)
	{
		ClearTileConnections();

		List<Construct> modifiedConstructs = new List<Construct>();

		Vector3 myCenter;
		float mySqrRadius;
		
		shapeParent.GetWorldSpaceBoundingSphere(out myCenter, out mySqrRadius);

		
		List<Construct> nearbyConstructs = new List<Construct>();
		// Size is the diameter. For example, a squared radius of 4 gives radius 2 and size 4, and
		// the padding below raises the extents from 2 to 2.05.
		Bounds sphereBound = new Bounds(myCenter, Vector3.one * Mathf.Sqrt(mySqrRadius) * 2);
		sphereBound.extents += Vector3.one * 0.05f;
		Construct[] constructs = WorldConstructionBench.instance.GetWorldConstructs();
		foreach(Construct c in constructs) {
			Bounds wBounds = c.GetWorldBounds();
			if(sphereBound.Intersects(wBounds)){
				nearbyConstructs.Add(c);
			}
		}
		
		// These two lists are parallel, so shapeIndex finds the owning construct of a shape.
		List<ShapeDetail> possibleShapes = new List<ShapeDetail>();
		List<Construct> parentConstructs = new List<Construct>();
		
		var myBounds = shapeParent.shapeMesh.bounds;
		var myMag = myBounds.extents.sqrMagnitude;
		for(int i = 0; i < nearbyConstructs.Count; i++)
		{
			Dictionary<int, ShapeDetail>.Enumerator shapeDetails = nearbyConstructs[i].GetShapeDetailEnumerator();
			while(shapeDetails.MoveNext())
			{
				ShapeDetail sd = shapeDetails.Current.Value;
				var theirBounds = sd.shapeMesh.bounds;
				var theirMag = theirBounds.extents.sqrMagnitude;
				
				// The threshold adds the squared extent lengths. Extents of (1,1,1) on both shapes
				// give 3 + 3, times 2, plus 0.01, which is 12.01. The parent shape itself passes
				// this check, and its own tile is skipped below.
				if((shapeParent.position-sd.position).magnitude < (myMag + theirMag) * 2 + 0.01f) 
				{
					possibleShapes.Add(sd);
					parentConstructs.Add(nearbyConstructs[i]);
				}
			}
		}
		
		int numFaces = Tile.GetNumFaces(type);
		// For each of this tile's faces, the first matching neighbour face wins and both search
		// loops stop.
		for(int mySubTileIndex = 0; mySubTileIndex < numFaces; mySubTileIndex++) {
			Vector3 tileCenter = GetFaceCenter(mySubTileIndex);
				
			bool found = false;
			for(int shapeIndex = 0; shapeIndex < possibleShapes.Count; shapeIndex++) 
			{
				ShapeDetail otherShape = possibleShapes[shapeIndex];
					
				for(int theirSubTileIndex = 0; theirSubTileIndex < otherShape.GetNumFaces(); theirSubTileIndex++) 
				{
					TileCoverDetail otherTile = otherShape.GetTileCoverDetail(theirSubTileIndex);
						
					if(otherTile == null || otherTile == this) continue;
						
					var otherNumFaces = Tile.GetNumFaces(otherTile.type);

					// Runs only if a candidate tile exists. Otherwise the face keeps its previous
					// hidden flag. The top face, against the shape, stays hidden.
					tileConnections[mySubTileIndex] = null;
					disabledFaces[mySubTileIndex] = mySubTileIndex == Tile.GetTopFace(type);
					
					for(int theirOtherSubTileIndex = 0; theirOtherSubTileIndex < otherNumFaces; theirOtherSubTileIndex++) 
					{
						Vector3 otherTileCenter = otherTile.GetFaceCenter(theirOtherSubTileIndex);
							
						// Centers match when every axis differs by less than 0.01.
						if(Mathf.Abs(otherTileCenter.x - tileCenter.x) < 0.01f && Mathf.Abs(otherTileCenter.y - tileCenter.y) < 0.01f && Mathf.Abs(otherTileCenter.z - tileCenter.z) < 0.01f) 
						{
							tileConnections[mySubTileIndex] = otherTile;
							disabledFaces[mySubTileIndex] = true;
							otherTile.tileConnections[theirOtherSubTileIndex] = this;
							otherTile.disabledFaces[theirOtherSubTileIndex] = true;
							
							if(!modifiedConstructs.Contains(parentConstructs[shapeIndex])) {
								modifiedConstructs.Add(parentConstructs[shapeIndex]);
							}
							found = true;
							break;
						}
					}
					
					if(found) break;
				}
				if(found) break;
			}
		}
		
		return modifiedConstructs;
	}
	
	/// <summary>
	/// For each linked face, this clears every back-link on the neighbour and enables that
	/// neighbour face, then clears and enables its own face. It returns the neighbours'
	/// constructParentId values, without duplicates.
	/// </summary>
	public List<int> BreakTileConnections()
	{
		List<int> modifiedConstructs = new List<int>();
		
		for(int i=0; i<tileConnections.Length; i++) {
			if(tileConnections[i] == null) continue;
			
			TileCoverDetail otherTile = tileConnections[i];
			for(int j=0; j<otherTile.tileConnections.Length; j++){
				if(otherTile.tileConnections[j] == this){
					otherTile.tileConnections[j] = null;
					otherTile.disabledFaces[j] = false;
					if(!modifiedConstructs.Contains(otherTile.constructParentId)) {
						modifiedConstructs.Add(otherTile.constructParentId);
					}
				}
			}
			
			tileConnections[i] = null;
			disabledFaces[i] = false;
			
		}
		
		return modifiedConstructs;
	}
	
	/// <summary>
	/// Averages the face's index entries in world space. A square averages six entries, so its
	/// corners shared by both triangles count twice.
	/// </summary>
	public Vector3 GetFaceCenter(int face) {
		Tile.TYPE[] faces = Tile.GetTileFaces(type);
		int numIndices = 3;
		if(faces[face] == Tile.TYPE.SQUARE) numIndices = 6;
		
		PrimManager.MeshInfo tileInfo = PrimManager.instance.GetTileMeshInfo(type);
		
		int triStart = GetTriFromFace(face) * 3;
		
		Matrix4x4 objTransform = GetTransform();
		Vector3 facePos = Vector3.zero;
		for(int i = 0; i<numIndices; i++) 
		{
			facePos += objTransform.MultiplyPoint3x4(tileInfo.vertices[tileInfo.indices[triStart + i]]);
		}
		facePos /= numIndices;
		
		return facePos;
	}
	
	public Vector3 GetRightForFace(int face) {
		Vector3 right = GetLocalRightForFace(face);

		right = GetTransform().MultiplyVector(right);
		
		return right;
	}
	public Vector3 GetNormalForFace(int face) {
		Vector3 normal = GetLocalNormalForFace(face);
		
		normal = GetTransform().MultiplyVector(normal);
		
		return normal;
	}
	
	/// <summary>
	/// Square faces use index 3 minus index 0. Other faces use index 0 minus index 1. The result is
	/// normalized and stays in local space.
	/// </summary>
	public Vector3 GetLocalRightForFace(int face) {
		Tile.TYPE[] faces = Tile.GetTileFaces(type);
		
		PrimManager.MeshInfo tileInfo = PrimManager.instance.GetTileMeshInfo(type);
		
		int triStart = GetTriFromFace(face);
		triStart *= 3;

		Vector3 right;
		if(faces[face] == Tile.TYPE.SQUARE) {
			right = tileInfo.vertices[tileInfo.indices[triStart + 3]] - tileInfo.vertices[tileInfo.indices[triStart]];
		}else{
			right = tileInfo.vertices[tileInfo.indices[triStart]] - tileInfo.vertices[tileInfo.indices[triStart + 1]];
		}
		return right.normalized;
	}
	public Vector3 GetLocalNormalForFace(int face) {
		int triStart = GetTriFromFace(face);
		triStart *= 3;
		
		PrimManager.MeshInfo tileInfo = PrimManager.instance.GetTileMeshInfo(type);
		return tileInfo.normals[tileInfo.indices[triStart]];
	}
	
	/// <summary>
	/// Counts the triangles before the face, two per square and one otherwise. For faces [SQUARE,
	/// ISOSCELES, SQUARE], face 2 starts at triangle 3, which is index 9.
	/// </summary>
	public int GetTriFromFace(int face)
	{
		Tile.TYPE[] faces = Tile.GetTileFaces(type);
		int triStart = 0;
		for(int i = 0; i < face; i++) {
			if(faces[i] == Tile.TYPE.SQUARE) triStart += 2;
			else triStart++;
		}
		
		return triStart;
	}
	
	public Matrix4x4 GetTransform() {
		return Matrix4x4.TRS(position, rotation, Vector3.one);
	}

	/// <summary>
	/// Takes a pooled instance and resets its per-edge arrays and state flags. It then copies
	/// substance, parent, index and pose, and ConvertToCoverTile runs only after these are set.
	/// </summary>
	public Tile ToTile(ShapeDetail parentShapeDetail) {
		Transform objInstance = Pool.Instantiate(PrimManager.instance.GetCoverTilePrefab(type), position, rotation);
		objInstance.gameObject.active = true;
		Tile objTile = objInstance.GetComponent<Tile>();

		int numEdges = objTile.numEdges;

		for(int i=0; i<numEdges; i++) {
			objTile.dihedralAngles[i] = 0;
		}
		
		for(int i = 0; i<numEdges; i++) {
			objTile.connectedTiles[i] = null;
		}
		
		for(int i=0; i<numEdges; i++) {
			objTile.connectedBackToMeEdges[i] = -1;
		}

		objTile.free = false;
		objTile.virgin = false;
		objTile.ResetSelected();
		objTile.lastPrim = false;

		objTile.substance = substance;
		
		objTile.transform.localScale = Vector3.one;
		
		objTile.parentShapeDetail = parentShapeDetail;
		objTile.indexInConstruct = indexInConstruct;
		
		objTile.transform.position = position;
		objTile.transform.rotation = rotation;
		
		objTile.ConvertToCoverTile();
		
		return objTile;
	}
	
	override public void ResetDurability()
	{
		// The max must come from the substance before the base reset uses it.
		maxDurability = Substance.Durability(substance);
		base.ResetDurability();
	}
	
	public void SetSubstance(Substance.Type newSubstance)
	{
		this.substance = newSubstance;
		// Changing substance recomputes the max through ResetDurability.
		ResetDurability();
	}
}
