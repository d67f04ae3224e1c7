/*
 * Builds one usable tool from a damage-table entry and tracks its wear while mining. The
 * constructor resolves the prefab and icon through AssetManager, keeps the damage the tool deals,
 * and fills a per-substance table of how much durability each hit costs. CreatePoolObject needs
 * GearManager's attach joint to be set; it spawns a hidden instance on that joint, and Show, Hide,
 * BreakItem and DeletePoolObject then act on that instance. MineShape adds this hit to the damage
 * total that GearManager keeps for the current shape, compares it with the shape's durability, and
 * plays either a break sound or a crack sound.
 */
using UnityEngine;

[System.Serializable]
public class GearItem : GearAttributes {
  // name
  internal string name;
  // icon
  internal MUITextureAsset icon;
  // gear's type
  internal GearTypes gearType;
  // gear's item
  internal Transform gearPrefab;
  // gear's object
  internal Transform _gearPoolObject;
    // damage dealt to substances
  private float damageDeal;
  //store substances damage receives
  private float[] _DamageReceives = new float[(int)Substance.Type.COUNT];
  // animations
  private string startAnim;
  private string loopAnim;
  private string endAnim;

  /// <summary>
  /// The entry's prefabItem and icon are read for their names here, so both must be non-null or
  /// construction throws.
  /// </summary>
  public GearItem (GearDamageItemEntry gearItemJson) {
    name = gearItemJson.displayName;
    gearPrefab = AssetManager.instance.GetAsset<Transform>(gearItemJson.prefabItem.name);
    gearType = gearItemJson.type;
    icon = AssetManager.instance.GetAsset<MUITextureAsset>(gearItemJson.icon.name);
    SetupSubstanceDamageDeals(gearItemJson);
    SetupSubstanceDamageReceives(gearItemJson);
    // Animations
    startAnim = gearItemJson.startAnim;
    loopAnim = gearItemJson.loopAnim;
    endAnim = gearItemJson.endAnim;
  }

  private void SetupSubstanceDamageDeals ( GearDamageItemEntry gearItemJson ) {
    // A single value for all substances; CanMineSubstanceWithoutBreaking and MineShape scale it by
    // each substance's default mineability.
    damageDeal = gearItemJson.damage;
  }

  private void SetupSubstanceDamageReceives ( GearDamageItemEntry gearItemJson ) {
    // initialize array
    for (int substance = 0; substance < (int)Substance.Type.COUNT; substance++) {
      // Every slot starts at zero, so a substance that is not assigned below costs no durability
      // per hit.
      _DamageReceives[substance] = 0f;
    }
    // modify default
    _DamageReceives[0] = gearItemJson.DUR_00_ETERNIUM;
    _DamageReceives[1] = gearItemJson.DUR_01_CLAY_TILE;
    _DamageReceives[2] = gearItemJson.DUR_02_STONE;
    _DamageReceives[3] = gearItemJson.DUR_03_COPPER;
    _DamageReceives[4] = gearItemJson.DUR_04_CRYSTAL01;
    _DamageReceives[5] = gearItemJson.DUR_05_COPPER_ORE;
    _DamageReceives[6] = gearItemJson.DUR_06_CLAY;
    _DamageReceives[7] = gearItemJson.DUR_07_SOIL;
    _DamageReceives[8] = gearItemJson.DUR_08_SHELL;
    _DamageReceives[9] = gearItemJson.DUR_09_BONESTONE;
    _DamageReceives[10] = gearItemJson.DUR_10_JASPER;
    _DamageReceives[11] = gearItemJson.DUR_11_CORALWOOD;
    _DamageReceives[12] = gearItemJson.DUR_12_MOSS;
    _DamageReceives[13] = gearItemJson.DUR_13_NAK;
    _DamageReceives[14] = gearItemJson.DUR_14_LIMEWOOD;
    _DamageReceives[15] = gearItemJson.DUR_15_SAND;
    _DamageReceives[16] = gearItemJson.DUR_16_STARENE;
    _DamageReceives[17] = gearItemJson.DUR_17_GYPSUM;
    _DamageReceives[18] = gearItemJson.DUR_18_BROWNSTONE;
    _DamageReceives[19] = gearItemJson.DUR_19_SANDSTONE;
    _DamageReceives[20] = gearItemJson.DUR_20_SPINEWOOD;
    // Adding Sharc substances for now
    _DamageReceives[22] = gearItemJson.DUR_12_MOSS;
    _DamageReceives[23] = gearItemJson.DUR_13_NAK;
  }
  // get item object from pool
  public Transform GearPrefab {
    get {
      return gearPrefab;
    }
  }
  // get pool item instance
  public virtual Transform PoolObject {
    get {
      return _gearPoolObject;
    }
    set {
      _gearPoolObject = value;
    }
  }
  public virtual void CreatePoolObject () {
    // If either the prefab or the joint is missing, PoolObject stays null, and Show, Hide and
    // DeletePoolObject then do nothing.
    if ( GearPrefab != null && GearManager.instance.CharacterAttachJoint != null ) {
      // create instance from pool
      PoolObject = Pool.Instantiate( GearPrefab, GearManager.instance.CharacterAttachJoint.transform.position, GearManager.instance.CharacterAttachJoint.transform.rotation );
      PoolObject.name = "Pool Gear Item";
      // attach instance to Crusher's joint
      PoolObject.parent = GearManager.instance.CharacterAttachJoint;
      // reset transform
      Quaternion _rotation = Quaternion.Euler(270f,0,0); // fixed local rotation
      // This is set after parenting, so the rotation is relative to the joint and replaces the
      // world rotation used at spawn.
      PoolObject.transform.localRotation = _rotation;
      // hide object
      PoolObject.gameObject.active = false;
    }
  }
  public virtual void DeletePoolObject () {
    if ( PoolObject != null ) {
      Pool.Destroy( PoolObject.gameObject, GearPrefab );
    }
  }
  public virtual void BreakItem ( Vector3 targetVector ) {
    // The break sound plays at the target position, before the instance is returned to the pool.
    SoundEventManager.Trigger(GlobalSounds.PRYBAR_BREAK, targetVector, 1f, -1);
    DeletePoolObject();
    Hide();
  }
  public virtual void Show () {
    if ( PoolObject != null ) {
      PoolObject.gameObject.active = true;
    }
  }
  public virtual void Hide () {
    if ( PoolObject != null ) {
      PoolObject.gameObject.active = false;
    }
  }

