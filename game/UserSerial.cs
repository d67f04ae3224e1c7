/// <summary>
/// Serializes and deserializes UserInfo as protocol buffer messages through a protobuf-net type
/// model. GetKeyImpl maps a type to its index in knownTypes, and Serialize and Deserialize route
/// key 0 to Write and Read. Write emits email as field 1 and planetName as field 2, then any kept
/// unknown fields. Read loops over field headers, creates the object on first need and keeps
/// unknown fields.
/// </summary>
public sealed class  UserSerial : ProtoBuf.Meta.TypeModel
{

	private readonly global::System.Type[] knownTypes;
	public UserSerial() {
		this.knownTypes = new global::System.Type[] {
			typeof(global::userData.UserInfo)
		};
	}


	private static void Write(global::userData.UserInfo userInfo, ProtoBuf.ProtoWriter writer) {
		// Only the exact UserInfo type passes, because only its two fields are written.
		if((object) userInfo.GetType() != (object) typeof(global::userData.UserInfo)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::userData.UserInfo), userInfo.GetType());
		string email = userInfo.email;
		if(email != null)
		{
			// Empty strings are skipped like null, so a reader leaves that field unset.
			if(email != "")
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(email, writer);
			}
		}
		string planetName = userInfo.planetName;
		if(planetName != null)
		{
			if(planetName != "")
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(planetName, writer);
			}
		}
		// Fields read earlier but unknown here are written back, so they survive a round trip.
		ProtoBuf.ProtoWriter.AppendExtensionData(userInfo, writer);
	}
	private static global::userData.UserInfo Read(global::userData.UserInfo userInfo, ProtoBuf.ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0)
		{
			switch(field) {
			case 1:
				if(userInfo == null) {
					ProtoBuf.ProtoReader.NoteObject(userInfo = new global::userData.UserInfo(), reader);
				}
				string email = reader.ReadString();
				if(email != null) userInfo.email = email;
				break;
			case 2:
				if(userInfo == null) {
					ProtoBuf.ProtoReader.NoteObject(userInfo = new global::userData.UserInfo(), reader);
				}
				string planetName = reader.ReadString();
				if(planetName != null) userInfo.planetName = planetName;
				break;
			default:
				if(userInfo == null) {
					ProtoBuf.ProtoReader.NoteObject(userInfo = new global::userData.UserInfo(), reader);
				}
				reader.AppendExtensionData(userInfo);
				break;
			}
		}
		// A message with no fields still yields a new UserInfo rather than null.
		if(userInfo == null) {
			ProtoBuf.ProtoReader.NoteObject(userInfo = new global::userData.UserInfo(), reader);
		}
		return userInfo;
	}
	/// <summary>
	/// IndexOf returns -1 for any type not in knownTypes.
	/// </summary>
	protected override int  GetKeyImpl(global::System.Type type) {return ((global::System.Collections.IList) this.knownTypes).IndexOf(type);}
	protected override void  Serialize(int key,object value,ProtoBuf.ProtoWriter writer) {switch(key) {
		case 0:	UserSerial.Write( (global::userData.UserInfo) value, writer); break;
	}}
	protected override object Deserialize(int key,object value,ProtoBuf.ProtoReader reader) {switch(key) {
		case 0:	return UserSerial.Read( (global::userData.UserInfo) value, reader);
		default:	return null;
	}}
}
