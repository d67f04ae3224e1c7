using UnityEngine;
using System.Collections.Generic;

public class Spline : MonoBehaviour
{
	public enum SplineType
	{
		Linear,
		CatmullRom,
		Bezier
	}
	public SplineType Type;
	public int NumSlices;
	public bool Loop;
	
	[SerializeField]
	private Vector3[] interpolatedPoints;
	private Vector3[] _Nodes;
	
	[SerializeField]
	private List<Vector3> nodes = new List<Vector3>();
	
	/// <summary>
	/// Returns the draw nodes in world space
	/// </summary>
	/// <value>The draw nodes.</value>
	public Vector3[] InterpolatedPoints
	{
		get
		{
			if (interpolatedPoints != null)
			{
				Vector3[] transNodes = new Vector3[interpolatedPoints.Length];
				for (int i = 0; i < transNodes.Length; i++)
				{
					// Stored points are local, so moving the object moves the returned world
					// points; each read allocates a new array.
					transNodes[i] = transform.TransformPoint(interpolatedPoints[i]);
				}
				return transNodes;
			}
			return null;
		}
		set
		{
			interpolatedPoints = value;
		}
	}
	
	/// <summary>
	/// Returns spline nodes in world space
	/// </summary>
	/// <value>The nodes.</value>
	public Vector3[] Nodes
	{
		get
		{
			// Cached once in play mode, so node edits made while playing are not reflected;
			// outside play mode it is rebuilt on every read.
			if (_Nodes == null || !Application.isPlaying)
			{
				_Nodes = new Vector3[nodes.Count];
				for (int i = 0; i < _Nodes.Length; i++)
				{
					_Nodes[i] = transform.TransformPoint(nodes[i]);
				}
			}
			return _Nodes;
		}
	}
	
	/// <summary>
	/// Adds a new node to the spline.
	/// </summary>
	/// <param name="node">World Space Vector3.</param>
	public void AddNode(Vector3 node)
	{
		// Stored local so the path follows the transform.
		nodes.Add(transform.InverseTransformPoint(node));
	}
	
	/// <summary>
	/// Clears all nodes from the spline.
	/// </summary>
	public void ClearNodes()
	{
		nodes.Clear();
	}
	
	public void UpdateNode(int index, Vector3 newPosition)
	{
		// Throws if index is outside the node list.
		nodes[index] = transform.InverseTransformPoint(newPosition);
	}
	
	public void RemoveNodeAtIndex(int index)
	{
		nodes.RemoveAt(index);
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"SplineIcon.tif");
	}
}
