using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * This class performs mesh to mesh collision detection
 * */
 public class WorldCollisionManager
{

	/// <summary>
	/// Each clipping plane is moved inward by this much, so meshes touching or overlapping by less
	/// than it are not reported as colliding.
	/// </summary>
	private const float ALLOWED_PENETRATION_DEPTH = 0.02f; // In converted units

#region STRUCTURES
	/// <summary>
	/// Identifies a shape inside a construct by the construct's myIndex and the shape's
	/// indexInConstruct.
	/// </summary>
	public class ConstructShapePair {
		public int constructIdx;
		public int indexInConstruct;

		public ConstructShapePair(int constructIdx, int indexInConstruct) {
			this.constructIdx = constructIdx;
			this.indexInConstruct = indexInConstruct;
		}
	}
	/*
	 * This class holds the world mesh data, it serves the purpose 
	 * of indicating that the verts here are transformed to world 
	 * space.
	 * */
	private class TfrmedMeshData
	{
		/// <summary>
		/// Offset into vec3stack where this mesh's world-space vertices start; valid only until
		/// Free.
		/// </summary>
		public int vecBufferAddr;
		public int numVertices;
		public int planeBufferAddr;
		public int numPlanes;
		public int[] indices;
		public int[] edges;
		public Vector3 worldCenter;
		public float radius;

		public TfrmedMeshData (PrimManager.MeshInfo meshInfo, Matrix4x4 transform)
		{
			this.numVertices = meshInfo.collVertices.Length;
			// Vertices are allocated before planes; together with Free this means meshes must be
			// freed in reverse order of creation.
			this.vecBufferAddr = vec3stack.Alloc(this.numVertices);
			for (int i = 0; i < this.numVertices; i++)
			{
				vec3stack.values[this.vecBufferAddr + i] = transform.MultiplyPoint3x4(meshInfo.collVertices[i]);
			}
			this.indices = meshInfo.collIndices; // only coords world-transformed. no need for duplication.
			this.edges = meshInfo.collEdges; // only coords world-transformed. no need for duplication.
			InitPlanes();
			CalcBoundingSphere();
		}

		/// <summary>
		/// Center is the vertex average, not the smallest enclosing sphere; the radius is the
		/// largest distance from it, so every vertex lies inside. Squared distances are compared so
		/// only one square root is taken.
		/// </summary>
		void CalcBoundingSphere() {
			worldCenter = Vector3.zero;
			int ub = this.vecBufferAddr + this.numVertices;
			for(int i=this.vecBufferAddr ; i<ub ; ++i) {
				worldCenter += vec3stack.values[i];
			}
			worldCenter /= (float)this.numVertices;

			radius = 0.0f;
			for(int i=this.vecBufferAddr ; i<ub ; ++i) {
				radius = Mathf.Max(radius, Vector3.SqrMagnitude(vec3stack.values[i]-worldCenter));
			}
			radius = Mathf.Sqrt(radius);
		}

