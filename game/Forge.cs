using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a forge or kiln formation. While the formation holds, it glows with the active effect
/// and every few seconds turns each shape laid against it into its product: the forge smelts ores
/// into metal, the kiln fires clay into brick and sand into glass. It goes once the formation is
/// broken.
/// </summary>
public class Forge : MonoBehaviour
{
	// Seconds between two firings.
	const float PRODUCTION_INTERVAL = 5.0f;

	const string PRODUCT_SOUND = "product_produced";

	// Raw substance and its product, by substance name.
	static readonly string[,] forgeProducts = {
		{ "Copper Ore", "Copper" },
		{ "Iron Ore", "Iron" },
		{ "Tin Ore", "Tin" }
	};
	static readonly string[,] kilnProducts = {
		{ "Clay", "Clay Brick" },
		{ "Sand", "Glass" }
	};

	Construct forgeConstruct;
	Formation formation;
	Dictionary<Substance.Type, Substance.Type> products;
	Transform activeVFX;
	Transform productVFX;
	float productionTimer;

	// The Formation is added after this component, so its id is read here rather than in Awake.
	void Start()
	{
		forgeConstruct = GetComponent<Construct>();
		formation = GetComponent<Formation>();
		bool kiln = formation != null && formation.id == FormationId.KILN_BASIC;

		string[,] table = kiln ? kilnProducts : forgeProducts;
		products = new Dictionary<Substance.Type, Substance.Type>();
		for (int i = 0; i < table.GetLength(0); ++i)
		{
			products[Substance.ByName(table[i, 0])] = Substance.ByName(table[i, 1]);
		}

		FormationManager fm = FormationManager.instance;
		productVFX = fm.productProducedVFX;
		activeVFX = DestructionManager.TriggerFX(string.Empty, kiln ? fm.kilnActiveVFX : fm.forgeActiveVFX, forgeConstruct.GetCenter(), Vector3.up, false);
		if (activeVFX != null)
		{
			activeVFX.parent = transform;
		}
		productionTimer = PRODUCTION_INTERVAL;
	}

	void Update()
	{
		// A formation that lost a shape has cleaned itself up; the device goes with it.
		if (formation == null)
		{
			Destroy(this);
			return;
		}
		productionTimer -= Time.deltaTime;
		if (productionTimer > 0.0f)
		{
			return;
		}
		productionTimer = PRODUCTION_INTERVAL;

		foreach (Construct c in forgeConstruct.GetTouchedConstructs())
		{
			bool changed = false;
			var shapes = c.GetShapeDetailEnumerator();
			while (shapes.MoveNext())
			{
				ShapeDetail sd = shapes.Current.Value;
				Substance.Type product;
				if (IsAgainstForge(sd) && products.TryGetValue(sd.substance, out product))
				{
					sd.substance = product;
					changed = true;
					DestructionManager.TriggerFX(PRODUCT_SOUND, productVFX, sd.GetCenter(), Vector3.up, true);
				}
			}
			if (changed)
			{
				WorldConstructionBench.instance.AddConstructToRemesh(c);
			}
		}
	}

	bool IsAgainstForge(ShapeDetail sd)
	{
		for (int face = 0; face < sd.GetNumFaces(); ++face)
		{
			if (sd.IsConnected(face) && sd.connections[face].constructIndex == forgeConstruct.myIndex)
			{
				return true;
			}
		}
		return false;
	}

	void OnDestroy()
	{
		if (activeVFX != null)
		{
			Pool.Destroy(activeVFX.gameObject);
		}
	}
}
