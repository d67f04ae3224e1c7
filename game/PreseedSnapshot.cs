/*
 * Serializable class with no fields, so an instance stores no data of its own.
 */
using System;

[Serializable]
public class PreseedSnapshot {
}
