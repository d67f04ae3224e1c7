namespace userData {
	public class UserInfo : ProtoBuf.IExtensible {
		public string email;
		public string planetName;

		// Unknown fields met on reading, written back on saving.
		private ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
			return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
