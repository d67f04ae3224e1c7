using System;

[Serializable]
public class AutobuildData {
}
