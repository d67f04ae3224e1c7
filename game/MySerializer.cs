/*
 * Reads and writes the game's save data in the protobuf wire format by hand, as a protobuf-net
 * TypeModel whose overrides dispatch on an integer key. GetKeyImpl turns a Type into that key, and
 * Serialize and Deserialize switch on it to reach a static Write or Read overload for one type.
 * Types that sit under a base type go through the base overload, which wraps the subtype's fields
 * in a group numbered 100 and up, so a reader can rebuild the right subtype. The knownTypes array,
 * filled in the constructor, fixes which index stands for which type, and all three switches must
 * agree with it.
 */
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf.Meta;
/// <summary>
/// Holds no state besides knownTypes. Every Write and Read overload is static and works only
/// through the ProtoWriter or ProtoReader passed to it, so nested messages are handled by one
/// overload calling another rather than through the TypeModel.
/// </summary>
public sealed class MySerializer : TypeModel {
    /// <summary>
    /// Finds the type's slot in knownTypes, then folds each concrete subtype onto the key of its
    /// base type, so Serialize and Deserialize reach the base overload that writes or expects the
    /// subtype wrapper. Example: typeof(TileInfo01) sits at index 2, case 2 returns 14, and key 14
    /// reaches Write(TileInfoBase), which emits group 101 before the TileInfo01 fields.
    /// </summary>
    protected override int GetKeyImpl(Type type) {
        // Casting the array to IList gives IndexOf over the whole array, comparing Type objects by
        // equality; a type that is not in the array yields -1.
        int key = ((IList)knownTypes).IndexOf(type);
        switch (key) {
            // Keys 13 to 18 are the slots of the base types in knownTypes. Each subtype listed
            // here maps to the base whose writer tests for it, so an object written at the top
            // level gets the same wrapped layout as one nested inside another message.
            case 0: return 13; // MaterialInventory
            case 1: return 14; // TileInfo
            case 2: return 14; // TileInfo01
            case 3: return 15; // ShapeInfo01
            case 4: return 15; // ShapeInfo
            case 5: return 16; // ShapeInfoList
            case 6: return 17; // ConstructionInfoList
            case 7: return 18; // ConstructInfo
            case 8: return 18; // ConstructInfoFixed01
            case 9: return 18; // ConstructInfo02
            case 10: return 18; // ConstructInfo01
            case 11: return 18; // ConstructInfoSnapped01
            case 12: return 18; // ClusterInfo01
            // Indexes 13 to 30 are base types or types with no hierarchy here, and are returned as
            // they are; so is -1 for a type that is not in the array.
            default: return key;
        }
    }
    
    /// <summary>
    /// Picks the single known subtype with an as cast and writes it as group field 100 holding
    /// MaterialInventory's fields. The base carries no fields of its own here, so a plain
    /// MaterialInventoryBase writes nothing, and any other runtime type is rejected through
    /// ThrowUnexpectedSubtype.
    /// </summary>
    private static void Write(MaterialInventoryBase obj, ProtoWriter dest) {
        MaterialInventory sObj0 = obj as MaterialInventory;
        if (sObj0 != null) {
            // StartGroup makes the wrapper a group instead of a length-prefixed block, so its end
            // is marked by a closing group tag and the inner length never has to be known.
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            // The token ties this StartSubItem to the EndSubItem below, and the two must be
            // paired; for a group, EndSubItem writes the closing tag for field 100.
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        // Reached only when the as cast failed: an exact MaterialInventoryBase passes with no
        // bytes written, and anything else derived from it throws.
        if (obj.GetType() != typeof(MaterialInventoryBase)) ThrowUnexpectedSubtype(typeof(MaterialInventoryBase), obj.GetType());
    }
    
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the enclosing sub-item
    /// or of the stream. Field 100 turns the result into a MaterialInventory read from the nested
    /// group. Any other field is skipped, but it still forces a base instance into being, and an
    /// empty message also yields a fresh MaterialInventoryBase, so the method never returns null.
    /// </summary>
    private static MaterialInventoryBase Read(MaterialInventoryBase obj, ProtoReader source) {
        int fieldNumber;
        // Reading the header and testing it happen in one expression; field numbers are always
        // positive, so 0 serves only as the end marker.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        // The cast requires obj to be null or already a MaterialInventory; a
                        // caller that passes some other MaterialInventoryBase gets an
                        // InvalidCastException here.
                        MaterialInventory tmp = (MaterialInventory)obj;
                        // Opens the group that Write(MaterialInventoryBase) started with field
                        // 100; the nested read then stops at that group's closing tag.
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        // A null tmp is fine here, because the subtype reader creates the instance
                        // itself on its first field or at the end of the group.
                        tmp = Read(tmp, source);
                        // Comes after the nested read so the reader can confirm the group was
                        // consumed up to its end and resume at the outer level.
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                default:
                    // Creating the instance before skipping keeps an unknown field from leaving
                    // obj null, and NoteObject registers the new object with the reader as soon as
                    // it exists.
                    if (obj == null) { obj = new MaterialInventoryBase(); ProtoReader.NoteObject(obj, source); }
                    // SkipField steps over the value according to its wire type, so a field this
                    // reader does not know is passed over and the loop continues with the next
                    // header.
                    source.SkipField();
                    break;
            }
        }
        // Covers a message with no fields at all: the result is an empty MaterialInventoryBase
        // rather than null.
        if (obj == null) { obj = new MaterialInventoryBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Rejects subclasses of MaterialInventory, then writes each inventory entry as its own field-1
    /// varint, unpacked. A null array and an empty one both write nothing, so a reader cannot tell
    /// the two apart.
    /// </summary>
    private static void Write(MaterialInventory obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(MaterialInventory)) ThrowUnexpectedSubtype(typeof(MaterialInventory), obj.GetType());
        if (obj.inventory != null)
        foreach(int i in obj.inventory) {
            // One header per element, zeros included, because only single scalar fields leave zero
            // out; inventory [3, 0, 8] emits three field-1 varints.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // WriteInt32 sends a negative value as a ten-byte varint, as protobuf does for int32.
            ProtoWriter.WriteInt32(i, dest);
        }

    }
    
