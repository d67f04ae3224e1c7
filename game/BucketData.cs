using System;
using UnityEngine;

//test serializing to a scriptableobject
[Serializable]
public class BucketData
{
    [DefaultNameField]
    public string Name;
    public int[] buckets;
    /// <summary>
    /// Serialization needs a parameterless constructor.
    /// </summary>
    public BucketData()
    {
    }
}
