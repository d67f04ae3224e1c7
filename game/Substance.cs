using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

// The substances everything is made of. Their names and properties are data: the table
// Assets/substances.txt (one row per Type, in enum order) is read on first use; instance.initialized
// tells when it has been read.
public class Substance
{
	public enum Type
	{
		TYPE_00, TYPE_01, TYPE_02, TYPE_03, TYPE_04, TYPE_05, TYPE_06, TYPE_07,
		TYPE_08, TYPE_09, TYPE_10, TYPE_11, TYPE_12, TYPE_13, TYPE_14, TYPE_15,
		TYPE_16, TYPE_17, TYPE_18, TYPE_19, TYPE_20, TYPE_21, TYPE_22, TYPE_23,
		TYPE_24, TYPE_25, TYPE_26, TYPE_27, TYPE_28, TYPE_29, TYPE_30, TYPE_31,
		TYPE_32, TYPE_33, TYPE_34, TYPE_35, TYPE_36, TYPE_37, TYPE_38, TYPE_39,
		TYPE_40, TYPE_41, TYPE_42, TYPE_43, TYPE_44, TYPE_45, TYPE_46, TYPE_47,
		TYPE_48, TYPE_49, TYPE_50, TYPE_51, TYPE_52, TYPE_53, TYPE_54, TYPE_55,
		TYPE_56, TYPE_57, TYPE_58, TYPE_59, TYPE_60, TYPE_61, TYPE_62,
		// Not a substance: the number of them, and the "none / any" marker.
		COUNT,
		// Eternium: master constructs are made of it; it is never mined, broken or exploded.
		TYPE_MASTER = TYPE_00,
		// Blank: the substance of tiles made without one.
		TYPE_NULL = TYPE_62,
	}

	class Row
	{
		public string name;
		public string category;
		public float durability, mineability, youngsModulus, density, drag, angularDrag;
		public float impactMomentum, fallCushion, breakForce, friction, bounciness, footprintTime;
		public bool breakable, building, inverted;
		public Vector2 uvOffset;
		public string footstepFX, footprintFX, bounceFX, slideFX;
		public PhysicMaterial physicsMaterial;
	}

	public const string TableFile = "substances.txt";

	static Substance sInstance;

	// What COUNT (no substance sampled) answers: nothing breaks it, it has no material or effects.
	static readonly Row none = new Row { name = "None", category = "none", impactMomentum = -1f };

	public bool initialized;
	Row[] rows;
	Dictionary<string, Type> byName;

