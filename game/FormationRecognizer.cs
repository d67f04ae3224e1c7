/*
 * Matches a fixed pattern of shapes, given by a FormationDescription, against the world's shape
 * graph and merges a match into one formation construct. A subclass fills the description with
 * each slot's shape type and substance, plus candidate arrays saying which faces must connect to
 * which other slots. FullMatch starts from the shape just changed, tries each slot of its type and
 * grows the match greedily across world connections within the connection budgets. The match is
 * stored under that shape's ShapeId. ActivateFormation re-validates it, moves the shapes into a
 * new construct and calls ReplaceWithFormation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FormationDescription
{
	FormationId _id;
	/// <summary>
	/// For each slot, the ShapeDetail whose shapeIndex and substance a world shape must match, and
	/// its candidate connection arrays. In these arrays a ShapeConnection's shapeIndex is a slot
	/// number, not a shape within a construct.
	/// </summary>
	public ShapeDetail[] shapeDetails;
	public List<ShapeConnection[]>[] shapeConnectionSets;
	/// <summary>
	/// Budgets for one whole match, where Int32.MaxValue means unlimited. Extra counts connected
	/// world faces outside the chosen arrays; single counts slots matched through an array with
	/// exactly one connection.
	/// </summary>
	public int extraConnectionLimit;
	public int singleConnectionLimit;

    public string discoveryEvent;

	public FormationDescription(FormationId formationId)
	{
		_id = formationId;
		shapeDetails = null;
		shapeConnectionSets = null;
		extraConnectionLimit = Int32.MaxValue;
		singleConnectionLimit = Int32.MaxValue;

        discoveryEvent = GlobalSounds.FORMATION_ACTIVATED;
	}

	public FormationId id
	{
		get { return _id; }
	}

	public void SetShapeCount(int shapeCount)
	{
		// Replaces both arrays, so a subclass calls it before assigning any slot.
		shapeDetails = new ShapeDetail[shapeCount];
		shapeConnectionSets = new List<ShapeConnection[]>[shapeCount];
		for (int i = 0; i < shapeCount; ++i)
		{
			shapeConnectionSets[i] = new List<ShapeConnection[]>();
		}
	}
}

public abstract class FormationRecognizer
{
	public enum RecognitionState
	{
		NO,
		MAYBE,
		YES
	}

	FormationDescription formationDescription;
	/// <summary>
	/// The shape and construct from the last FullMatch call; ActivateFormation and ResetMatch work
	/// from them.
	/// </summary>
	ShapeDetail lastShape;
	Construct constructOfLastShape;
	/// <summary>
	/// Completed matches keyed by the ShapeId of the shape that started them; each value holds the
	/// ShapeIds of all slots in slot order.
	/// </summary>
	Dictionary<int, int[]> formationMatches;
	Dictionary<int, List<int>> formationShapeStartingIndices;
	
	abstract protected void FillFormationDescription(FormationDescription description);
	abstract protected bool ReplaceWithFormation(Construct c);

	public FormationRecognizer(FormationId formationId)
	{
		formationMatches = new Dictionary<int, int[]>();
		formationShapeStartingIndices = new Dictionary<int, List<int>>();
		formationDescription = new FormationDescription(formationId);
		// A virtual call from the base constructor: it runs before the subclass constructor body,
		// so it must not depend on state that body sets.
		FillFormationDescription(formationDescription);

		// Maps block shape type to the formation indices it could start from. For the forge, 3
		// (the pyramid) maps to [0, 2, 4, 5, 6] and 1 (the tetrahedron) maps to [1, 3].
		for (int i = 0; i < formationDescription.shapeDetails.Length; ++i)
		{
			int shapeIndex = formationDescription.shapeDetails[i].shapeIndex;
			if (formationShapeStartingIndices.ContainsKey(shapeIndex))
			{
				formationShapeStartingIndices[shapeIndex].Add(i);
			}
			else
			{
				List<int> l = new List<int>();
				l.Add(i);
				formationShapeStartingIndices.Add(shapeIndex, l);
			}
		}
	}

	internal FormationId id
	{
		get { return formationDescription.id; }
	}

	public void ResetMatch()
	{
		// Forgets the stored match for the last analysed shape and the shape itself, so a later
		// ActivateFormation finds nothing.
		if (lastShape != null && constructOfLastShape != null)
		{
			int lastShapeId = ShapeId.Calculate(constructOfLastShape, lastShape);
			if (formationMatches.ContainsKey(lastShapeId))
			{
				formationMatches.Remove(lastShapeId);
			}
		}
		lastShape = null;
		constructOfLastShape = null;
	}

	public RecognitionState FullMatch(Construct c, ShapeDetail sd)
	{
		lastShape = sd;
		constructOfLastShape = c;
		// Becomes YES on the first slot of the changed shape's type from which a full match grows,
		// otherwise stays NO; MAYBE is never returned here.
		RecognitionState rs = RecognitionState.NO;

		//Try to start matching from any part of the shape that looks like it could work
		if (formationShapeStartingIndices.ContainsKey(sd.shapeIndex))
		{
			foreach (int i in formationShapeStartingIndices[sd.shapeIndex])
			{
				if (MatchFromStartingIndex(i))
				{
					rs = RecognitionState.YES;
					break;
				}
			}
		}

		return rs;
	}

	bool IsShapeMatch(int formationShapeIndex, ShapeDetail sd)
	{
		ShapeDetail fsd = formationDescription.shapeDetails[formationShapeIndex];
		bool ret = fsd.shapeIndex == sd.shapeIndex;
		// Substance.Type.COUNT in the description acts as a wildcard for any substance.
		ret &= fsd.substance == Substance.Type.COUNT || sd.substance == fsd.substance;

		return ret;
	}

	bool IsConnectionMatch(int formationShapeIndex, ShapeDetail sd, int faceBack, out int matchedConnectionCount, out int extraConnectionCount, out int matchedConnectionSetIndex)
	{
		extraConnectionCount = 0;
		matchedConnectionCount = 0;
		matchedConnectionSetIndex = -1;
		// Tries the slot's arrays in order and stops at the first whose required faces are all
		// connected to shapes of the expected type; the out values describe that array. faceBack
		// is the face of sd that touches the shape it was reached from, and an array without a
		// connection there is skipped. The value -1, used for the starting shape, accepts any
		// array.
		ShapeDetail fsd = formationDescription.shapeDetails[formationShapeIndex];

		bool ret = true;
		for (int i = 0; i < formationDescription.shapeConnectionSets[formationShapeIndex].Count; ++i)
		{
			ShapeConnection[] scs = formationDescription.shapeConnectionSets[formationShapeIndex][i];
			// The candidate is stored into the description's own ShapeDetail so
			// MatchesConnectionsToStandalone sees it through fsd.connections; the field keeps the
			// last array tried.
			fsd.connections = scs;
			if (faceBack < 0 ||
			    fsd.connections[faceBack] != null)
			{
				ret = MatchesConnectionsToStandalone(sd, fsd);

				if (ret)
				{
					int connectedCount = 0;
					int closedDownCount = 0;

					// Counts required faces and faces connected in the world but not required. An
					// outer forge pyramid with face 2 on a tetrahedron and face 0 touching another
					// block gives 1 matched and 1 extra.
					for (int j = 0; j < scs.Length; ++j)
					{
						if (scs[j] != null)
						{
							connectedCount++;
						}
						else if (sd.IsConnected(j))
						{
							closedDownCount++;
						}
					}
					extraConnectionCount = closedDownCount;
					matchedConnectionCount = connectedCount;
					matchedConnectionSetIndex = i;
					break;
				}
			}
			else
			{
				ret = false;
			}
		}

		return ret;
	}

	bool FindNextMatch(int[] matchedConnectionSets, Construct[] matchedConstructs, ShapeDetail[] matchedShapeDetails, int newIndex, int lastIndex, out int matchedConnectionCount, out int extraConnectionCount)
	{
		extraConnectionCount = 0;
		matchedConnectionCount = 0;
		// Looks for a world shape for slot newIndex among the neighbors of the shape in slot
		// lastIndex, following only faces both connected in the world and required by that slot's
		// chosen array. The out counts come from the last neighbor tested, which on success is the
		// accepted one.
		ShapeDetail smsd = matchedShapeDetails[lastIndex];
		ShapeConnection[] cs = formationDescription.shapeConnectionSets[lastIndex][matchedConnectionSets[lastIndex]];

		for (int j = 0; j < smsd.GetNumFaces(); ++j)
		{
			if (smsd.IsConnected(j) && cs[j] != null)
			{
				ShapeConnection sci = smsd.connections[j];
				Construct csc = WorldConstructionBench.instance.GetWorldConstruct(sci.constructIndex);
				int shapeIndex = sci.shapeIndex;
				ShapeDetail shape = csc.GetShapeDetail(shapeIndex);

				bool attachmentPassed = IsShapeMatch(newIndex, shape);
				int matchedShapeConnectionSetIndex = -1;
				// sci.faceBackToMe is the neighbor's face that touches smsd, so the neighbor's
				// array must require that same contact.
				if (attachmentPassed && IsConnectionMatch(newIndex, shape, sci.faceBackToMe, out matchedConnectionCount, out extraConnectionCount, out matchedShapeConnectionSetIndex))
				{
					//insures that we haven't reused an old shape
					for (int i = 0; i < matchedConstructs.Length && attachmentPassed; ++i)
					{
						// Unfilled slots hold a null construct, so the first test is true and
						// their null detail is never read; a filled slot rejects the same shape of
						// the same construct.
						attachmentPassed = attachmentPassed && (matchedConstructs[i] != csc || matchedShapeDetails[i].indexInConstruct != shape.indexInConstruct);
					}

					if (attachmentPassed)
					{
						matchedConnectionSets[newIndex] = matchedShapeConnectionSetIndex;
						matchedConstructs[newIndex] = csc;
						matchedShapeDetails[newIndex] = shape;
					    return true;
					}
				}
			}
		}
		return false;
	}

	bool MatchFromStartingIndex(int startIndex)
	{
		// Seeds slot startIndex with the changed shape, then fills the remaining slots one at a
		// time; there is no backtracking, so a filled slot keeps its shape.
		bool ret = IsShapeMatch(startIndex, lastShape);
		int matchedConnectionCount = 0;
		int extraConnectionCount = 0;
		int matchedConnectionSetIndex = -1;
		ret = ret && IsConnectionMatch(startIndex, lastShape, -1, out matchedConnectionCount, out extraConnectionCount, out matchedConnectionSetIndex);
		if (!ret)
		{
			return false;
		}

		//this is a good potential match- initialize variables to store the match
		int connectionCount = 0;
		int singleConnectionCount = 0;
		int[] matchedConnectionSets = new int[formationDescription.shapeDetails.Length];
		Construct[] matchedConstructs = new Construct[formationDescription.shapeDetails.Length];
		ShapeDetail[] matchedShapeDetails = new ShapeDetail[formationDescription.shapeDetails.Length];

		connectionCount = formationDescription.extraConnectionLimit;
		singleConnectionCount = formationDescription.singleConnectionLimit;

		// Both budgets start at the description's limits and are charged for every matched slot,
		// the start slot included; dropping below zero fails the match. For the forge, four
		// one-connection outer pyramids take the single budget from 4 to 0, which still passes.
		connectionCount -= extraConnectionCount;
		ret = ret && ( connectionCount >= 0);
		if (matchedConnectionCount == 1)
		{
			singleConnectionCount--;
			ret = ret && ( singleConnectionCount >= 0 );
		}

		matchedConnectionSets[startIndex] = matchedConnectionSetIndex;
		matchedConstructs[startIndex] = constructOfLastShape;
		matchedShapeDetails[startIndex] = lastShape;

		List<int> matchedShapes = new List<int>();
		// Filled as startIndex+1 up to the end, then down from startIndex-1: with startIndex 2 of
		// 7 slots the list is [3, 4, 5, 6, 1, 0].
		List<int> currentUnmatchedShapes = new List<int>();
		matchedShapes.Add(startIndex);

		//put all non-current shapeIndexes into the currentUnmatchedShapes list
		for (int i = startIndex + 1; i < formationDescription.shapeDetails.Length; ++i)
		{
			currentUnmatchedShapes.Add(i);
		}
		for (int i = startIndex - 1; i >= 0; --i)
		{
			currentUnmatchedShapes.Add(i);
		}

		while (ret && currentUnmatchedShapes.Count > 0)
		{
			// Each pass adds at most one slot, the first unmatched one in list order reachable
			// from any matched slot; a pass that adds none ends the loop with failure.
			bool matchFoundThisCycle = false;
			for (int i =  0; i < currentUnmatchedShapes.Count && !matchFoundThisCycle; ++i)
			{
				int newIndex = currentUnmatchedShapes[i];
				//for each matched shapeType, look for a possible matching connection
				for (int j = 0; j < matchedShapes.Count; ++j)
				{
					int lastIndex = matchedShapes[j];
					matchFoundThisCycle = FindNextMatch(matchedConnectionSets, matchedConstructs, matchedShapeDetails, newIndex, lastIndex, out matchedConnectionCount, out extraConnectionCount);

					if (matchFoundThisCycle)
					{
						matchedShapes.Add(newIndex);
						// Removing during the scan is fine because both loops stop as soon as a
						// match is found.
						currentUnmatchedShapes.RemoveAt(i);

						// We found a match for this new Index
						connectionCount -= extraConnectionCount;
						ret = ret && ( connectionCount >= 0 );
						if (matchedConnectionCount == 1)
						{
							singleConnectionCount--;
							ret = ret && ( singleConnectionCount >= 0 );
						}
						break;
					}
				}
			}
			ret = ret && matchFoundThisCycle;
		}

		if (ret)
		{
			// The whole match is stored under the changed shape, so ActivateFormation can find it
			// from lastShape.
			int[] shapeIds = new int[formationDescription.shapeDetails.Length];
			for (int i = 0; i < formationDescription.shapeDetails.Length; ++i)
			{
				if (matchedConstructs[i] == null || matchedShapeDetails[i] == null)
				{
					Debug.Log("Tell Morgan formation matching isn't working properly in this case!");
					return false;
				}
				shapeIds[i] = ShapeId.Calculate(matchedConstructs[i], matchedShapeDetails[i]);
			}

			int lastShapeId = ShapeId.Calculate(constructOfLastShape, lastShape);
			formationMatches[lastShapeId] = shapeIds;
		}

		return ret;
	}

	bool MatchesConnectionsToStandalone(ShapeDetail sd, ShapeDetail formationSD)
	{
		// Checks only direct neighbors. Every face the candidate array requires must be connected,
		// with the slot's expected shape type and substance on it; which slot that neighbor fills
		// is settled later by FindNextMatch.
		bool ret = sd.shapeIndex == formationSD.shapeIndex;
		if (ret)
		{
			for (int i = 0; i < sd.connections.Length && ret; ++i)
			{
				if (formationSD.connections[i] != null)
				{
					ret &= sd.IsConnected(i);
					if (ret)
					{
						// In world shapes, a connection holds a construct index and a shape index
						// within that construct.
						Construct c = WorldConstructionBench.instance.GetWorldConstruct(sd.connections[i].constructIndex);
						ShapeDetail osd = c.GetShapeDetail(sd.connections[i].shapeIndex);
						ShapeDetail esd = formationDescription.shapeDetails[formationSD.connections[i].shapeIndex];
						ret &= osd.shapeIndex == esd.shapeIndex;
						ret &= esd.substance == Substance.Type.COUNT || osd.substance == esd.substance;
					}
				}
			}
		}
		return ret;
	}

	public void ActivateFormation()
	{
		// If any recorded construct or shape no longer exists, the match is dropped and the world
		// is left unchanged.
		int lastShapeId = ShapeId.Calculate(constructOfLastShape, lastShape);
		if (formationMatches.ContainsKey(lastShapeId))
		{
			int[] shapeIds = formationMatches[lastShapeId];
			for (int i = 0; i < shapeIds.Length; ++i)
			{
				int shapeId = shapeIds[i];
				int constructIndex = ShapeId.ExtractConstructIndex(shapeId);
				int shapeIndex =  ShapeId.ExtractIndexOfShape(shapeId);
				Construct c = WorldConstructionBench.instance.GetWorldConstruct(constructIndex);
				if (c == null)
				{
					ResetMatch();
					return;
				}
				ShapeDetail sd = c.GetShapeDetail(shapeIndex);
				if (sd == null)
				{
					ResetMatch();
					return;
				}
			}
			// The new construct is placed at the changed shape's center with its static truss
			// turned off.
			Construct formationConstruct = WorldConstructionBench.instance.MakeConstruct();
			formationConstruct.name = "Formation" + WorldConstructionBench.instance.constructCounter++;
			formationConstruct.transform.parent = WorldConstructionBench.instance.worldInteractiveObjectParent.transform;
			formationConstruct.transform.position = lastShape.GetCenter();
			formationConstruct.DeactivateStaticTruss();
			formationConstruct.DisableStaticTruss();

			HashSet<Construct> oldConstructs = new HashSet<Construct>();

			for (int i = 0; i < shapeIds.Length; ++i)
			{
				//The attachments get ripped off the old constructs before the old construct gets moved
				//over (to preserve contruct attachment+their construct indexes), then the attachment
				//gets moved.
				int shapeId = shapeIds[i];
				int constructIndex = ShapeId.ExtractConstructIndex(shapeId);
				int shapeIndex =  ShapeId.ExtractIndexOfShape(shapeId);
				Construct c = WorldConstructionBench.instance.GetWorldConstruct(constructIndex);
				ShapeDetail sd = c.GetShapeDetail(shapeIndex);

				//Take the construct about to be transferred off of the stacks
				WorldConstructionBench.instance.ClearSelectionIfOnConstruct(c);
				WorldConstructionBench.instance.RemoveFromMouseConstructs(c);
				
				//Save attachment counts as we can't do it after the render mesh gets refreshed
				List<Construct> attachedToThisConstruct = c.GetTouchedConstructs();
				
				// Moves the shape out of c into the formation construct, after c's touched
				// constructs were recorded.
				formationConstruct.MoveShapeDetail(sd, c);

				oldConstructs.Add(c);
				// Each old owner and every construct touching it is revisited after all shapes
				// have moved.
				oldConstructs.UnionWith(attachedToThisConstruct);
			}

			Debug.Log("Formation match found with id " + formationDescription.id);

            SoundEventManager.Trigger(formationDescription.discoveryEvent, formationConstruct.transform.position, 1, -1);

			bool removeFormationConstruct = ReplaceWithFormation(formationConstruct);
			// An empty construct is removed whatever the subclass returned.
			removeFormationConstruct |= formationConstruct.GetNumShapes() == 0;
			if (removeFormationConstruct)
			{
				WorldConstructionBench.instance.DeleteConstructFromWorld(formationConstruct, false);
			}
			else
			{
				// A kept formation gets its faces and mesh rebuilt and is locked against building
				// and breaking, which Formation.OnDestroy undoes. It is then registered and linked
				// into the world graph.
				formationConstruct.SetLayer(LayerMask.NameToLayer("UGConstruct"));
				formationConstruct.FindAllFaceConnections(formationConstruct);
				formationConstruct.RecreateRenderMesh();
				formationConstruct.disableConstruction = true;
				formationConstruct.disableDestruction = true;
				WorldConstructionBench.instance.AddToWorldConstructs(formationConstruct);
				WorldConstructionBench.instance.FullyConnectWithNeighbors(formationConstruct);
				WorldConstructionBench.instance.RestructureConstructGraphForConstruct(formationConstruct);

				Formation f = formationConstruct.gameObject.AddComponent<Formation>();
				f.id = formationDescription.id;
			}

			//Remove constructs here that were used to make formation
			foreach (Construct construct in oldConstructs)
			{
				// Emptied constructs go to HandleEmptyConstruct, except the bench's own construct;
				// ones still holding shapes are remeshed and split where pieces lost support.
				if (construct.GetNumShapes() == 0)
				{
					if (construct != WorldConstructionBench.instance.construct)
					{
						WorldConstructionBench.instance.HandleEmptyConstruct(construct);
					}
				}
				else
				{
					WorldConstructionBench.instance.AddConstructToRemesh(construct);
					construct.SplitUnsupportedIslands();
				}
			}
		}
		else
		{
			Debug.LogError("Unable to find formation match for: " + lastShapeId + " (construct " + constructOfLastShape.myIndex + ", shape " + lastShape.indexInConstruct + ")");
		}
		// Runs on both paths, so a stored match is used at most once.
		ResetMatch();
	}

	/// <summary>
	/// Used for constructs restored from save data that already hold the formation's shapes: no
	/// matching or moving, only the subclass hook, the locks and the Formation component.
	/// </summary>
	internal void ActivateFormationOnConstruct(Construct formationConstruct)
	{
		bool removeFormationConstruct = ReplaceWithFormation(formationConstruct);
		removeFormationConstruct |= formationConstruct.GetNumShapes() == 0;
		if (removeFormationConstruct)
		{
			Debug.LogError("Activating 'disposable construct' formation not properly handled through loading and saving.");
		}
		else
		{
			formationConstruct.disableConstruction = true;
			formationConstruct.disableDestruction = true;

			Formation f = formationConstruct.gameObject.AddComponent<Formation>();
			f.id = formationDescription.id;
		}
	}

	protected ShapeConnection[] SetupConnection(int faceCount, int face1, int shape1)
	{
		// Arrays are sized to the face count; only the listed faces are non-null, and each holds
		// the slot number expected on that face.
		ShapeConnection[] cs = new ShapeConnection[faceCount];
		cs[face1] = new ShapeConnection();
		cs[face1].shapeIndex = shape1;
		return cs;
	}

	protected ShapeConnection[] SetupConnection(int faceCount, int face1, int face2, int shape1, int shape2)
	{
		ShapeConnection[] cs = new ShapeConnection[faceCount];
		cs[face1] = new ShapeConnection();
		cs[face1].shapeIndex = shape1;
		cs[face2] = new ShapeConnection();
		cs[face2].shapeIndex = shape2;
		return cs;
	}

	protected ShapeConnection[] SetupConnection(int faceCount, int face1, int face2, int face3, int shape1, int shape2, int shape3)
	{
		ShapeConnection[] cs = new ShapeConnection[faceCount];
		cs[face1] = new ShapeConnection();
		cs[face1].shapeIndex = shape1;
		cs[face2] = new ShapeConnection();
		cs[face2].shapeIndex = shape2;
		cs[face3] = new ShapeConnection();
		cs[face3].shapeIndex = shape3;
		return cs;
	}
}
