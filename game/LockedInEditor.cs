/*
 * Declares a data-less marker attribute for classes, constructors, fields, methods and properties,
 * allowed more than once per target.
 */
using System;

[AttributeUsage(
    AttributeTargets.Class //classes
    | AttributeTargets.Constructor //constructors
    | AttributeTargets.Field //fields
    | AttributeTargets.Method //methods
    | AttributeTargets.Property //properties
    , AllowMultiple = true
)]
public class LockedInEditor : System.Attribute {
    public LockedInEditor() { }
}
