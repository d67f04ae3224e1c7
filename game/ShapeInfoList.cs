/*
 * Holds ShapeInfo and ShapeInfo01 records in one list; ShapeInfo02 is no ShapeInfoBase, so it
 * cannot go in.
 */
using System.Collections.Generic;

public class ShapeInfoList : ShapeInfoListBase {
	public List<ShapeInfoBase> infos;
}
