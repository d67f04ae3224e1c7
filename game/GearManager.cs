using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that owns the gear inventory, the active item and the shapes being mined.
/// DamageDealtToShape carries damage across hits on the same shape.
/// </summary>
public class GearManager : MonoBehaviour {
  // character queue
  public GearInventory inventory = new GearInventory();
  // joint and pooling
  private Transform _characterAttachJoint;
  private Transform _activeGearPoolObject;
  // bench
  private Transform _benchObject;

  private GearTypes _benchType;
  // substance
  private Substance.Type _benchSubstance;

  // list of all available gears
  // true = all named gear available (discovered)
  // false = named gear have not been discovered/obtained
  public Dictionary<GearTypes, bool> _availableGearTypes = new Dictionary<GearTypes, bool>();
  private GearItem _activeItem;

  // Item JSON
  private Dictionary<int, ManagedEntry> _itemDict;

  // Gear Indexer
  private int _activeGearListIndex = 0;

  // active shape get reference
  private MineableDetail _activeShape;
  // target shape get reference
  private MineableDetail _targetShape;
  // target shape damage calculation
  private float _damageDealtToShape;

  public static GearManager instance {
    get {
      return Singleton<GearManager>.instance;
    }
  }
  /// <summary>
  /// DamageTable must be set before AddGearItem runs, because AddGearItem scans it. The hand is
  /// added first, so it takes index 0 when its table entry has a prefab.
  /// </summary>
  public void Init () {
    DamageTable = JsonManager.ManagedEntriesDictionary[typeof(GearDamageItemEntry)];
    
    
    // Initialize first available gear
    _availableGearTypes[GearTypes.HAND] = true;
    AddGearItem( GearTypes.HAND, Substance.Type.TYPE_01 );
    
    // reserve first in list
    _activeItem = inventory.Item(_activeGearListIndex);

  }
  public Dictionary<int, ManagedEntry> DamageTable {
    get {
      return _itemDict;
    }
    set {
      _itemDict = value;
    }
  }

  /// <summary>
  /// Takes the first entry that matches both type and substance. Without a match the new empty
  /// entry has no prefab, so nothing is added and the active item stays as it was. A successful add
  /// makes the new item active but leaves _activeGearListIndex unchanged.
  /// </summary>
  public void AddGearItem ( GearTypes gearType, Substance.Type substanceType ) {
    GearDamageItemEntry gearItemJson = new GearDamageItemEntry();
    
    foreach(KeyValuePair<int, ManagedEntry> pair in DamageTable) {
      GearDamageItemEntry item =  pair.Value as GearDamageItemEntry;
      if ( item.type == gearType && item.substance == substanceType ) {
        Debug.Log("Adding Gear" + item.displayName);
        gearItemJson = item;
        break;
      }
    }

    if (gearItemJson.prefabItem != null) {
      GearItem _gearItem = new GearItem(gearItemJson);
      // Assign object onto pool
      _gearItem.CreatePoolObject();
      // send to inventory
      inventory.AddItem( _gearItem );
      _activeItem = _gearItem;
    }

  }
  public GearTypes GetActiveGearType () {
    if ( _activeItem != null ) {
      return _activeItem.gearType;
    }
    return GearTypes.HAND;
  }
  /// <summary>
  /// The current item is hidden before advancing. With an empty inventory it stays hidden, the
  /// index becomes 0 and false is returned.
  /// </summary>
  public bool NextActiveGear () {
    // hide current item
    HideActiveGearObject();
    // get next index
    bool gearExists = GetNextActiveGearIndex(out _activeGearListIndex);
    if ( gearExists ) {
      _activeItem = inventory.Item( _activeGearListIndex );
      ShowActiveGearObject();
    }
    return gearExists;
  }
  /// <summary>
  /// Wraps around: with 3 items, index 2 goes to 0. With a single item it returns index 0 again.
  /// </summary>
  public bool GetNextActiveGearIndex(out int newIndex) {
    // return false if not active gear available.
    if ( inventory.Count == 0 ) {
      // Invalid index
      newIndex = 0;
      return false;
    }

    // set next index
    int nextIndex = _activeGearListIndex + 1;
    // modulo to rotate back to zero index
    newIndex = nextIndex % inventory.Count;  // zero indexed

    return true;
  }

  public GearItem GetActiveItem {
    get {
      return _activeItem;
    }
  }
  /// <summary>
  /// Cycles by the underlying value, so enum values must run from 0 without gaps. With 4 types,
  /// value 3 goes to 0.
  /// </summary>
  public GearTypes NextGearType ( GearTypes currentGearType ) {
    int nextGear = (int) currentGearType + 1;
    nextGear %= System.Enum.GetValues(typeof(GearTypes)).Length;  // zero indexed
    return ((GearTypes)nextGear);
  }
  public void CreateBenchHoverObject ( Transform prefab, Transform benchTransform, float hoverDistance ) {
    BenchObject = Pool.Instantiate(prefab, benchTransform.transform.position, benchTransform.transform.rotation);
    BenchObject.parent = benchTransform;
    BenchObject.localPosition = new Vector3( 0, hoverDistance ,0 );
  }
  public Transform BenchObject {
    get {
      return _benchObject;
    }
    set {
      _benchObject = value;
    }
  }
  public GearTypes BenchType {
    get {
      return _benchType;
    }
    set {
      _benchType = value;
    }
  }
  public Substance.Type BenchSubstance {
    get {
      return _benchSubstance;
    }
    set {
      _benchSubstance = value;
    }
  }

