/*
 * These attributes tag members with a required file extension or a required type. GetRequiredTypes
 * reads a field's RequireType attributes through reflection and collects the types they name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public class RequireExtension : System.Attribute { 
	public string extension;
	public RequireExtension(string extensionIn){
		this.extension = extensionIn;
	}
}

public class RequireType : System.Attribute {
	public Type type;

	public RequireType(Type t)
	{
		type = t;
	}

	public static List<Type> GetRequiredTypes(FieldInfo field){
		List<Type> types = new List<Type>();
		
		Attribute[] attributes = Attribute.GetCustomAttributes(field, true);

		for(int i = 0; i < attributes.Length; i++){
			if(attributes[i] is RequireType){
				RequireType meta = (RequireType)attributes[i];

				types.Add(meta.type);
			}
		}

		// The list is empty rather than null when the field has no RequireType attribute.
		return types;
	}
}
