/*
 * A marker attribute with no data, allowed once per field or property.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property,
                   AllowMultiple = false)]
 public class DefaultNameField : System.Attribute {
	public DefaultNameField(){}
}