  public virtual bool CanMineSubstance ( Substance.Type substance ) {
    // Only the substance's default mineability counts, not this tool, so any positive value allows
    // mining.
    return ( Substance.GetDefaultMineability( substance ) > 0.0f );
  }

  public virtual bool CanMineSubstanceWithoutBreaking ( Substance.Type substance ) {
    // item tool durability greater than the damage applied to the substance.
    float _applyde_damage = damageDeal * Substance.GetDefaultMineability( substance );
    // The comparison is strict. Example: damageDeal 10 and mineability 0.5 give 5; a durability of
    // 6 returns true, while a durability of exactly 5 returns false.
    return durability > _applyde_damage;
  }

  public virtual bool MineShape ( MineableDetail mineable, Vector3 where ) {
    Substance.Type _substance = mineable.GetSubstance();
    // Apply durability damage
    int _indexSubstance = Substance.Index( _substance );
    // Wear is charged on every hit, whether the shape breaks or only cracks, using the slot that
    // Substance.Index maps the substance to.
    durability -= _DamageReceives[ _indexSubstance ];
    // modify for this shape
    float damage = GearManager.instance.DamageDealtToShape + ( damageDeal * Substance.GetDefaultMineability(_substance) );
    float shapeDurability = mineable.GetDurability();
    // A total equal to the durability already counts as a break.
    if ( shapeDurability <= damage ) {
      string soundToTrigger = Substance.GetBreakSoundEventName( _substance );
      SoundEventManager.Trigger( soundToTrigger, where, 1f, -1);
      SoundEventManager.Trigger( GlobalSounds.PULSE_BREAK, 1f, -1);
      return true;
    } else {
      string soundToTrigger = Substance.GetCrackSoundEventName( _substance );
      SoundEventManager.Trigger( soundToTrigger, where, 1f, -1);
      SoundEventManager.Trigger( GlobalSounds.PULSE_HIT, 1f, -1);
      // Only a crack stores the total, so the next call builds on it.
      GearManager.instance.DamageDealtToShape = damage;
      return false;
    }

  }
  /// <summary>
  /// The three animation names are copied from the entry and returned unchanged.
  /// </summary>
  public string GetStartAnimation() {
    return startAnim;
  }

  public string GetLoopAnimation() {
    return loopAnim;
  }
  public string GetEndAnimation() {
    return endAnim;
  }
}