	public static Substance instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new Substance();
				sInstance.Load(Path.Combine(Application.dataPath, TableFile));
			}
			return sInstance;
		}
	}

	void Load(string path)
	{
		rows = new Row[(int)Type.COUNT];
		byName = new Dictionary<string, Type>();
		Dictionary<string, int> column = null;
		int n = 0;
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Length == 0 || line[0] == '#') continue;
			string[] cells = line.Split('\t');
			if (column == null)
			{
				column = new Dictionary<string, int>();
				for (int i = 0; i < cells.Length; i++) column[cells[i]] = i;
				continue;
			}
			System.Func<string, float> num = (c) => float.Parse(cells[column[c]], CultureInfo.InvariantCulture);
			System.Func<string, string> prefab = (c) => cells[column[c]] == "-" ? null : cells[column[c]];
			Row row = new Row();
			row.name = cells[column["name"]];
			row.category = cells[column["category"]];
			row.durability = num("durability");
			row.mineability = num("mineability");
			row.youngsModulus = num("youngsModulus");
			row.density = num("density");
			row.drag = num("drag");
			row.angularDrag = num("angularDrag");
			row.impactMomentum = num("impactMomentum");
			row.fallCushion = num("fallCushion");
			row.breakForce = num("breakForce");
			row.breakable = num("breakable") != 0f;
			row.building = num("building") != 0f;
			row.inverted = num("inverted") != 0f;
			row.uvOffset = new Vector2(num("uvU"), num("uvV"));
			row.friction = num("friction");
			row.bounciness = num("bounciness");
			row.footprintTime = num("footprintTime");
			row.footstepFX = prefab("footstepFX");
			row.footprintFX = prefab("footprintFX");
			row.bounceFX = prefab("bounceFX");
			row.slideFX = prefab("slideFX");
			rows[n] = row;
			byName[row.name] = (Type)n;
			n++;
		}
		initialized = true;
	}

	static Row Get(Type type)
	{
		Row[] rows = instance.rows;
		int i = (int)type;
		return i >= 0 && i < rows.Length ? rows[i] : none;
	}

	// COUNT when no substance has that name.
	public static Type ByName(string name)
	{
		Type type;
		return instance.byName.TryGetValue(name, out type) ? type : Type.COUNT;
	}

	public static string Name(Type type) { return Get(type).name; }

	public static int Index(Type type) { return (int)type; }

	// The sound family: collision, slide, break and crack sound events are named after it.
	public static string Category(Type type) { return Get(type).category; }

	public static float Durability(Type type) { return Get(type).durability; }

	public static float GetDefaultMineability(Type type) { return Get(type).mineability; }

	public static float YoungsModulus(Type type) { return Get(type).youngsModulus; }

	public static float Density(Type type) { return Get(type).density; }

	public static float Drag(Type type) { return Get(type).drag; }

	public static float AngularDrag(Type type) { return Get(type).angularDrag; }

	// Speed times mass that breaks it; below 0 (or 1000 and more) it never breaks on impact.
	public static float GetImpactDestructionMomentum(Type type) { return Get(type).impactMomentum; }

	public static float GetFallCushionValue(Type type) { return Get(type).fallCushion; }

	public static float GetSubstanceBreakForce(Type type) { return Get(type).breakForce; }

	public static bool IsBreakable(Type type) { return Get(type).breakable; }

	public static bool IsValidForBuilding(Type type) { return Get(type).building; }

	public static bool IsInverted(Type type) { return Get(type).inverted; }

	public static Vector2 GetUVOffset(Type type) { return Get(type).uvOffset; }

	public static float GetFootprintTime(Type type) { return Get(type).footprintTime; }

	// Shows the substance's cell of the master texture on a material whose mesh maps cell 0.
	public static void SetMainTexUVs(Material material, Type type)
	{
		material.SetTextureOffset("_MainTex", GetUVOffset(type));
	}

	public static void SetMainTexUVsOffset(Material material, float u, float v)
	{
		material.SetTextureOffset("_MainTex", new Vector2(u, v));
	}

	// Made from the table's friction and bounciness when first asked for; null for COUNT.
	public static PhysicMaterial GetPhysicsMaterial(Type type)
	{
		Row row = Get(type);
		if (row == none) return null;
		if (row.physicsMaterial == null)
		{
			row.physicsMaterial = new PhysicMaterial();
			row.physicsMaterial.name = row.name;
			row.physicsMaterial.dynamicFriction = row.friction;
			row.physicsMaterial.staticFriction = row.friction;
			row.physicsMaterial.bounciness = row.bounciness;
		}
		return row.physicsMaterial;
	}

	// The pair's categories in a fixed order, so A on B and B on A name the same event.
	static string PairName(string kind, Type a, Type b)
	{
		string ca = Category(a);
		string cb = Category(b);
		if (string.CompareOrdinal(ca, cb) > 0)
		{
			string t = ca;
			ca = cb;
			cb = t;
		}
		return kind + "_" + ca + "_" + cb;
	}

	public static string GetCollisionSoundEventName(Type a, Type b) { return PairName("impact", a, b); }

	public static string GetSlideSoundEventName(Type a, Type b) { return PairName("slide", a, b); }

	public static string GetBreakSoundEventName(Type type) { return "break_" + Category(type); }

	public static string GetCrackSoundEventName(Type type) { return "crack_" + Category(type); }

	// The effect prefabs the table names, held by the AssetManager; null where it names none.
	static Transform Prefab(string name)
	{
		return name == null ? null : AssetManager.instance.GetAsset<Transform>(name);
	}

	public static Transform GetFootstepFXPrefab(Type type) { return Prefab(Get(type).footstepFX); }

	public static Transform GetFootprintFXPrefab(Type type) { return Prefab(Get(type).footprintFX); }

	public static Transform GetBounceFXPrefab(Type type) { return Prefab(Get(type).bounceFX); }

	public static Transform GetSlideFXPrefab(Type type) { return Prefab(Get(type).slideFX); }
}