		public bool BoundingSphereOverlaps (TfrmedMeshData otherMeshData)
		{
			Vector3 d = this.worldCenter - otherMeshData.worldCenter;
			float r = this.radius + otherMeshData.radius;
			// Spheres that just touch count as overlapping.
			if (d.sqrMagnitude <= (r*r))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool BoundingSphereOverlaps(Vector3 center, float radius) {
			Vector3 d = this.worldCenter - center;
			float totRad = radius+this.radius;
			if(d.magnitude <= totRad) {
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// Both stacks are LIFO and Dealloc pops the newest block, so this releases this mesh's
		/// memory only if it was the last mesh allocated.
		/// </summary>
		public void Free()
		{
			vec3stack.Dealloc();
			planeStack.Dealloc();
		}

		private void InitPlanes ()
		{
			// One plane per triangle; the mesh is treated as the intersection of these
			// half-spaces, so the tests below describe convex shapes.
			this.numPlanes = this.indices.Length / 3;
			this.planeBufferAddr = planeStack.Alloc(this.numPlanes);
			for (int i = 0; i < this.numPlanes; i++)
			{
				planeStack.values[this.planeBufferAddr + i].SetFromPoints(vec3stack.values[this.vecBufferAddr + this.indices[i*3   ]],
																		 vec3stack.values[this.vecBufferAddr + this.indices[i*3 +1]],
																		 vec3stack.values[this.vecBufferAddr + this.indices[i*3 +2]]);
			}
		}
	}

	/*
	 * Utility plane to calculate plane
	 * */
	private class MyPlane
	{
		public Vector3 normal;
		public float d;

		public MyPlane ()
		{
		}

		public void SetFromPoints (Vector3 a, Vector3 b, Vector3 c)
		{
			// Normal direction follows the triangle winding; the tests treat the side it points to
			// as outside.
			this.normal = Vector3.Cross((b - a), (c - a));
			this.normal.Normalize();
			// Points x with dot(normal, x) <= d lie inside.
			this.d = Vector3.Dot(this.normal, a);
		}
	}

	/*
	 * This is a utility collection I'm making for preallocating memory
	 * on the unity automatic memory allocator
	 * */
	private class MemoryStack<T> where T : new()
	{
		/// <summary>
		/// Entries are created up front and reused; Alloc hands out offsets into values, not
		/// objects.
		/// </summary>
		public T[] values = new T[512];
		int totalAmountAllocated = 0;
		Stack<int> allocAmounts = new Stack<int>();

		public MemoryStack()
		{
			for (int i=0 ; i < this.values.Length ; ++i)
			{
				this.values[i] = new T();
			}
		}

		public int Alloc (int amount)
		{
			while (this.totalAmountAllocated + amount >= this.values.Length)
			{
				// Expansion swaps in a new array, so callers index through values each time
				// instead of keeping an array reference.
				ExpandBuffer();
			}
			int addr = this.totalAmountAllocated;
			this.totalAmountAllocated += amount;
			this.allocAmounts.Push(amount);
			return addr;
		}

		public void Dealloc ()
		{
			int amount = this.allocAmounts.Pop();
			this.totalAmountAllocated -= amount;
		}

		private void ExpandBuffer ()
		{
			// Doubles once per call, e.g. 512 to 1024 entries.
			T[] newArray = new T[this.values.Length * 2];
			System.Array.Copy(this.values, newArray, this.values.Length);
			for (int i = this.values.Length ; i < newArray.Length ; ++i)
			{
				newArray[i] = new T();
			}
			this.values = newArray;
		}
	}
#endregion STRUCTURES

	// Memory pool to avoid unity allocation overhead.
	private static MemoryStack<Vector3> vec3stack = new MemoryStack<Vector3>();
	private static MemoryStack<MyPlane> planeStack = new MemoryStack<MyPlane>();

	/*
	 * When we are making a collision check on preview shapes, 
	 * it is important to know the shape' sizes and relative 
	 * transform matrices
	 * */
	public static bool IsColliding (int[] shapeIndexes, Matrix4x4[] shapeTfrms, List<Collider> objectsToIgnore)
	{
		// shapeTfrms must line up with shapeIndexes, one matrix per shape.
		TfrmedMeshData[] myShapes = new TfrmedMeshData[shapeIndexes.Length];
		for (int i = 0; i < shapeIndexes.Length; i++)
		{
			PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(shapeIndexes[i]);
			myShapes[i] = new TfrmedMeshData(info, shapeTfrms[i]);
		}
		bool returnVal = IsCollidingInternal(myShapes, objectsToIgnore);
		// Freed in reverse creation order to match the LIFO stacks.
		for (int i = myShapes.Length-1; i >= 0; i--)
		{
			myShapes[i].Free();
		}
		return returnVal;
	}
	
	/*
	 * IsColliding
	 * Params: Shape -> Checks and returns if the specified shape is colliding with something
	 * */
	public static bool IsColliding (Shape[] shapes)
	{
		return IsColliding(shapes, new List<Collider>());
	}
	
	/*
	 * IsColliding
	 * Params: Shape -> Determines if the specified shape is colliding with anything (besides the provided parameter ignores)
	 * 		   List<Collider> objectsToIgnore -> Specifies a list of colliders that will not be considered colliding objects
	 * */
	public static bool IsColliding (Shape[] shapes, List<Collider> objectsToIgnore)
	{
		TfrmedMeshData[] myShapes = new TfrmedMeshData[shapes.Length];
		for (int i = 0; i < shapes.Length; i++)
		{
			// The caller's list is modified: each shape's own collider is added so it is not
			// tested against itself.
			if(!objectsToIgnore.Contains(shapes[i].collider))
                objectsToIgnore.Add(shapes[i].collider); // Procedures here don't expect the current preview shape ID in the world search list.
            PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(shapes[i].primIndex);
			myShapes[i] = new TfrmedMeshData(info, shapes[i].transform.localToWorldMatrix);
		}
		bool returnVal= IsCollidingInternal(myShapes, objectsToIgnore);
		for (int i = myShapes.Length-1; i >= 0; i--)
		{
			myShapes[i].Free();
		}
		return returnVal;
    }

	public static bool IsColliding(Cluster cluster) {
		for(int i=0 ; i<cluster.GetNumConstructs() ; ++i) {
			Construct c = cluster.GetConstruct(i);
			// A fresh ignore list per construct, so one construct's additions do not hide shapes
			// from the next check.
			if(IsColliding(c, new List<Collider>())) {
				return true;
			}
		}
		
		return false;
	}
	
	public static bool IsColliding (Construct construct)
	{
		return IsColliding(construct, new List<Collider>());
	}
	public static bool IsColliding (Construct construct, List<Collider> objectsToIgnore)
	{
		// Filled from the shape detail enumerator, which must yield exactly GetNumShapes entries.
		TfrmedMeshData[] myShapes = new TfrmedMeshData[construct.GetNumShapes()];
		if(!objectsToIgnore.Contains(construct.collider))
			objectsToIgnore.Add(construct.collider); // Procedures here don't expect the current construct in the world search list.
		int i=0;
		
		Dictionary<int,ShapeDetail>.Enumerator it = construct.GetShapeDetailEnumerator();
		while(it.MoveNext()) {
			ShapeDetail sd = it.Current.Value;
			PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(sd.shapeIndex);
			myShapes[i] = new TfrmedMeshData(info, sd.GetShapeTransform());
			++i;
		}
		
		// With shapes active, the construct's own shape colliders are in the world too and would
		// otherwise be hit.
		if(construct.shapesActive) {
			Dictionary<int,Shape>.Enumerator shapeIt = construct.GetShapeEnumerator();
			while(shapeIt.MoveNext()) {
				Shape s = shapeIt.Current.Value;
				if(!objectsToIgnore.Contains(s.collider))
					objectsToIgnore.Add(s.collider); // Procedures here don't expect the current construct's shapes in the world search list.
			}
		}
		
		bool returnVal = IsCollidingInternal(myShapes, objectsToIgnore);
		
		for (i = myShapes.Length-1; i >= 0; i--)
		{
			myShapes[i].Free();
		}

		return returnVal;
	}
	
	public static bool IsColliding (Shape shape)
	{
		return IsColliding(shape, new List<Collider>(), new List<ConstructShapePair>());
    }
    public static bool IsColliding (Shape shape, List<Collider> objectsToIgnore, List<ConstructShapePair> shapesToIgnore)
	{
		if(!objectsToIgnore.Contains(shape.collider))
			objectsToIgnore.Add(shape.collider); // Procedures here don't expect the current preview shape ID in the world search list.
        PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(shape.primIndex);
        TfrmedMeshData[] myShapes = new TfrmedMeshData[] { new TfrmedMeshData(info, shape.transform.localToWorldMatrix)};
		// shapesToIgnore filters only shapes inside constructs, not loose shapes.
		bool returnVal = IsCollidingInternal(myShapes, objectsToIgnore, shapesToIgnore);
		for (int i = myShapes.Length-1; i >= 0; i--)
		{
			myShapes[i].Free();
		}
        return returnVal;
    }

	private static bool IsCollidingInternal (TfrmedMeshData[] myShapes, List<Collider> objectsToIgnore) {
		return IsCollidingInternal(myShapes, objectsToIgnore, new List<ConstructShapePair>());
	}

    private static bool IsCollidingInternal (TfrmedMeshData[] myShapes, List<Collider> objectsToIgnore, List<ConstructShapePair> shapesToIgnore)
    {
        // Compute global bounding sphere center and radius, and then gather possible collision objects using OverlapSphere.
        // This will most of the time result in a much smaller list of possible collision subjects (otherwise calculated
        // by GameObject.FindGameObjectsWithTag).

        // Compute sum of world positions.
        Vector3 center = Vector3.zero;
        for (int i = 0; i < myShapes.Length; i++)
        {
            center += myShapes[i].worldCenter;
        }
        // Divide by number of points in large sphere to get average center position.
        center /= (float)myShapes.Length;
        // Now compute maximum distance from the center to any bounding sphere corner.
        float radius = 0;
        // E.g. centers (0,0,0) and (4,0,0), each of radius 1, give center (2,0,0) and radius 3.
        for (int i = 0; i < myShapes.Length; i++)
        {
            radius = Mathf.Max(radius, Vector3.Magnitude(myShapes[i].worldCenter - center) + myShapes[i].radius);
        }

        // We can finally gather all (prefiltered, i.e. roughly nearby) possible collision objects.
        List<Shape> possibleShapes;
        List<Construct> possibleConstructs;
        // Candidates from the physics query are then checked against the big sphere, then against
        // each own shape's sphere, and only then mesh against mesh.
        FindPossibleCollisionsWithSphere(center, radius, objectsToIgnore, out possibleShapes, out possibleConstructs);

		// Check loose shapes.
        for (int i = 0; i < possibleShapes.Count; i++)
        {
            var testShape = possibleShapes[i];
            PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(testShape.primIndex);
            // Allocated after myShapes, so it sits on top of the stacks and must be freed on every
            // path before the next candidate or a return.
            TfrmedMeshData tfrmedTestMesh = new TfrmedMeshData(info, testShape.transform.localToWorldMatrix);
            if (!tfrmedTestMesh.BoundingSphereOverlaps(center, radius))
            {
                tfrmedTestMesh.Free();
                continue;
            }
            for (int j = 0; j < myShapes.Length; j++)
            {
				if (!myShapes[j].BoundingSphereOverlaps(tfrmedTestMesh))
				{
					continue;
				}
                if (MeshIntersectsMesh(myShapes[j], tfrmedTestMesh))
                {
                    tfrmedTestMesh.Free();
                    return true;
                }
            }
            tfrmedTestMesh.Free();
        }
		// Check shapes in constructs.
        for (int i = 0; i < possibleConstructs.Count; i++)
        {
            var testConstruct = possibleConstructs[i];
            var it = testConstruct.GetShapeDetailEnumerator();
            while (it.MoveNext())
            {
                var testShapeDetail = it.Current.Value;
                // Skipped before allocation, so nothing needs freeing.
                if(IsConstructShapeIgnored(testConstruct.myIndex, testShapeDetail.indexInConstruct, shapesToIgnore))
                    continue;
                PrimManager.MeshInfo info = PrimManager.instance.GetShapeMeshInfo(testShapeDetail.shapeIndex);
                TfrmedMeshData tfrmedTestMesh = new TfrmedMeshData(info, testShapeDetail.GetShapeTransform());
                if (!tfrmedTestMesh.BoundingSphereOverlaps(center, radius))
                {
                    tfrmedTestMesh.Free();
                    continue;
                }
				for (int j = 0; j < myShapes.Length; j++)
				{
					if (!myShapes[j].BoundingSphereOverlaps(tfrmedTestMesh))
					{
						continue;
					}
					if (MeshIntersectsMesh(myShapes[j], tfrmedTestMesh))
					{
						tfrmedTestMesh.Free();
						return true;
					}
				}
				tfrmedTestMesh.Free();
            }
        }

        return false;
    }

    private static bool IsConstructShapeIgnored(int constructIdx, int shapeIdx, List<ConstructShapePair> shapesToIgnore)
    {
        for (int i = 0; i < shapesToIgnore.Count; i++)
        {
            if (shapesToIgnore[i].constructIdx == constructIdx && shapesToIgnore[i].indexInConstruct == shapeIdx)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Query for colliders around position and return all loose shapes and constructs (also indicate if shape is part of a construct).
    /// </summary>
    /// <param name="sphereWorldPos">Center of sphere being intersected.</param>
    /// <param name="sphereRadius">Radius of sphere being intersected.</param>
    /// <param name="objectsToIgnore">Objects to ignore in the search.</param>
    /// <param name="foundShapes">Loose shapes that were found.</param>
    /// <param name="foundConstructs">Constructs that were found.</param>
    private static void FindPossibleCollisionsWithSphere(Vector3 sphereWorldPos, float sphereRadius, List<Collider> objectsToIgnore, out List<Shape> foundShapes, out List<Construct> foundConstructs)
    {
        foundConstructs = new List<Construct>();
        foundShapes = new List<Shape>();

        // Find all colliders in the specified sphere.
        LayerMask collisionLayers = 1 << LayerMask.NameToLayer("UGConstruct") | 1 << LayerMask.NameToLayer("WorldConstructs") | 1 << LayerMask.NameToLayer("Debris");
        // Only colliders on these three layers are considered.
        Collider[] colliders = Physics.OverlapSphere(sphereWorldPos, sphereRadius, collisionLayers);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (objectsToIgnore.Contains(colliders[i])) continue;

            // Colliders with neither component are skipped; each shape or construct is added at
            // most once even if several of its colliders are found.
            var shape = colliders[i].gameObject.GetComponent<Shape>();
            if (shape != null)
            {
                if(foundShapes.Contains(shape)) continue;
                foundShapes.Add(shape);
            }
            else
            {
                var construct = colliders[i].gameObject.GetComponent<Construct>();
                if (construct == null) continue;    // Just to make sure, but a collider with incorrect tag will always be a construct.
                if (foundConstructs.Contains(construct)) continue;
                foundConstructs.Add(construct);
            }
        }
    }

	/// <summary>
	/// Each mesh is treated as convex. A center inside the other mesh counts as a hit even when no
	/// edge crosses it.
	/// </summary>
	static bool MeshIntersectsMesh (TfrmedMeshData meshA, TfrmedMeshData meshB)
	{
		// Check if any edge of A intersects the polyhedron in B.
		for (int i = 0; i < meshA.edges.Length; i += 2)
		{
			Vector3 a = vec3stack.values[meshA.vecBufferAddr + meshA.edges[i]];
			Vector3 b = vec3stack.values[meshA.vecBufferAddr + meshA.edges[i + 1]];
			// Both endpoints beyond one plane means the edge cannot reach the convex solid, so the
			// exact test is skipped.
			if (EdgeOutsideHalfspace(a, b, meshB.planeBufferAddr, meshB.numPlanes))
			{
				// Fast and allows us to skip the real intersection test
				continue;
			}
			if (SegmentIntersectsPolyhedron(a, b, meshB.planeBufferAddr, meshB.numPlanes))
			{
				// Collision detected
				return true;
			}
		}
		// Check whether the center of A is inside the polyhedron of B
		if (PointInsidePolyhedron(meshA.worldCenter, meshB.planeBufferAddr, meshB.numPlanes))
		{
			// Collision detected
			return true;
		}

		// check symmetric condition
		// Check if any edge of B intersects the polyhedron in A.
		for (int i = 0; i < meshB.edges.Length; i += 2)
		{
			Vector3 a = vec3stack.values[meshB.vecBufferAddr + meshB.edges[i]];
			Vector3 b = vec3stack.values[meshB.vecBufferAddr + meshB.edges[i + 1]];
			if (EdgeOutsideHalfspace(a, b, meshA.planeBufferAddr, meshA.numPlanes))
			{
				// Fast and allows us to skip the real intersection test
				continue;
			}
			if (SegmentIntersectsPolyhedron(a, b, meshA.planeBufferAddr, meshA.numPlanes))
			{
				// Collision detected
				return true;
			}
		}
		// Check whether the center of B is inside the polyhedron of A
		if (PointInsidePolyhedron(meshB.worldCenter, meshA.planeBufferAddr, meshA.numPlanes))
		{
			// Collision detected
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clips the segment a + t*(b-a), t in [0,1], against every plane shrunk by
	/// ALLOWED_PENETRATION_DEPTH; a non-empty interval left over means part of the segment is
	/// inside.
	/// </summary>
	static bool SegmentIntersectsPolyhedron (Vector3 a, Vector3 b, int planeBufferAddr, int numPlanes)
	{
		Vector3 ba = b - a;
		float t0 = 0;
		float t1 = 1.0f;
		for (int end = planeBufferAddr + numPlanes, j = planeBufferAddr; j < end; j++)
		{
			float alongNormal = Vector3.Dot(planeStack.values[j].normal, ba);
			float clearance = planeStack.values[j].d - Vector3.Dot(planeStack.values[j].normal, a) - ALLOWED_PENETRATION_DEPTH;
			// Segment parallel to the plane: it is wholly outside if a lies beyond the shrunk
			// plane, otherwise this plane sets no limit.
			if (Mathf.Abs(alongNormal) < 0.0001f)
			{
				if (clearance < 0f)
				{
					return false;
				}
			}
			else
			{
				float tCross = clearance / alongNormal;
				// Moving against the normal the segment enters, raising the start t0; moving with
				// it the segment leaves, lowering the end t1. E.g. alongNormal = 2, clearance = 1 gives t1 =
				// 0.5.
				if (alongNormal < 0f)
				{
					if (tCross > t0)
					{
						t0 = tCross;
					}
				}
				else if (tCross < t1)
				{
					t1 = tCross;
				}
				// Empty interval: no part of the segment is inside all planes.
				if (t0 > t1)
				{
					return false;
				}
			}
		}
		return true;
	}

	static bool PointInsidePolyhedron (Vector3 p, int planeBufferAddr, int numPlanes)
	{
		for (int end = planeBufferAddr + numPlanes, j = planeBufferAddr; j < end; j++)
		{
			// No penetration allowance here: a point on a face counts as inside.
			float distance = Vector3.Dot(planeStack.values[j].normal, p) - planeStack.values[j].d;
			if (distance > 0f)
			{
				return false;
			}
		}
		return true;
	}

	static bool EdgeOutsideHalfspace (Vector3 a, Vector3 b, int planeBufferAddr, int numPlanes)
	{
		// Edge insersection not found, due to both verts being outside the halfspace of any plane in the convex polyhedron.
		for (int end = planeBufferAddr + numPlanes, j = planeBufferAddr; j < end; j++)
		{
			float distanceA = Vector3.Dot(planeStack.values[j].normal, a) - planeStack.values[j].d;
			float distanceB = Vector3.Dot(planeStack.values[j].normal, b) - planeStack.values[j].d;
			// Strictly outside only; an endpoint on the plane keeps the edge for the exact test.
			if (distanceA > 0f && distanceB > 0f)
			{
				return true;
			}
		}
		return false;
	}
}