    /// <summary>
    /// Appends every field-1 value to the existing inventory array instead of replacing it. It
    /// accepts both the packed form and the one-header-per-value form that Write produces, and
    /// skips every other field.
    /// </summary>
    private static MaterialInventory Read(MaterialInventory obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                    // The instance is created at the first field seen, so a caller that passed
                    // null gets exactly one new MaterialInventory however many fields follow.
                    if (obj == null) { obj = new MaterialInventory(); ProtoReader.NoteObject(obj, source); }
                    MaterialInventory tmp = obj;
                    // Existing contents are kept and the new values go after them, so reading into
                    // an instance that already holds data extends its array.
                    int[] newArray = tmp.inventory;
                    List<int> list = new List<int>();
                    // Remembered so the unpacked loop below keeps reading only while the next
                    // header repeats this same field number.
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // A length-delimited wire type on a repeated varint field means the packed
                    // encoding: one length prefix followed by bare varints.
                    if (source.WireType == WireType.String) {
                        // Inside the packed block, HasSubValue reports whether bytes remain before
                        // the block's end, so the loop reads exactly the values the length covers.
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        // Unpacked form: the outer loop has already read the first value's header,
                        // so a value is read first. TryReadFieldHeader then consumes the next
                        // header only if it is field 1 again, and leaves any other header for the
                        // outer loop.
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    // Example: a stored array of 2 and 3 new values give a new array of 5, with
                    // the old values at 0 and 1 and the new ones at 2 to 4.
                    newArray = new int[count + list.Count];
                    // The count check stands in for a null check: count is 0 when newArray was
                    // null, so tmp2 is never dereferenced while null.
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    // The field is pointed at the new combined array; the old array object itself
                    // is not modified.
                    tmp.inventory = newArray;
                    break;
                default:
                    // An unknown field still leaves a MaterialInventory behind, so the caller's
                    // cast in Read(MaterialInventoryBase) always sees the subtype after group 100.
                    if (obj == null) { obj = new MaterialInventory(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // A group 100 with an empty body ends here and still yields a MaterialInventory with its
        // inventory untouched.
        if (obj == null) { obj = new MaterialInventory(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Tests TileInfo before TileInfo01 and writes whichever matches first, as group 100 or 101.
    /// The as casts also match classes derived from these, but the concrete Write chosen then
    /// throws unless the runtime type is exactly the one it expects.
    /// </summary>
    private static void Write(TileInfoBase obj, ProtoWriter dest) {
        TileInfo sObj0 = obj as TileInfo;
        if (sObj0 != null) {
            // Group 100 marks the TileInfo layout, whose fields are numbered 1 to 3.
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        // The two tile layouts number their fields differently: angles is field 3 in TileInfo but
        // field 4 in TileInfo01, where field 3 holds backEdgeToMe. The wrapper number alone
        // decides how the inner fields are read.
        TileInfo01 sObj1 = obj as TileInfo01;
        if (sObj1 != null) {
            ProtoWriter.WriteFieldHeader(101, WireType.StartGroup, dest);
            SubItemToken stok1 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj1, dest);
            ProtoWriter.EndSubItem(stok1, dest);
            return;
        }
        // A bare TileInfoBase writes an empty message, which Read(TileInfoBase) turns back into a
        // bare TileInfoBase.
        if (obj.GetType() != typeof(TileInfoBase)) ThrowUnexpectedSubtype(typeof(TileInfoBase), obj.GetType());
    }
    
    /// <summary>
    /// Returns a TileInfo for group 100, a TileInfo01 for group 101, or a bare TileInfoBase when
    /// neither appears. A repeated wrapper of the same number reads into the same object, so its
    /// fields merge. If both wrappers occur, obj holds the first result when the second cast runs,
    /// and that cast succeeds only if the object is also of the other type.
    /// </summary>
    private static TileInfoBase Read(TileInfoBase obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        // On the calls from the shape readers obj is null, so this cast passes and
                        // the TileInfo reader creates the object.
                        TileInfo tmp = (TileInfo)obj;
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                case 101:
                    {
                        // Same rule as for group 100: obj must be null or already a TileInfo01
                        // when group 101 arrives.
                        TileInfo01 tmp = (TileInfo01)obj;
                        SubItemToken stok1 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok1, source);
                        obj = tmp;
                        break;
                    }
                default:
                    // An unknown field at this level, including a wrapper number such as 102,
                    // produces a plain TileInfoBase if nothing was read yet, and is then skipped.
                    if (obj == null) { obj = new TileInfoBase(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // With no wrapper in the message the result is a TileInfoBase, which a caller casting to
        // TileInfo or TileInfo01 cannot accept.
        if (obj == null) { obj = new TileInfoBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes type as field 1 only when it is non-zero, then each connection as a field-2 varint
    /// and each angle as a field-3 fixed 32-bit float, one header per element.
    /// </summary>
    private static void Write(TileInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(TileInfo)) ThrowUnexpectedSubtype(typeof(TileInfo), obj.GetType());
        // Zero is omitted, so when reading, an absent field 1 leaves type at the value the
        // instance already holds.
        if (obj.type != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.type, dest);
        }
        // connections is written element by element; with [4, -1] the second entry costs ten bytes
        // as a negative int32 varint.
        if (obj.connections != null)
        foreach(int i in obj.connections) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        if (obj.angles != null)
        foreach(float f in obj.angles) {
            // Fixed32 matches the four-byte little-endian float that WriteSingle produces, and
            // Read(TileInfo) reads field 3 with ReadSingle to match.
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(f, dest);
        }

    }
    
    /// <summary>
    /// Sets type from field 1 and appends to connections from field 2 and to angles from field 3,
    /// each repeated field merging into any array already present. The object is created on the
    /// first field of any number, so even a message with only unknown fields yields a TileInfo.
    /// </summary>
    private static TileInfo Read(TileInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new TileInfo(); ProtoReader.NoteObject(obj, source); }
                    // A later field 1 overwrites an earlier one: for scalars the last value wins,
                    // while arrays accumulate.
                    obj.type = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new TileInfo(); ProtoReader.NoteObject(obj, source); }
                    TileInfo tmp = obj;
                    // Starting from the current connections array means a second run of field 2
                    // further down the message adds to the first run instead of discarding it.
                    int[] newArray = tmp.connections;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // Packed ints arrive as one length-delimited block; this branch accepts them
                    // even though the tile writers never pack.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        // Example: field 2 three times in a row is read in one pass of this loop,
                        // giving three connections before control returns to the outer switch.
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    // count is 0 both for a null array and for an empty one; in either case
                    // nothing needs copying and the new values start at index 0.
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 3: {
                    // Field 3 is angles in this layout; in TileInfo01 the same number means
                    // backEdgeToMe.
                    if (obj == null) { obj = new TileInfo(); ProtoReader.NoteObject(obj, source); }
                    TileInfo tmp = obj;
                    float[] newArray = tmp.angles;
                    List<float> list = new List<float>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // Packed floats take a fixed four bytes each, hence HasSubValue with Fixed32
                    // rather than Variant.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Fixed32, source)) list.Add(source.ReadSingle());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            // Each unpacked angle is four raw bytes read by ReadSingle, for
                            // example three field-3 headers in a row give three floats in one
                            // pass.
                            list.Add(source.ReadSingle());
                        } while (source.TryReadFieldHeader(field));
                    }
                    float[] tmp2 = newArray;
                    // Example: two stored angles plus one read give an array of three, with the
                    // new angle last.
                    newArray = new float[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.angles = newArray;
                    break;
                }
                default:
                    // Skipping an unknown field still creates the TileInfo, so a fresh object
                    // comes back even when no known field was present.
                    if (obj == null) { obj = new TileInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new TileInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Same pattern as the TileInfo writer, but with four fields: type 1, connections 2,
    /// backEdgeToMe 3 and angles 4. These numbers must stay in step with Read(TileInfo01), or
    /// values land in the wrong array.
    /// </summary>
    private static void Write(TileInfo01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(TileInfo01)) ThrowUnexpectedSubtype(typeof(TileInfo01), obj.GetType());
        if (obj.type != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.type, dest);
        }
        if (obj.connections != null)
        foreach(int i in obj.connections) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        // backEdgeToMe goes out as field 3, the slot TileInfo uses for angles; which layout
        // applies is known only from the wrapper number 100 or 101 that the base writer adds.
        if (obj.backEdgeToMe != null)
        foreach(int i in obj.backEdgeToMe) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        if (obj.angles != null)
        foreach(float f in obj.angles) {
            // Angles move to field 4 here, written as fixed 32-bit floats like TileInfo's field 3.
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(f, dest);
        }

    }
    
    /// <summary>
    /// Reads the four-field TileInfo01 layout, appending connections, backEdgeToMe and angles to
    /// any arrays already present and setting type from the last field 1 seen.
    /// </summary>
    private static TileInfo01 Read(TileInfo01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
                    // type is an int here, read with ReadInt32 to match the varint written for
                    // field 1.
                    obj.type = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
                    TileInfo01 tmp = obj;
                    int[] newArray = tmp.connections;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        // Example: headers 2, 2, 3 in a row read two connections here;
                        // TryReadFieldHeader then sees 3, leaves it, and the outer loop routes it
                        // to backEdgeToMe.
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
                    TileInfo01 tmp = obj;
                    // backEdgeToMe uses the same merge logic as connections, so values from
                    // separate runs of field 3 end up in one array, in stream order.
                    int[] newArray = tmp.backEdgeToMe;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.backEdgeToMe = newArray;
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
                    TileInfo01 tmp = obj;
                    float[] newArray = tmp.angles;
                    List<float> list = new List<float>();
                    int field = source.FieldNumber;
                    // count of 0 covers both a null and an empty angles array; either way the copy
                    // of old values is skipped.
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Fixed32, source)) list.Add(source.ReadSingle());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadSingle());
                        } while (source.TryReadFieldHeader(field));
                    }
                    float[] tmp2 = newArray;
                    newArray = new float[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    // angles is replaced by the merged array only after the whole run has been
                    // read, so a failure partway through leaves the old array in place.
                    tmp.angles = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new TileInfo01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes ShapeInfo as group 100 and ShapeInfo01 as group 101, testing in that order.
    /// ShapeInfo02 is written and read by its own overloads, without any wrapper.
    /// </summary>
    private static void Write(ShapeInfoBase obj, ProtoWriter dest) {
        ShapeInfo sObj0 = obj as ShapeInfo;
        if (sObj0 != null) {
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        ShapeInfo01 sObj1 = obj as ShapeInfo01;
        if (sObj1 != null) {
            // Group 101 marks the ShapeInfo01 layout, which adds constructIds and shapeIndex as
            // fields 6 and 7.
            ProtoWriter.WriteFieldHeader(101, WireType.StartGroup, dest);
            SubItemToken stok1 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj1, dest);
            ProtoWriter.EndSubItem(stok1, dest);
            return;
        }
        if (obj.GetType() != typeof(ShapeInfoBase)) ThrowUnexpectedSubtype(typeof(ShapeInfoBase), obj.GetType());
    }
    
    /// <summary>
    /// Returns a ShapeInfo for group 100, a ShapeInfo01 for group 101, or a bare ShapeInfoBase when
    /// neither is present. Callers that cast the result, such as the shape arrays of the construct
    /// readers, therefore need the matching wrapper in the data.
    /// </summary>
    private static ShapeInfoBase Read(ShapeInfoBase obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        // Passing obj along lets a message holding group 100 twice fill a single
                        // ShapeInfo instead of building two.
                        ShapeInfo tmp = (ShapeInfo)obj;
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                case 101:
                    {
                        ShapeInfo01 tmp = (ShapeInfo01)obj;
                        SubItemToken stok1 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok1, source);
                        obj = tmp;
                        break;
                    }
                default:
                    // Unknown fields leave a bare ShapeInfoBase, which ShapeInfoList keeps as it
                    // is but the construct readers cannot cast.
                    if (obj == null) { obj = new ShapeInfoBase(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ShapeInfoBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes the seven ShapeInfo01 fields in number order, skipping zero scalars and null arrays.
    /// Tiles are nested two deep: each non-null tile is a length-prefixed field 5 whose body is the
    /// group 101 wrapper added by Write(TileInfoBase), with the tile's own fields inside it.
    /// </summary>
    private static void Write(ShapeInfo01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ShapeInfo01)) ThrowUnexpectedSubtype(typeof(ShapeInfo01), obj.GetType());
        if (obj.numFaces != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numFaces, dest);
        }
        if (obj.connections != null)
        foreach(int i in obj.connections) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        // twists go out as repeated int varints here, while ShapeInfo02 stores its twists as a
        // byte string.
        if (obj.twists != null)
        foreach(int i in obj.twists) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        // substanceIndex is an int in this layout, while ShapeInfo02 writes its substanceIndex as
        // a byte.
        if (obj.substanceIndex != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.substanceIndex, dest);
        }
        if (obj.tiles != null)
        foreach(TileInfo01 sObj in obj.tiles) {
            // Null entries are dropped, so an array [t0, null, t2] reads back as two tiles and
            // every index after the gap shifts down by one.
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            // Length-prefixed sub-item: the writer fills in the body's length when EndSubItem
            // closes it.
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // Going through the base writer rather than Write(TileInfo01) adds the wrapper that
            // Read(TileInfoBase) needs to return a TileInfo01.
            Write((TileInfoBase)sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        // constructIds follow the tiles as field 6, one varint per id.
        if (obj.constructIds != null)
        foreach(int i in obj.constructIds) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        if (obj.shapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            // shapeIndex is written with WriteByte, so it travels as a varint in the range 0 to
            // 255.
            ProtoWriter.WriteByte(obj.shapeIndex, dest);
        }

    }
    
    /// <summary>
    /// Reads numFaces, substanceIndex and shapeIndex as scalars and merges connections, twists,
    /// tiles and constructIds into the arrays already present, so reading into a populated
    /// ShapeInfo01 extends its arrays rather than replacing them.
    /// </summary>
    private static ShapeInfo01 Read(ShapeInfo01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.numFaces = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo01 tmp = obj;
                    int[] newArray = tmp.connections;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // connections accept the packed form as well, though Write(ShapeInfo01) always
                    // writes them one header per value.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo01 tmp = obj;
                    int[] newArray = tmp.twists;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // twists are read as ints here; the byte-string twists of ShapeInfo02 go
                    // through AppendBytes instead.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.twists = newArray;
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    // substanceIndex is read as an int in this layout.
                    obj.substanceIndex = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo01 tmp = obj;
                    TileInfo01[] newArray = tmp.tiles;
                    List<TileInfo01> list = new List<TileInfo01>();
                    int field = source.FieldNumber;
                    // Repeated messages are never packed, so only the one-header-per-element form
                    // is handled: each element opens its length-prefixed block and is read through
                    // the base tile reader, and the loop continues while the next header is field
                    // 5 again.
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // The base reader returns the type its wrapper names; the cast to
                        // TileInfo01 succeeds only for a group 101 element, so a tile written as
                        // TileInfo or with no wrapper throws InvalidCastException here.
                        list.Add((TileInfo01)Read((TileInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    TileInfo01[] tmp2 = newArray;
                    // For message arrays the old length is recomputed from newArray instead of
                    // being kept in count; example: 4 stored tiles plus 2 read give an array of 6,
                    // with the new tiles at 4 and 5.
                    newArray = new TileInfo01[(newArray == null ? 0 : newArray.Length) + list.Count];
                    // A null tmp2 means there were no tiles before, so the new tiles start at
                    // index 0.
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.tiles = newArray;
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo01 tmp = obj;
                    int[] newArray = tmp.constructIds;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    // Example: constructIds [7] plus a packed block holding 8 and 9 give [7, 8,
                    // 9].
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.constructIds = newArray;
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    // ReadByte pairs with the WriteByte that Write(ShapeInfo01) uses for field 7.
                    obj.shapeIndex = source.ReadByte();
                    break;
                }
                default:
                    if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty group 101 still yields a ShapeInfo01, with every field at its initial value.
        if (obj == null) { obj = new ShapeInfo01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes the ShapeInfo layout, which is the first five fields of ShapeInfo01 under the same
    /// numbers. Its tiles are TileInfo, so each tile body starts with wrapper group 100 instead of
    /// 101.
    /// </summary>
    private static void Write(ShapeInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ShapeInfo)) ThrowUnexpectedSubtype(typeof(ShapeInfo), obj.GetType());
        if (obj.numFaces != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numFaces, dest);
        }
        if (obj.connections != null)
        foreach(int i in obj.connections) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        if (obj.twists != null)
        foreach(int i in obj.twists) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        // substanceIndex is field 4 in both ShapeInfo and ShapeInfo01.
        if (obj.substanceIndex != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.substanceIndex, dest);
        }
        if (obj.tiles != null)
        foreach(TileInfo sObj in obj.tiles) {
            // A null tile is skipped without a placeholder, which shortens the array that is read
            // back.
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // The base writer adds group 100 for a TileInfo tile; Read(ShapeInfo) relies on that
            // when it casts each element back.
            Write((TileInfoBase)sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Mirrors Read(ShapeInfo01) for fields 1 to 5; a field 6 or 7 in the data is skipped here,
    /// since ShapeInfo has no member for it.
    /// </summary>
    private static ShapeInfo Read(ShapeInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.numFaces = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo tmp = obj;
                    int[] newArray = tmp.connections;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // Field 2 may arrive packed or unpacked and is appended to connections either
                    // way.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo tmp = obj;
                    int[] newArray = tmp.twists;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // twists merge the same way, so two separate runs of field 3 yield one array.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.twists = newArray;
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    // A later field 4 replaces substanceIndex; only the last value is kept.
                    obj.substanceIndex = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo tmp = obj;
                    TileInfo[] newArray = tmp.tiles;
                    List<TileInfo> list = new List<TileInfo>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Requires each tile to carry group 100; a TileInfo01 tile comes back as
                        // that type and fails this cast.
                        list.Add((TileInfo)Read((TileInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    TileInfo[] tmp2 = newArray;
                    // Example: no stored tiles and three read give a three-element array holding
                    // just the new tiles.
                    newArray = new TileInfo[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.tiles = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty group 100 yields a ShapeInfo with numFaces and the arrays left at their initial
        // values.
        if (obj == null) { obj = new ShapeInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Wraps a ShapeInfoList in group 100; a bare ShapeInfoListBase produces an empty message.
    /// </summary>
    private static void Write(ShapeInfoListBase obj, ProtoWriter dest) {
        ShapeInfoList sObj0 = obj as ShapeInfoList;
        if (sObj0 != null) {
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        if (obj.GetType() != typeof(ShapeInfoListBase)) ThrowUnexpectedSubtype(typeof(ShapeInfoListBase), obj.GetType());
    }
    
    /// <summary>
    /// Returns a ShapeInfoList for group 100 and a bare ShapeInfoListBase otherwise; it is reached
    /// through key 16.
    /// </summary>
    private static ShapeInfoListBase Read(ShapeInfoListBase obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        // obj must be null or already a ShapeInfoList for this cast to pass.
                        ShapeInfoList tmp = (ShapeInfoList)obj;
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                default:
                    if (obj == null) { obj = new ShapeInfoListBase(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // A stream with only unknown fields, or none at all, yields an empty ShapeInfoListBase
        // rather than a ShapeInfoList.
        if (obj == null) { obj = new ShapeInfoListBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes each non-null entry of infos as field 1, a length-prefixed block built by
    /// Write(ShapeInfoBase), so every entry carries its own wrapper and the list may mix ShapeInfo
    /// and ShapeInfo01.
    /// </summary>
    private static void Write(ShapeInfoList obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ShapeInfoList)) ThrowUnexpectedSubtype(typeof(ShapeInfoList), obj.GetType());
        if (obj.infos != null)
        foreach(ShapeInfoBase sObj in obj.infos) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // Overload resolution picks Write(ShapeInfoBase) because sObj is typed as the base,
            // which is what adds the per-entry wrapper.
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Unlike the array members elsewhere, infos is a List&lt;ShapeInfoBase&gt; and is extended in
    /// place: an existing list receives the new elements, and only a missing one is replaced by a
    /// fresh list.
    /// </summary>
    private static ShapeInfoList Read(ShapeInfoList obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ShapeInfoList(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfoList tmp = obj;
                    List<ShapeInfoBase> newList = tmp.infos;
                    List<ShapeInfoBase> oldList = newList;
                    // A null infos is replaced by a new list here, which is then stored in infos
                    // below.
                    if (newList == null) newList = new List<ShapeInfoBase>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // No cast is applied, so each element keeps whatever subtype its wrapper
                        // named, including a bare ShapeInfoBase for an element without one.
                        newList.Add(Read((ShapeInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    // oldList equals newList exactly when the instance already had a list, which
                    // was filled in place and needs no reassignment; a freshly made list is stored
                    // in infos.
                    List<ShapeInfoBase> list = oldList == newList ? null : newList;
                    if (list != null) tmp.infos = list;
                    break;
                }
                default:
                    if (obj == null) { obj = new ShapeInfoList(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ShapeInfoList(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Wraps a ConstructionInfoList in group 100; the base has no fields of its own.
    /// </summary>
    private static void Write(ConstructionInfoListBase obj, ProtoWriter dest) {
        ConstructionInfoList sObj0 = obj as ConstructionInfoList;
        if (sObj0 != null) {
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        if (obj.GetType() != typeof(ConstructionInfoListBase)) ThrowUnexpectedSubtype(typeof(ConstructionInfoListBase), obj.GetType());
    }
    
    /// <summary>
    /// Returns a ConstructionInfoList for group 100 and a bare ConstructionInfoListBase otherwise;
    /// it is reached through key 17.
    /// </summary>
    private static ConstructionInfoListBase Read(ConstructionInfoListBase obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        ConstructionInfoList tmp = (ConstructionInfoList)obj;
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                default:
                    if (obj == null) { obj = new ConstructionInfoListBase(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // With no group 100 present, the caller gets a ConstructionInfoListBase and no construct
        // array at all.
        if (obj == null) { obj = new ConstructionInfoListBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes each non-null construct as field 1 through Write(ConstructInfoBase), so every element
    /// is tagged with the wrapper of its own construct type.
    /// </summary>
    private static void Write(ConstructionInfoList obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructionInfoList)) ThrowUnexpectedSubtype(typeof(ConstructionInfoList), obj.GetType());
        if (obj.infos != null)
        foreach(ConstructInfoBase sObj in obj.infos) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads field-1 elements through Read(ConstructInfoBase) and stores them uncast in a
    /// ConstructInfoBase array, so the array can hold any of the six construct types side by side;
    /// new elements are appended after existing ones.
    /// </summary>
    private static ConstructionInfoList Read(ConstructionInfoList obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructionInfoList(); ProtoReader.NoteObject(obj, source); }
                    ConstructionInfoList tmp = obj;
                    ConstructInfoBase[] newArray = tmp.infos;
                    List<ConstructInfoBase> list = new List<ConstructInfoBase>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Each element starts from null, so every construct is a new object even
                        // when infos already had entries.
                        list.Add(Read((ConstructInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ConstructInfoBase[] tmp2 = newArray;
                    // Example: 10 stored constructs and 1 read give an array of 11, with the new
                    // one at index 10.
                    newArray = new ConstructInfoBase[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.infos = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructionInfoList(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ConstructionInfoList(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Chooses among six construct types by as cast in a fixed order, ConstructInfo,
    /// ConstructInfo01, ConstructInfo02, ConstructInfoFixed01, ConstructInfoSnapped01 and
    /// ClusterInfo01, and writes the first match as group 100 to 105. The wrapper number is the
    /// only record of the type in the stream, so a number cannot be given to another type without
    /// stored data reading into the wrong class.
    /// </summary>
    private static void Write(ConstructInfoBase obj, ProtoWriter dest) {
        ConstructInfo sObj0 = obj as ConstructInfo;
        if (sObj0 != null) {
            ProtoWriter.WriteFieldHeader(100, WireType.StartGroup, dest);
            SubItemToken stok0 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj0, dest);
            ProtoWriter.EndSubItem(stok0, dest);
            return;
        }
        ConstructInfo01 sObj1 = obj as ConstructInfo01;
        if (sObj1 != null) {
            // Group 101 marks ConstructInfo01, whose inner field numbers equal those of
            // ConstructInfo; only this number tells the two apart.
            ProtoWriter.WriteFieldHeader(101, WireType.StartGroup, dest);
            SubItemToken stok1 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj1, dest);
            ProtoWriter.EndSubItem(stok1, dest);
            return;
        }
        ConstructInfo02 sObj2 = obj as ConstructInfo02;
        if (sObj2 != null) {
            // Group 102 marks ConstructInfo02, whose inner fields use a numbering of their own,
            // starting with numShapes at 1.
            ProtoWriter.WriteFieldHeader(102, WireType.StartGroup, dest);
            SubItemToken stok2 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj2, dest);
            ProtoWriter.EndSubItem(stok2, dest);
            return;
        }
        ConstructInfoFixed01 sObj3 = obj as ConstructInfoFixed01;
        if (sObj3 != null) {
            // Group 103 marks ConstructInfoFixed01, whose fields 1 to 8 match ConstructInfo and
            // whose fields 9 to 13 differ.
            ProtoWriter.WriteFieldHeader(103, WireType.StartGroup, dest);
            SubItemToken stok3 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj3, dest);
            ProtoWriter.EndSubItem(stok3, dest);
            return;
        }
        ConstructInfoSnapped01 sObj4 = obj as ConstructInfoSnapped01;
        if (sObj4 != null) {
            // Group 104 marks ConstructInfoSnapped01, the type that PatternInventoryInfo stores.
            ProtoWriter.WriteFieldHeader(104, WireType.StartGroup, dest);
            SubItemToken stok4 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj4, dest);
            ProtoWriter.EndSubItem(stok4, dest);
            return;
        }
        ClusterInfo01 sObj5 = obj as ClusterInfo01;
        if (sObj5 != null) {
            // ClusterInfo01 holds a nested array of ConstructInfoBase, so this branch can recurse
            // back into this method for each member of the cluster.
            ProtoWriter.WriteFieldHeader(105, WireType.StartGroup, dest);
            SubItemToken stok5 = ProtoWriter.StartSubItem(null, dest);
            Write(sObj5, dest);
            ProtoWriter.EndSubItem(stok5, dest);
            return;
        }
        // A bare ConstructInfoBase writes an empty body, which reads back as a bare
        // ConstructInfoBase.
        if (obj.GetType() != typeof(ConstructInfoBase)) ThrowUnexpectedSubtype(typeof(ConstructInfoBase), obj.GetType());
    }
    
    /// <summary>
    /// Maps group numbers 100 to 105 back to the six construct types and returns the object read
    /// from the group; a message with none of them yields a plain ConstructInfoBase.
    /// </summary>
    private static ConstructInfoBase Read(ConstructInfoBase obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 100:
                    {
                        // When obj is passed in non-null, as from ClusterInventoryInfo or
                        // PatternInventoryInfo, it must already be the type of the group that
                        // arrives, or this cast throws.
                        ConstructInfo tmp = (ConstructInfo)obj;
                        SubItemToken stok0 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok0, source);
                        obj = tmp;
                        break;
                    }
                case 101:
                    {
                        ConstructInfo01 tmp = (ConstructInfo01)obj;
                        SubItemToken stok1 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok1, source);
                        obj = tmp;
                        break;
                    }
                case 102:
                    {
                        ConstructInfo02 tmp = (ConstructInfo02)obj;
                        SubItemToken stok2 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok2, source);
                        obj = tmp;
                        break;
                    }
                case 103:
                    {
                        ConstructInfoFixed01 tmp = (ConstructInfoFixed01)obj;
                        SubItemToken stok3 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok3, source);
                        obj = tmp;
                        break;
                    }
                case 104:
                    {
                        ConstructInfoSnapped01 tmp = (ConstructInfoSnapped01)obj;
                        SubItemToken stok4 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok4, source);
                        obj = tmp;
                        break;
                    }
                case 105:
                    {
                        // Reading a cluster recurses: Read(ClusterInfo01) calls back into this
                        // method for each construct it contains, each inside its own sub-item.
                        ClusterInfo01 tmp = (ClusterInfo01)obj;
                        SubItemToken stok5 = ProtoReader.StartSubItem(source);
                        tmp = Read(tmp, source);
                        ProtoReader.EndSubItem(stok5, source);
                        obj = tmp;
                        break;
                    }
                default:
                    // A wrapper number above 105 falls here and is skipped, leaving a plain
                    // ConstructInfoBase.
                    if (obj == null) { obj = new ConstructInfoBase(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ConstructInfoBase(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes five int scalars as fields 1 to 5, rotation and positionOffset as nested messages 6
    /// and 7, numShapes as 8 and the shapes as repeated field 9, leaving out zeros and nulls.
    /// </summary>
    private static void Write(ConstructInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructInfo)) ThrowUnexpectedSubtype(typeof(ConstructInfo), obj.GetType());
        if (obj.artMeshConnection != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.artMeshConnection, dest);
        }
        if (obj.connectionIndex != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectionIndex, dest);
        }
        if (obj.connectedShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectedShapeIndex, dest);
        }
        // offset is left out at 0, so it reads back as whatever the instance already holds.
        if (obj.offset != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.offset, dest);
        }
        if (obj.faceOfConnectedPrim != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfConnectedPrim, dest);
        }
        
        // The quaternion is a length-prefixed sub-message. A null rotation writes nothing, while a
        // present one with all four parts zero still writes field 6 with an empty body.
        if (obj.rotation != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.rotation, dest);
            Write(obj.rotation, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        
        // positionOffset follows the same rule as rotation: present means a field-7 block, even if
        // every coordinate is zero.
        if (obj.positionOffset != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.positionOffset, dest);
            Write(obj.positionOffset, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.numShapes != 0)  {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numShapes, dest);
        }
        // numShapes is written separately from shapes and nothing here compares them, so the count
        // and the array length can differ.
        if (obj.shapes != null)
        foreach(ShapeInfo sObj in obj.shapes) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // Through the base shape writer each shape gets the group 100 wrapper, which
            // Read(ConstructInfo) relies on when it casts back to ShapeInfo.
            Write((ShapeInfoBase)sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads the same nine fields. The nested rotation and positionOffset are read into the
    /// instances already present, so an existing object is updated part by part rather than
    /// replaced.
    /// </summary>
    private static ConstructInfo Read(ConstructInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    // Each of fields 1 to 5 is a plain int overwrite, where the last occurrence
                    // wins.
                    obj.artMeshConnection = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.connectionIndex = source.ReadInt32();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.connectedShapeIndex = source.ReadInt32();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.offset = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfConnectedPrim = source.ReadInt32();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo tmp = obj;
                    SerializableQuat fromPart;
                    // Starting from the current rotation means a field 6 holding only w changes w
                    // and leaves the other three components as they were.
                    fromPart = tmp.rotation;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // Read(SerializableQuat) never returns null, even for an empty body, so
                    // rotation is set whenever field 6 appears.
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.rotation = fromPart;
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo tmp = obj;
                    SerializableVector3 fromPart;
                    fromPart = tmp.positionOffset;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // A new SerializableVector3 is created only when positionOffset was null;
                    // otherwise the existing one is filled in.
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.positionOffset = fromPart;
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    // numShapes is read as given; the shapes array is not resized to match it.
                    obj.numShapes = source.ReadInt32();
                    break;
                }
                case 9: {
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo tmp = obj;
                    ShapeInfo[] newArray = tmp.shapes;
                    List<ShapeInfo> list = new List<ShapeInfo>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // The cast to ShapeInfo requires group 100 in each element; shapes written
                        // by Write(ConstructInfo) always carry it.
                        list.Add((ShapeInfo)Read((ShapeInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ShapeInfo[] tmp2 = newArray;
                    newArray = new ShapeInfo[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    // New shapes follow the stored ones; with tmp2 null they start at 0.
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.shapes = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty group 100 yields a ConstructInfo whose members keep their initial values.
        if (obj == null) { obj = new ConstructInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Extends the ConstructInfo layout: fields 1 to 8 match, field 9 holds ShapeInfo02 shapes
    /// written directly without a wrapper, and fields 10 to 13 add tileCovers, myIndex,
    /// formationIndex and ugLayer.
    /// </summary>
    private static void Write(ConstructInfoFixed01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructInfoFixed01)) ThrowUnexpectedSubtype(typeof(ConstructInfoFixed01), obj.GetType());
        if (obj.artMeshConnection != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.artMeshConnection, dest);
        }
        if (obj.connectionIndex != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectionIndex, dest);
        }
        if (obj.connectedShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectedShapeIndex, dest);
        }
        if (obj.offset != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.offset, dest);
        }
        if (obj.faceOfConnectedPrim != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfConnectedPrim, dest);
        }
        
        // rotation and positionOffset use the same nested form as in ConstructInfo, under the same
        // field numbers 6 and 7.
        if (obj.rotation != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.rotation, dest);
            Write(obj.rotation, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        
        if (obj.positionOffset != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.positionOffset, dest);
            Write(obj.positionOffset, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.numShapes != 0)  {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numShapes, dest);
        }
        if (obj.shapes != null)
        foreach(ShapeInfo02 sObj in obj.shapes) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // ShapeInfo02 has no base-type wrapper, so its fields sit directly inside the field-9
            // block.
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        // Each non-null tile cover becomes a length-prefixed field 10 with TileCoverInfo01's
        // fields directly inside.
        if (obj.tileCovers != null)
        foreach(TileCoverInfo01 sObj in obj.tileCovers) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        // myIndex is field 11 here but field 9 in ConstructInfo02 and ConstructInfoSnapped01.
        if (obj.myIndex != 0)  {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.myIndex, dest);
        }
        // formationIndex uses -1 rather than 0 as the value left out: 0 is written and -1 is not,
        // so when reading, an absent field 12 leaves formationIndex at the value the instance
        // already holds.
        if (obj.formationIndex != -1)  {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.formationIndex, dest);
        }
        // Only true is written; false is the absent case.
        if (obj.ugLayer)  {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(obj.ugLayer, dest);
        }

    }
    
    /// <summary>
    /// Reads the thirteen-field layout. shapes and tileCovers are read by their own readers without
    /// a cast and appended to the arrays already present.
    /// </summary>
    private static ConstructInfoFixed01 Read(ConstructInfoFixed01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.artMeshConnection = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.connectionIndex = source.ReadInt32();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.connectedShapeIndex = source.ReadInt32();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.offset = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfConnectedPrim = source.ReadInt32();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoFixed01 tmp = obj;
                    SerializableQuat fromPart;
                    fromPart = tmp.rotation;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // The quaternion is read into the existing rotation when there is one, as in
                    // Read(ConstructInfo).
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.rotation = fromPart;
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoFixed01 tmp = obj;
                    SerializableVector3 fromPart;
                    fromPart = tmp.positionOffset;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.positionOffset = fromPart;
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.numShapes = source.ReadInt32();
                    break;
                }
                case 9: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoFixed01 tmp = obj;
                    ShapeInfo02[] newArray = tmp.shapes;
                    List<ShapeInfo02> list = new List<ShapeInfo02>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Passing null makes Read(ShapeInfo02) build a new shape for every
                        // element, so no two elements share an instance.
                        list.Add(Read((ShapeInfo02)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ShapeInfo02[] tmp2 = newArray;
                    newArray = new ShapeInfo02[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.shapes = newArray;
                    break;
                }
                case 10: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoFixed01 tmp = obj;
                    TileCoverInfo01[] newArray = tmp.tileCovers;
                    List<TileCoverInfo01> list = new List<TileCoverInfo01>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Tile covers are read directly, with no wrapper to resolve and nothing to
                        // cast.
                        list.Add(Read((TileCoverInfo01)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    TileCoverInfo01[] tmp2 = newArray;
                    newArray = new TileCoverInfo01[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    // Example: no stored covers and two read give a two-element array.
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.tileCovers = newArray;
                    break;
                }
                case 11: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    obj.myIndex = source.ReadInt32();
                    break;
                }
                case 12: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    // A field 12 present in the data, even one holding 0, overwrites
                    // formationIndex; only its absence keeps the old value.
                    obj.formationIndex = source.ReadInt32();
                    break;
                }
                case 13: {
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    // ReadBoolean pairs with the WriteBoolean of field 13; in practice only true
                    // arrives, because false is not written.
                    obj.ugLayer = source.ReadBoolean();
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ConstructInfoFixed01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Uses a numbering of its own that matches none of ConstructInfo's: numShapes is 1, shapes 2,
    /// then six int scalars 3 to 8 and myIndex 9. Shapes are ShapeInfo01 sent through the base
    /// writer, so each carries group 101.
    /// </summary>
    private static void Write(ConstructInfo02 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructInfo02)) ThrowUnexpectedSubtype(typeof(ConstructInfo02), obj.GetType());
        if (obj.numShapes != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numShapes, dest);
        }
        if (obj.shapes != null)
        foreach(ShapeInfo01 sObj in obj.shapes) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // The cast to the base type selects the wrapper-adding writer, giving each shape group
            // 101.
            Write((ShapeInfoBase)sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        // The remaining scalars are written only when non-zero and each reads back as an int.
        if (obj.constructConnection != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.constructConnection, dest);
        }
        if (obj.constructConnectionShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.constructConnectionShapeIndex, dest);
        }
        if (obj.faceOfOtherShape != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfOtherShape, dest);
        }
        if (obj.connectedShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectedShapeIndex, dest);
        }
        if (obj.faceOfConnectedShape != 0)  {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfConnectedShape, dest);
        }
        if (obj.twistOfSingleConnection != 0)  {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.twistOfSingleConnection, dest);
        }
        if (obj.myIndex != 0)  {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.myIndex, dest);
        }
    }
    
    /// <summary>
    /// Reads the nine-field ConstructInfo02 layout; field-2 elements must carry group 101 to pass
    /// the ShapeInfo01 cast, and for the scalars the last value wins.
    /// </summary>
    private static ConstructInfo02 Read(ConstructInfo02 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.numShapes = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo02 tmp = obj;
                    ShapeInfo01[] newArray = tmp.shapes;
                    List<ShapeInfo01> list = new List<ShapeInfo01>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // A shape written as ShapeInfo, with group 100, would fail this cast.
                        list.Add((ShapeInfo01)Read((ShapeInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ShapeInfo01[] tmp2 = newArray;
                    // Example: 3 stored shapes plus 3 read give 6, with the read ones at 3 to 5.
                    newArray = new ShapeInfo01[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.shapes = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.constructConnection = source.ReadInt32();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.constructConnectionShapeIndex = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfOtherShape = source.ReadInt32();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.connectedShapeIndex = source.ReadInt32();
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfConnectedShape = source.ReadInt32();
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.twistOfSingleConnection = source.ReadInt32();
                    break;
                }
                case 9: {
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    // myIndex is field 9 in this layout.
                    obj.myIndex = source.ReadInt32();
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ConstructInfo02(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Uses the same field numbers as ConstructInfo, 1 to 9, but its shapes are ShapeInfo01 and so
    /// carry group 101 rather than 100; the construct's own wrapper, 100 or 101, is what tells the
    /// two apart.
    /// </summary>
    private static void Write(ConstructInfo01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructInfo01)) ThrowUnexpectedSubtype(typeof(ConstructInfo01), obj.GetType());
        if (obj.artMeshConnection != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.artMeshConnection, dest);
        }
        if (obj.connectionIndex != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectionIndex, dest);
        }
        if (obj.connectedShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectedShapeIndex, dest);
        }
        if (obj.offset != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.offset, dest);
        }
        if (obj.faceOfConnectedPrim != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfConnectedPrim, dest);
        }
        
        // rotation follows the same rule as in the other construct writers: null writes nothing,
        // and all zeros writes an empty block.
        if (obj.rotation != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.rotation, dest);
            Write(obj.rotation, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        
        if (obj.positionOffset != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.positionOffset, dest);
            Write(obj.positionOffset, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.numShapes != 0)  {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numShapes, dest);
        }
        if (obj.shapes != null)
        foreach(ShapeInfo01 sObj in obj.shapes) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // Each shape's block holds group 101 and then the ShapeInfo01 fields.
            Write((ShapeInfoBase)sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads the ConstructInfo01 layout; field-9 shapes are cast to ShapeInfo01, so shape data
    /// carrying group 100 fails here.
    /// </summary>
    private static ConstructInfo01 Read(ConstructInfo01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.artMeshConnection = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.connectionIndex = source.ReadInt32();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.connectedShapeIndex = source.ReadInt32();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.offset = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfConnectedPrim = source.ReadInt32();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo01 tmp = obj;
                    SerializableQuat fromPart;
                    fromPart = tmp.rotation;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    // The guard only assigns a non-null result; since Read(SerializableQuat)
                    // always returns one, rotation is set whenever field 6 is present.
                    if (fromPart != null) tmp.rotation = fromPart;
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo01 tmp = obj;
                    SerializableVector3 fromPart;
                    fromPart = tmp.positionOffset;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.positionOffset = fromPart;
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.numShapes = source.ReadInt32();
                    break;
                }
                case 9: {
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfo01 tmp = obj;
                    ShapeInfo01[] newArray = tmp.shapes;
                    List<ShapeInfo01> list = new List<ShapeInfo01>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Each element's own sub-item is opened before the base shape reader runs,
                        // and closed after it.
                        list.Add((ShapeInfo01)Read((ShapeInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ShapeInfo01[] tmp2 = newArray;
                    newArray = new ShapeInfo01[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.shapes = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty group 101 yields a ConstructInfo01 with no shapes read.
        if (obj == null) { obj = new ConstructInfo01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Follows ConstructInfo02's numbering for fields 1 to 9, but its shapes are ShapeInfo02
    /// without a wrapper. It adds tileCovers 10, formationIndex 11 and ugLayer 12, one lower than
    /// the same members in ConstructInfoFixed01.
    /// </summary>
    private static void Write(ConstructInfoSnapped01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ConstructInfoSnapped01)) ThrowUnexpectedSubtype(typeof(ConstructInfoSnapped01), obj.GetType());
        if (obj.numShapes != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.numShapes, dest);
        }
        if (obj.shapes != null)
        foreach(ShapeInfo02 sObj in obj.shapes) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // No wrapper here: the shape's fields go straight into the field-2 block, matching
            // Read((ShapeInfo02)null) in the reader.
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.constructConnection != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.constructConnection, dest);
        }
        if (obj.constructConnectionShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.constructConnectionShapeIndex, dest);
        }
        if (obj.faceOfOtherShape != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfOtherShape, dest);
        }
        if (obj.connectedShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.connectedShapeIndex, dest);
        }
        if (obj.faceOfConnectedShape != 0)  {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.faceOfConnectedShape, dest);
        }
        if (obj.twistOfSingleConnection != 0)  {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.twistOfSingleConnection, dest);
        }
        if (obj.myIndex != 0)  {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.myIndex, dest);
        }
        // Tile covers are field 10 in both ConstructInfoSnapped01 and ConstructInfoFixed01.
        if (obj.tileCovers != null)
        foreach(TileCoverInfo01 sObj in obj.tileCovers) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        // As in ConstructInfoFixed01, -1 is the value left out, but the field number here is 11,
        // not 12.
        if (obj.formationIndex != -1)  {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.formationIndex, dest);
        }
        // ugLayer is field 12 here and field 13 in ConstructInfoFixed01.
        if (obj.ugLayer)  {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(obj.ugLayer, dest);
        }

    }
    
    /// <summary>
    /// Reads the twelve-field ConstructInfoSnapped01 layout, appending shapes and tileCovers and
    /// overwriting the scalars.
    /// </summary>
    private static ConstructInfoSnapped01 Read(ConstructInfoSnapped01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.numShapes = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoSnapped01 tmp = obj;
                    ShapeInfo02[] newArray = tmp.shapes;
                    List<ShapeInfo02> list = new List<ShapeInfo02>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // ShapeInfo02 elements need no cast, since they are read by their own
                        // overload.
                        list.Add(Read((ShapeInfo02)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ShapeInfo02[] tmp2 = newArray;
                    newArray = new ShapeInfo02[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.shapes = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.constructConnection = source.ReadInt32();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.constructConnectionShapeIndex = source.ReadInt32();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfOtherShape = source.ReadInt32();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.connectedShapeIndex = source.ReadInt32();
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.faceOfConnectedShape = source.ReadInt32();
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.twistOfSingleConnection = source.ReadInt32();
                    break;
                }
                case 9: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.myIndex = source.ReadInt32();
                    break;
                }
                case 10: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    ConstructInfoSnapped01 tmp = obj;
                    TileCoverInfo01[] newArray = tmp.tileCovers;
                    List<TileCoverInfo01> list = new List<TileCoverInfo01>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Example: 2 stored covers and 2 read give 4, with the read ones at
                        // indexes 2 and 3.
                        list.Add(Read((TileCoverInfo01)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    TileCoverInfo01[] tmp2 = newArray;
                    newArray = new TileCoverInfo01[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.tileCovers = newArray;
                    break;
                }
                case 11: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    // formationIndex takes field 11 here; in ConstructInfoFixed01, field 11 is
                    // myIndex.
                    obj.formationIndex = source.ReadInt32();
                    break;
                }
                case 12: {
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    obj.ugLayer = source.ReadBoolean();
                    break;
                }
                default:
                    if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty group 104 yields a ConstructInfoSnapped01 at its initial values.
        if (obj == null) { obj = new ConstructInfoSnapped01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes myIndex as field 1, each non-null member construct as field 2 through the base
    /// construct writer, and anchorConstructSeqIndex as a 16-bit value in field 3. A member may
    /// itself be a ClusterInfo01, which nests the whole layout again.
    /// </summary>
    private static void Write(ClusterInfo01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ClusterInfo01)) ThrowUnexpectedSubtype(typeof(ClusterInfo01), obj.GetType());
        if (obj.myIndex != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.myIndex, dest);
        }
        if (obj.constructs != null)
        foreach(ConstructInfoBase sObj in obj.constructs) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            // Going through the base writer tags each member with its group 100 to 105, so the
            // reader can rebuild mixed member types.
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.anchorConstructSeqIndex != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // WriteInt16 still sends a varint; Read(ClusterInfo01) reads it back with ReadInt16.
            ProtoWriter.WriteInt16(obj.anchorConstructSeqIndex, dest);
        }

    }
    
    /// <summary>
    /// Members are read uncast through Read(ConstructInfoBase), so a cluster may hold any mix of
    /// construct types, and they are appended to the existing constructs array.
    /// </summary>
    private static ClusterInfo01 Read(ClusterInfo01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ClusterInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.myIndex = source.ReadInt32();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ClusterInfo01(); ProtoReader.NoteObject(obj, source); }
                    ClusterInfo01 tmp = obj;
                    ConstructInfoBase[] newArray = tmp.constructs;
                    List<ConstructInfoBase> list = new List<ConstructInfoBase>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Each member is read into a new object, since null is passed, and its
                        // wrapper chooses the type.
                        list.Add(Read((ConstructInfoBase)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ConstructInfoBase[] tmp2 = newArray;
                    newArray = new ConstructInfoBase[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.constructs = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ClusterInfo01(); ProtoReader.NoteObject(obj, source); }
                    // anchorConstructSeqIndex is a short, matching the WriteInt16 in the writer.
                    obj.anchorConstructSeqIndex = source.ReadInt16();
                    break;
                }
                default:
                    if (obj == null) { obj = new ClusterInfo01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ClusterInfo01(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Dispatches a key from GetKeyImpl to its writer by casting obj to the type at that index in
    /// knownTypes; the cast throws if obj is not of that type. Keys 0 to 12 write a concrete layout
    /// with no wrapper, 13 to 18 go through the base writers that add one, and an unknown key
    /// writes nothing.
    /// </summary>
    protected override void Serialize(int key, object obj, ProtoWriter dest) {
        switch (key) {
            case 0: Write((MaterialInventory)obj, dest); break;
            case 1: Write((TileInfo)obj, dest); break;
            case 2: Write((TileInfo01)obj, dest); break;
            case 3: Write((ShapeInfo01)obj, dest); break;
            case 4: Write((ShapeInfo)obj, dest); break;
            case 5: Write((ShapeInfoList)obj, dest); break;
            case 6: Write((ConstructionInfoList)obj, dest); break;
            case 7: Write((ConstructInfo)obj, dest); break;
            case 8: Write((ConstructInfoFixed01)obj, dest); break;
            case 9: Write((ConstructInfo02)obj, dest); break;
            case 10: Write((ConstructInfo01)obj, dest); break;
            case 11: Write((ConstructInfoSnapped01)obj, dest); break;
            case 12: Write((ClusterInfo01)obj, dest); break;
            // Base keys: obj may be any of the listed subtypes, and the base writer emits the
            // wrapper group that names it.
            case 13: Write((MaterialInventoryBase)obj, dest); break;
            case 14: Write((TileInfoBase)obj, dest); break;
            case 15: Write((ShapeInfoBase)obj, dest); break;
            case 16: Write((ShapeInfoListBase)obj, dest); break;
            case 17: Write((ConstructionInfoListBase)obj, dest); break;
            case 18: Write((ConstructInfoBase)obj, dest); break;
            // Keys 19 to 30 are types with no wrapper, written by their own overloads.
            case 19: Write((PatternInventoryInfoList)obj, dest); break;
            case 20: Write((InventoryInfoList)obj, dest); break;
            case 21: Write((HintShapes)obj, dest); break;
            case 22: Write((SerializableVector3)obj, dest); break;
            case 23: Write((SerializableQuat)obj, dest); break;
            case 24: Write((ClusterInventoryInfo)obj, dest); break;
            case 25: Write((ClusterInventoryInfoList)obj, dest); break;
            case 26: Write((PlanetInfo)obj, dest); break;
            case 27: Write((ShapeInfo02)obj, dest); break;
            case 28: Write((TileCoverInfo01)obj, dest); break;
            case 29: Write((PatternInventoryInfo)obj, dest); break;
            case 30: Write((InventoryInfo)obj, dest); break;
            default: break;
        }
    }
    
    /// <summary>
    /// Mirrors Serialize: the key selects the reader, and obj, which may be null, is the instance
    /// to read into. Example: key 18 with obj null and data holding group 104 returns a new
    /// ConstructInfoSnapped01. An unknown key returns null.
    /// </summary>
    protected override object Deserialize(int key, object obj, ProtoReader source) {
        switch (key) {
            case 0: return Read((MaterialInventory) obj, source);
            case 1: return Read((TileInfo) obj, source);
            case 2: return Read((TileInfo01) obj, source);
            case 3: return Read((ShapeInfo01) obj, source);
            case 4: return Read((ShapeInfo) obj, source);
            case 5: return Read((ShapeInfoList) obj, source);
            case 6: return Read((ConstructionInfoList) obj, source);
            case 7: return Read((ConstructInfo) obj, source);
            case 8: return Read((ConstructInfoFixed01) obj, source);
            case 9: return Read((ConstructInfo02) obj, source);
            case 10: return Read((ConstructInfo01) obj, source);
            case 11: return Read((ConstructInfoSnapped01) obj, source);
            case 12: return Read((ClusterInfo01) obj, source);
            // Base keys return whatever subtype the data names, so the caller receives a
            // base-typed object that may be more specific.
            case 13: return Read((MaterialInventoryBase) obj, source);
            case 14: return Read((TileInfoBase) obj, source);
            case 15: return Read((ShapeInfoBase) obj, source);
            case 16: return Read((ShapeInfoListBase) obj, source);
            case 17: return Read((ConstructionInfoListBase) obj, source);
            case 18: return Read((ConstructInfoBase) obj, source);
            case 19: return Read((PatternInventoryInfoList) obj, source);
            case 20: return Read((InventoryInfoList) obj, source);
            case 21: return Read((HintShapes) obj, source);
            case 22: return Read((SerializableVector3) obj, source);
            case 23: return Read((SerializableQuat) obj, source);
            case 24: return Read((ClusterInventoryInfo) obj, source);
            case 25: return Read((ClusterInventoryInfoList) obj, source);
            case 26: return Read((PlanetInfo) obj, source);
            case 27: return Read((ShapeInfo02) obj, source);
            case 28: return Read((TileCoverInfo01) obj, source);
            case 29: return Read((PatternInventoryInfo) obj, source);
            case 30: return Read((InventoryInfo) obj, source);
            default: return null;
        }
    }
    
    /// <summary>
    /// Writes each non-null pattern as a length-prefixed field 1 built by
    /// Write(PatternInventoryInfo).
    /// </summary>
    private static void Write(PatternInventoryInfoList obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(PatternInventoryInfoList)) ThrowUnexpectedSubtype(typeof(PatternInventoryInfoList), obj.GetType());
        if (obj.infos != null)
        foreach(PatternInventoryInfo sObj in obj.infos) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads each field-1 element into a new PatternInventoryInfo and appends the batch to infos.
    /// </summary>
    private static PatternInventoryInfoList Read(PatternInventoryInfoList obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new PatternInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    PatternInventoryInfoList tmp = obj;
                    PatternInventoryInfo[] newArray = tmp.infos;
                    List<PatternInventoryInfo> list = new List<PatternInventoryInfo>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        list.Add(Read((PatternInventoryInfo)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    PatternInventoryInfo[] tmp2 = newArray;
                    // Example: no stored patterns and five read give an array of five.
                    newArray = new PatternInventoryInfo[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.infos = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new PatternInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new PatternInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes each non-null inventory entry as a length-prefixed field 1; null entries leave no gap
    /// in the stream.
    /// </summary>
    private static void Write(InventoryInfoList obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(InventoryInfoList)) ThrowUnexpectedSubtype(typeof(InventoryInfoList), obj.GetType());
        if (obj.infos != null)
        foreach(InventoryInfo sObj in obj.infos) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads each field-1 element into a new InventoryInfo and appends the batch to infos in stream
    /// order.
    /// </summary>
    private static InventoryInfoList Read(InventoryInfoList obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new InventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    InventoryInfoList tmp = obj;
                    InventoryInfo[] newArray = tmp.infos;
                    List<InventoryInfo> list = new List<InventoryInfo>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        // Passing null gives every element its own new InventoryInfo.
                        list.Add(Read((InventoryInfo)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    InventoryInfo[] tmp2 = newArray;
                    newArray = new InventoryInfo[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.infos = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new InventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new InventoryInfoList(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes each flag of foundShapes as a field-1 varint, false included, so the array's length
    /// and positions survive the round trip.
    /// </summary>
    private static void Write(HintShapes obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(HintShapes)) ThrowUnexpectedSubtype(typeof(HintShapes), obj.GetType());
        if (obj.foundShapes != null)
        foreach(bool found in obj.foundShapes) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(found, dest);
        }

    }
    
    /// <summary>
    /// Accepts packed or unpacked booleans and appends them; example: a stored [true] plus false
    /// and true from the stream give [true, false, true].
    /// </summary>
    private static HintShapes Read(HintShapes obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new HintShapes(); ProtoReader.NoteObject(obj, source); }
                    HintShapes tmp = obj;
                    bool[] newArray = tmp.foundShapes;
                    List<bool> list = new List<bool>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // A packed run holds bare varints, each read as one bool.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadBoolean());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadBoolean());
                        } while (source.TryReadFieldHeader(field));
                    }
                    bool[] tmp2 = newArray;
                    newArray = new bool[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.foundShapes = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new HintShapes(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new HintShapes(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes x, y and z as fixed 32-bit floats in fields 1 to 3, leaving out any that equal 0.
    /// Negative zero also compares equal to 0 and is left out, while NaN differs from 0 and is
    /// written.
    /// </summary>
    private static void Write(SerializableVector3 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(SerializableVector3)) ThrowUnexpectedSubtype(typeof(SerializableVector3), obj.GetType());
        if (obj.x != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.x, dest);
        }
        if (obj.y != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.y, dest);
        }
        if (obj.z != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.z, dest);
        }

    }
    
    /// <summary>
    /// Assigns each coordinate from its field; a coordinate missing from the stream keeps the
    /// instance's current value, which for a new instance is whatever the constructor sets.
    /// </summary>
    private static SerializableVector3 Read(SerializableVector3 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new SerializableVector3(); ProtoReader.NoteObject(obj, source); }
                    obj.x = source.ReadSingle();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new SerializableVector3(); ProtoReader.NoteObject(obj, source); }
                    obj.y = source.ReadSingle();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new SerializableVector3(); ProtoReader.NoteObject(obj, source); }
                    obj.z = source.ReadSingle();
                    break;
                }
                default:
                    if (obj == null) { obj = new SerializableVector3(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // An empty body still yields a SerializableVector3, so callers such as PlanetInfo always
        // get an object for a present field.
        if (obj == null) { obj = new SerializableVector3(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes x, y, z and w as fields 1 to 4 under the same zero-omission rule as the vector
    /// writer; an all-zero quaternion produces an empty body.
    /// </summary>
    private static void Write(SerializableQuat obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(SerializableQuat)) ThrowUnexpectedSubtype(typeof(SerializableQuat), obj.GetType());
        if (obj.x != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.x, dest);
        }
        if (obj.y != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.y, dest);
        }
        if (obj.z != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.z, dest);
        }
        if (obj.w != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(obj.w, dest);
        }

    }
    
    /// <summary>
    /// Reads up to four components; example: a body with only field 4 set to 1 gives a new
    /// quaternion whose w is 1 and whose x, y and z keep their initial values.
    /// </summary>
    private static SerializableQuat Read(SerializableQuat obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
                    obj.x = source.ReadSingle();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
                    obj.y = source.ReadSingle();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
                    obj.z = source.ReadSingle();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
                    obj.w = source.ReadSingle();
                    break;
                }
                default:
                    if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new SerializableQuat(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes clusterInfo through the base construct writer, so field 1 holds group 105 around the
    /// cluster, then the anchor construct index as an int and three anchor shape values as 16-bit
    /// varints.
    /// </summary>
    private static void Write(ClusterInventoryInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ClusterInventoryInfo)) ThrowUnexpectedSubtype(typeof(ClusterInventoryInfo), obj.GetType());
        if (obj.clusterInfo != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.clusterInfo, dest);
            // The cast to the base selects the wrapper-adding writer; Write(ClusterInfo01) would
            // leave out the group 105 that the reader expects.
            Write((ConstructInfoBase)obj.clusterInfo, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.anchorConstructIndex != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.anchorConstructIndex, dest);
        }
        if (obj.anchorShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeIndex, dest);
        }
        if (obj.anchorShapeFace != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeFace, dest);
        }
        if (obj.anchorShapeTwist != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeTwist, dest);
        }

    }
    
    /// <summary>
    /// Field 1 is read through the base construct reader into the existing clusterInfo, if any, and
    /// cast back to ClusterInfo01; data whose wrapper is not 105 makes the cast throw.
    /// </summary>
    private static ClusterInventoryInfo Read(ClusterInventoryInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    ClusterInventoryInfo tmp = obj;
                    ClusterInfo01 fromPart;
                    fromPart = tmp.clusterInfo;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // Passing the current clusterInfo as obj lets case 105 of the base reader fill
                    // it in; when it is null, a new ClusterInfo01 is created.
                    fromPart = (ClusterInfo01)Read((ConstructInfoBase)fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.clusterInfo = fromPart;
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorConstructIndex = source.ReadInt32();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    // The three anchor shape values are shorts, read in step with the WriteInt16
                    // calls in the writer.
                    obj.anchorShapeIndex = source.ReadInt16();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeFace = source.ReadInt16();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeTwist = source.ReadInt16();
                    break;
                }
                default:
                    if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ClusterInventoryInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes each non-null ClusterInventoryInfo as a length-prefixed field 1; each entry carries a
    /// full cluster, with its group 105 inside.
    /// </summary>
    private static void Write(ClusterInventoryInfoList obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ClusterInventoryInfoList)) ThrowUnexpectedSubtype(typeof(ClusterInventoryInfoList), obj.GetType());
        if (obj.infos != null)
        foreach(ClusterInventoryInfo sObj in obj.infos) {
            if (sObj == null) continue;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(sObj, dest);
            Write(sObj, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Reads each field-1 element into a new ClusterInventoryInfo and appends the batch to infos.
    /// </summary>
    private static ClusterInventoryInfoList Read(ClusterInventoryInfoList obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ClusterInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    ClusterInventoryInfoList tmp = obj;
                    ClusterInventoryInfo[] newArray = tmp.infos;
                    List<ClusterInventoryInfo> list = new List<ClusterInventoryInfo>();
                    int field = source.FieldNumber;
                    do {
                        SubItemToken stok = ProtoReader.StartSubItem(source);
                        list.Add(Read((ClusterInventoryInfo)null, source));
                        ProtoReader.EndSubItem(stok, source);
                    } while (source.TryReadFieldHeader(field));
                    ClusterInventoryInfo[] tmp2 = newArray;
                    // Example: 1 stored entry and 2 read give 3, with the stored one first.
                    newArray = new ClusterInventoryInfo[(newArray == null ? 0 : newArray.Length) + list.Count];
                    if (tmp2 != null) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, tmp2 == null ? 0 : tmp2.Length);
                    tmp.infos = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new ClusterInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ClusterInventoryInfoList(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes spawnPoint as a nested vector in field 1 and spawnRotation as a nested quaternion in
    /// field 2, each left out when null.
    /// </summary>
    private static void Write(PlanetInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(PlanetInfo)) ThrowUnexpectedSubtype(typeof(PlanetInfo), obj.GetType());
        if (obj.spawnPoint != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.spawnPoint, dest);
            Write(obj.spawnPoint, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.spawnRotation != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.spawnRotation, dest);
            Write(obj.spawnRotation, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }

    }
    
    /// <summary>
    /// Updates the existing spawnPoint and spawnRotation in place when they are present, and
    /// otherwise creates them.
    /// </summary>
    private static PlanetInfo Read(PlanetInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new PlanetInfo(); ProtoReader.NoteObject(obj, source); }
                    PlanetInfo tmp = obj;
                    SerializableVector3 fromPart;
                    fromPart = tmp.spawnPoint;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // A field-1 body holding only y changes y on the existing spawnPoint and keeps
                    // its x and z.
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.spawnPoint = fromPart;
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new PlanetInfo(); ProtoReader.NoteObject(obj, source); }
                    PlanetInfo tmp = obj;
                    SerializableQuat fromPart;
                    fromPart = tmp.spawnRotation;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    fromPart = Read(fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.spawnRotation = fromPart;
                    break;
                }
                default:
                    if (obj == null) { obj = new PlanetInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // A PlanetInfo with neither field present comes back with both members as the instance had
        // them.
        if (obj == null) { obj = new PlanetInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// A compact shape layout: byte-sized numFaces, substanceIndex and shapeIndex, short
    /// connections, int constructIds and a short indexInConstruct, with twists and faceBackToMe
    /// stored as raw byte strings rather than repeated varints.
    /// </summary>
    private static void Write(ShapeInfo02 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(ShapeInfo02)) ThrowUnexpectedSubtype(typeof(ShapeInfo02), obj.GetType());
        if (obj.numFaces != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.numFaces, dest);
        }
        if (obj.connections != null)
        foreach(short i in obj.connections) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            // Each connection is a short sent as its own field-2 varint.
            ProtoWriter.WriteInt16(i, dest);
        }
        // A byte array goes out as one length-delimited field, so an empty but non-null twists
        // still writes field 3 with length 0, unlike the repeated arrays, which write nothing when
        // empty.
        if (obj.twists != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteBytes(obj.twists, dest);
        }
        if (obj.substanceIndex != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.substanceIndex, dest);
        }
        if (obj.shapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.shapeIndex, dest);
        }
        if (obj.constructIds != null)
        foreach(int i in obj.constructIds) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
        // indexInConstruct is a short, left out at 0.
        if (obj.indexInConstruct != 0)  {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.indexInConstruct, dest);
        }
        if (obj.faceBackToMe != null) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            // faceBackToMe is written as one byte string in field 8, the same way as twists.
            ProtoWriter.WriteBytes(obj.faceBackToMe, dest);
        }
    }
    
    /// <summary>
    /// Reads the eight-field ShapeInfo02 layout: scalars are overwritten, connections and
    /// constructIds appended, and the two byte strings extended with AppendBytes.
    /// </summary>
    private static ShapeInfo02 Read(ShapeInfo02 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.numFaces = source.ReadByte();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo02 tmp = obj;
                    short[] newArray = tmp.connections;
                    List<short> list = new List<short>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    // connections are shorts, read one by one with ReadInt16 in either the packed
                    // or the unpacked form.
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt16());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt16());
                        } while (source.TryReadFieldHeader(field));
                    }
                    short[] tmp2 = newArray;
                    // Example: 2 stored connections plus 4 read give an array of 6.
                    newArray = new short[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo02 tmp = obj;
                    // AppendBytes adds the field's bytes after any already in twists, so two
                    // field-3 entries of 2 and 3 bytes give one array of 5.
                    byte[] newValue = ProtoReader.AppendBytes(obj.twists, source);
                    if (newValue != null) tmp.twists = newValue;
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    obj.substanceIndex = source.ReadByte();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    // shapeIndex is a byte here, read with ReadByte to match WriteByte.
                    obj.shapeIndex = source.ReadByte();
                    break;
                }
                case 6: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo02 tmp = obj;
                    int[] newArray = tmp.constructIds;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.constructIds = newArray;
                    break;
                }
                case 7: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    // indexInConstruct is a short in ShapeInfo02, read to match WriteInt16.
                    obj.indexInConstruct = source.ReadInt16();
                    break;
                }
                case 8: {
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    ShapeInfo02 tmp = obj;
                    // faceBackToMe is extended the same way as twists, keeping any bytes it
                    // already held.
                    byte[] newValue = ProtoReader.AppendBytes(obj.faceBackToMe, source);
                    if (newValue != null) tmp.faceBackToMe = newValue;
                    break;
                }
                default:
                    if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new ShapeInfo02(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes type and substance as bytes, indexInConstruct as a short, then each connection as a
    /// short and each construct id as an int, all as varints in fields 1 to 5.
    /// </summary>
    private static void Write(TileCoverInfo01 obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(TileCoverInfo01)) ThrowUnexpectedSubtype(typeof(TileCoverInfo01), obj.GetType());
        if (obj.type != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.type, dest);
        }
        if (obj.substance != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.substance, dest);
        }
        if (obj.indexInConstruct != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.indexInConstruct, dest);
        }
        if (obj.connections != null)
        foreach(short i in obj.connections) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt16(i, dest);
        }
        if (obj.constructIds != null)
        foreach(int i in obj.constructIds) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(i, dest);
        }
    }
    
    /// <summary>
    /// Reads the five-field TileCoverInfo01 layout, overwriting the scalars and appending to
    /// connections and constructIds.
    /// </summary>
    private static TileCoverInfo01 Read(TileCoverInfo01 obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.type = source.ReadByte();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.substance = source.ReadByte();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    obj.indexInConstruct = source.ReadInt16();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    TileCoverInfo01 tmp = obj;
                    short[] newArray = tmp.connections;
                    List<short> list = new List<short>();
                    int field = source.FieldNumber;
                    // count is 0 for a null or empty connections array, so no old values are
                    // copied.
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt16());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt16());
                        } while (source.TryReadFieldHeader(field));
                    }
                    short[] tmp2 = newArray;
                    newArray = new short[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.connections = newArray;
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    TileCoverInfo01 tmp = obj;
                    int[] newArray = tmp.constructIds;
                    List<int> list = new List<int>();
                    int field = source.FieldNumber;
                    int count = newArray == null ? 0 : newArray.Length;
                    if (source.WireType == WireType.String) {
                        SubItemToken tok = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source)) list.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(tok, source);
                    } else {
                        do {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(field));
                    }
                    int[] tmp2 = newArray;
                    // Example: stored constructIds [5] plus 6 and 7 read give [5, 6, 7].
                    newArray = new int[count + list.Count];
                    if (count != 0) tmp2.CopyTo(newArray, 0);
                    list.CopyTo(newArray, count);
                    tmp.constructIds = newArray;
                    break;
                }
                default:
                    if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new TileCoverInfo01(); ProtoReader.NoteObject(obj, source); }
        // An empty body yields a TileCoverInfo01 at its initial values.
        return obj;
    }
    
    /// <summary>
    /// Writes its construct through the base construct writer, so field 1 holds group 104 for a
    /// ConstructInfoSnapped01, then the three anchor values as 16-bit varints.
    /// </summary>
    private static void Write(PatternInventoryInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(PatternInventoryInfo)) ThrowUnexpectedSubtype(typeof(PatternInventoryInfo), obj.GetType());
        if (obj.constructInfo != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken stok = ProtoWriter.StartSubItem(obj.constructInfo, dest);
            Write((ConstructInfoBase)obj.constructInfo, dest);
            ProtoWriter.EndSubItem(stok, dest);
        }
        if (obj.anchorShapeIndex != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeIndex, dest);
        }
        if (obj.anchorShapeFace != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeFace, dest);
        }
        if (obj.anchorShapeTwist != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.anchorShapeTwist, dest);
        }

    }
    
    /// <summary>
    /// Reads field 1 through the base construct reader into the existing constructInfo, if any, and
    /// casts the result to ConstructInfoSnapped01; the three anchor fields are shorts.
    /// </summary>
    private static PatternInventoryInfo Read(PatternInventoryInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    PatternInventoryInfo tmp = obj;
                    ConstructInfoSnapped01 fromPart;
                    fromPart = tmp.constructInfo;
                    SubItemToken stok = ProtoReader.StartSubItem(source);
                    // Only data wrapped in group 104 gets through this cast; a construct stored
                    // under any other wrapper throws InvalidCastException.
                    fromPart = (ConstructInfoSnapped01)Read((ConstructInfoBase)fromPart, source);
                    ProtoReader.EndSubItem(stok, source);
                    if (fromPart != null) tmp.constructInfo = fromPart;
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    // Fields 2 to 4 are shorts here, while InventoryInfo writes its anchor values
                    // as bytes.
                    obj.anchorShapeIndex = source.ReadInt16();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeFace = source.ReadInt16();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeTwist = source.ReadInt16();
                    break;
                }
                default:
                    if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new PatternInventoryInfo(); ProtoReader.NoteObject(obj, source); }
        return obj;
    }
    
    /// <summary>
    /// Writes type, val, anchorShapeFace and anchorShapeTwist as bytes and index as a short, each
    /// only when non-zero, in fields 1 to 5.
    /// </summary>
    private static void Write(InventoryInfo obj, ProtoWriter dest) {
        if (obj.GetType() != typeof(InventoryInfo)) ThrowUnexpectedSubtype(typeof(InventoryInfo), obj.GetType());
        if (obj.type != 0)  {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.type, dest);
        }
        if (obj.index != 0)  {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt16(obj.index, dest);
        }
        if (obj.val != 0)  {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.val, dest);
        }
        if (obj.anchorShapeFace != 0)  {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.anchorShapeFace, dest);
        }
        if (obj.anchorShapeTwist != 0)  {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteByte(obj.anchorShapeTwist, dest);
        }

    }
    
    /// <summary>
    /// Reads the five-field InventoryInfo layout; each field overwrites its member, and the last
    /// value wins.
    /// </summary>
    private static InventoryInfo Read(InventoryInfo obj, ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    // ReadByte pairs with WriteByte for type, as it does for val and the two
                    // anchor values.
                    obj.type = source.ReadByte();
                    break;
                }
                case 2: {
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    // index is a short, matching WriteInt16 in the writer.
                    obj.index = source.ReadInt16();
                    break;
                }
                case 3: {
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.val = source.ReadByte();
                    break;
                }
                case 4: {
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeFace = source.ReadByte();
                    break;
                }
                case 5: {
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    obj.anchorShapeTwist = source.ReadByte();
                    break;
                }
                default:
                    if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new InventoryInfo(); ProtoReader.NoteObject(obj, source); }
        // An empty body yields an InventoryInfo whose members keep their initial values.
        return obj;
    }
    
    /// <summary>
    /// Index-to-type table: a type's position is its key, and the switches in GetKeyImpl, Serialize
    /// and Deserialize assume these exact positions. Keys are never written to the stream, so a
    /// reordering only needs those switches changed in step.
    /// </summary>
    private readonly Type[] knownTypes;
    
    /// <summary>
    /// Fills knownTypes once; the array size of 31 equals the highest key used in the switches plus
    /// one.
    /// </summary>
    public MySerializer() {
        knownTypes = new Type[31];
        
        // Concrete subtypes come first at 0 to 12, base types at 13 to 18, and types with no
        // hierarchy here at 19 to 30.
        knownTypes[0] = typeof(MaterialInventory);
        knownTypes[1] = typeof(TileInfo);
        knownTypes[2] = typeof(TileInfo01);
        knownTypes[3] = typeof(ShapeInfo01);
        knownTypes[4] = typeof(ShapeInfo);
        knownTypes[5] = typeof(ShapeInfoList);
        knownTypes[6] = typeof(ConstructionInfoList);
        knownTypes[7] = typeof(ConstructInfo);
        knownTypes[8] = typeof(ConstructInfoFixed01);
        knownTypes[9] = typeof(ConstructInfo02);
        knownTypes[10] = typeof(ConstructInfo01);
        knownTypes[11] = typeof(ConstructInfoSnapped01);
        knownTypes[12] = typeof(ClusterInfo01);
        // The base types start at 13, the number that GetKeyImpl returns for MaterialInventory.
        knownTypes[13] = typeof(MaterialInventoryBase);
        knownTypes[14] = typeof(TileInfoBase);
        knownTypes[15] = typeof(ShapeInfoBase);
        knownTypes[16] = typeof(ShapeInfoListBase);
        knownTypes[17] = typeof(ConstructionInfoListBase);
        knownTypes[18] = typeof(ConstructInfoBase);
        knownTypes[19] = typeof(PatternInventoryInfoList);
        knownTypes[20] = typeof(InventoryInfoList);
        knownTypes[21] = typeof(HintShapes);
        knownTypes[22] = typeof(SerializableVector3);
        knownTypes[23] = typeof(SerializableQuat);
        knownTypes[24] = typeof(ClusterInventoryInfo);
        knownTypes[25] = typeof(ClusterInventoryInfoList);
        knownTypes[26] = typeof(PlanetInfo);
        knownTypes[27] = typeof(ShapeInfo02);
        knownTypes[28] = typeof(TileCoverInfo01);
        knownTypes[29] = typeof(PatternInventoryInfo);
        knownTypes[30] = typeof(InventoryInfo);
    }
}
