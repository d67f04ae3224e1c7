/*
 * Runs formation recognition for the world. Each Analyze call asks every registered recognizer
 * whether the given shape completes its pattern. The first recognizer that says YES is activated
 * once a two-second timer runs out. A new analysis, or ResetMatch on the analysed construct,
 * clears pending matches and the timer, so activation happens only if neither comes within the
 * delay. SetupFormation reapplies formations to constructs restored from save data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FormationManager : MonoBehaviour 
{
	public const float recognitionTimeout = 2.0f;

	internal static FormationManager instance
	{
		get { return Singleton<FormationManager>.instance; }
	}

	[SerializeField]
	Transform characterCrafterTransform;

	[SerializeField]
	Transform constructionCrafterTransform;

	[SerializeField]
	Transform gearCrafterTransform;

	[SerializeField]
	Transform primitiveCrafterTransform;

	[SerializeField]
	internal Transform forgeActiveVFX;

	[SerializeField]
	internal Transform kilnActiveVFX;

	[SerializeField]
	internal Transform productProducedVFX;

	float recognitionTimer;
	Construct constructUnderAnalysis;
	List<FormationRecognizer> positiveMatches;
	Dictionary<FormationId, FormationRecognizer> allRecognizers;

	// Use this for initialization
	void Start () 
	{
		constructUnderAnalysis = null;
		positiveMatches = new List<FormationRecognizer>();
		allRecognizers = new Dictionary<FormationId, FormationRecognizer>();

		// Recognizers are built only once the bench reports shapesInitialized; their constructors
		// fill their descriptions.
		StartCoroutine(InitializeRecognizers());
	}

	void AddRecognizer(FormationRecognizer fr)
	{
		// Keyed by formation id; Dictionary.Add throws if two recognizers share an id.
		allRecognizers.Add(fr.id, fr);
	}

	protected IEnumerator InitializeRecognizers()
	{
		while (!WorldConstructionBench.instance.shapesInitialized)
		{
			yield return 0;
		}
		AddRecognizer(new WheelRecognizer());
		
		AddRecognizer(new ContactBombRecognizer());
		AddRecognizer(new ProxyBombRecognizer());
		AddRecognizer(new TimeBombRecognizer());
		AddRecognizer(new BeamBombRecognizer());
		AddRecognizer(new ConicalBombRecognizer());
		AddRecognizer(new IceBombRecognizer());
		AddRecognizer(new TriggerBombRecognizer());

		AddRecognizer(new PlungerRecognizer());

		AddRecognizer(new KilnRecognizer());
		AddRecognizer(new ForgeRecognizer());
	}

	IEnumerator DelayActivateFormation(Construct c, FormationRecognizer fr)
	{
		// Waits for PrimManager.doneLoading before changing the construct.
		while (!PrimManager.doneLoading)
		{
			yield return 0;
		}
		fr.ActivateFormationOnConstruct(c);
	}

	internal void SetupFormation(Construct c, int formationIndex)
	{
		// The integer comes from save data and is cast straight to FormationId; an id without a
		// registered recognizer is only logged.
		FormationId fid = (FormationId)formationIndex;
		if (allRecognizers.ContainsKey(fid))
		{
			FormationRecognizer fr = allRecognizers[fid];
			StartCoroutine(DelayActivateFormation(c, fr));
		}
		else
		{
			Debug.LogError("Unknown formation id '" + fid + "' recovered from save data.");
		}
	}

	public static void ResetMatch(Construct c)
	{
		// Only the construct under analysis matters; a ResetMatch for any other construct leaves a
		// pending match alone.
		if (instance.constructUnderAnalysis == c)
		{
			instance.ResetAnalysis();
		}
	}

	public static void Analyze(Construct c, ShapeDetail sd, bool primRemoved)
	{
		instance.DoAnalysis(c, sd, primRemoved);
	}

	void DoAnalysis(Construct c, ShapeDetail sd, bool primRemoved)
	{
		// Each analysis starts over, dropping matches found for any earlier shape.
		ResetAnalysis();

		constructUnderAnalysis = c;
		foreach (FormationRecognizer fr in allRecognizers.Values)
		{
			FormationRecognizer.RecognitionState rs = fr.FullMatch(c, sd);
			if (rs == FormationRecognizer.RecognitionState.YES)
			{
				positiveMatches.Add(fr);
				// The timer restarts at each YES, while positiveMatches keeps every recognizer
				// that matched.
				recognitionTimer = recognitionTimeout;
			}
		}
	}

	void ResetAnalysis()
	{
		constructUnderAnalysis = null;
		positiveMatches.Clear();
		foreach (FormationRecognizer fr in allRecognizers.Values)
		{
			fr.ResetMatch();
		}
		recognitionTimer = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		// recognitionTimer only becomes positive after a YES was added, and ResetAnalysis clears
		// both together, so positiveMatches[0] exists when the timer expires.
		if (recognitionTimer > 0.0f)
		{
			recognitionTimer -= Time.deltaTime;
			if (recognitionTimer <= 0.0f)
			{
				// Only the first recognizer that matched is activated; ResetAnalysis then drops
				// the remaining candidates.
				positiveMatches[0].ActivateFormation();
				ResetAnalysis();
			}
		}
	}
}