  // check if user already own a specific gear type
  public bool HasUserDiscovered (GearTypes gear) {
    // A type never recorded reads as undiscovered instead of throwing.
    try {
      return _availableGearTypes[gear];
    } catch (System.Collections.Generic.KeyNotFoundException) {
      return false;
    }
  }

  public void UserDiscovered (GearTypes gear) {
    // Adds the type or overwrites it, so calling twice for the same type has the same effect as
    // calling once.
    try {
      _availableGearTypes.Add(gear, true);
    } catch ( System.ArgumentException ) {
      _availableGearTypes[gear] = true;
    }
  }
  
  // shows and prepare the current active gear for use
  public void ShowActiveGearObject () {
    if ( GetActiveItem != null ) {
      GetActiveItem.Show();
    }
  }
  public void HideActiveGearObject () {
    if ( _activeItem != null ) {
      _activeItem.Hide();
    }
  }
  /// <summary>
  /// The item is removed from the inventory before advancing, so the broken item cannot be picked
  /// again and the wrap uses the reduced count.
  /// </summary>
  public void BreakActiveGearObject ( Vector3 targetVector ) {
    if ( _activeItem != null ) {
      _activeItem.BreakItem(targetVector);
      // unload item from inventory
      inventory.RemoveItem( _activeItem );
      // the next item has moved into the removed slot
      _activeGearListIndex--;
      // go to next or first item in list
      if ( NextActiveGear() ) {
      }
    }
  }
  /// <summary>
  /// Requires an active item, unlike GetActiveGearObject, which checks for one.
  /// </summary>
  public Transform GetActiveGearPrefab () {
    return _activeItem.GearPrefab;
  }
  public Transform GetActiveGearObject () {
    if ( _activeItem != null ) {
      return _activeItem.PoolObject;
    }
    return null;
  }
  // getter/setter Active Mineable reference
  public MineableDetail ActiveMineable {
    get {
      return _activeShape;
    }
    set {
      _activeShape = value;
    }
  }
  // getter/setter Target Mineable reference
  public MineableDetail TargetMineable {
    get {
      return _targetShape;
    }
    set {
      _targetShape = value;
    }
  }
  // get/set damage dealt accumulated
  public float DamageDealtToShape {
    get {
      return _damageDealtToShape;
    }
    set {
      _damageDealtToShape = value;
    }
  }
  // getter/setter character attach join
  public Transform CharacterAttachJoint {
    get {
      return _characterAttachJoint;
    }
    set {
      _characterAttachJoint = value;
    }
  }
  // gear mining methods
  public bool CanMineWithActiveGear () {
    if ( ActiveMineable == null ) { return false; }
    // IMPORTANT: For now, only Constructs can be mined.
    Construct _construct = ActiveMineable.c;
    if (_construct != null) {
      Substance.Type _substance = ActiveMineable.GetSubstance();
      return _activeItem.CanMineSubstance( _substance );
    }
    return false;
  }
  public bool ToolHasEnoughDurabilityToMine () {
    if ( ActiveMineable == null ) { return false; }
    // IMPORTANT: For now, only Constructs can be mined.
    Construct _construct = ActiveMineable.c;
    if (_construct != null) {
      Substance.Type _substance = ActiveMineable.GetSubstance();
      return _activeItem.CanMineSubstanceWithoutBreaking( _substance );
    }
    return false;
  }
  /// <summary>
  /// The checks run in order. A substance that cannot be mined plays the fail sound. Too little
  /// durability breaks the tool instead of mining. Only a construct that is ready at the work bench
  /// gets hit. Returns true only when the shape breaks.
  /// </summary>
  public bool MineSubstanceWithActiveGear ( Vector3 location) {
    
    // if can't mine constructs
    if ( !CanMineWithActiveGear() ) {
      SoundEventManager.Trigger( GlobalSounds.MINING_FAIL, location, 1f, -1 );
      return false;
    }
    
    // Check if tool has enough durability to mine
    if ( !GearManager.instance.ToolHasEnoughDurabilityToMine() ) {
        GearManager.instance.BreakActiveGearObject(location);
        return false;
    }

    // IMPORTANT: For now, only Constructs can be mined.
    Construct _construct = ActiveMineable.c;

    if (_construct != null) {
      if ( WorkBench.IsReadyForMining(_construct) ) {
        return _activeItem.MineShape(ActiveMineable, location);
      }
    }
    return false;

  }
}
