using System;

[Serializable]
public class CategoryBucketData {
}
