/*
 * A marker attribute with no data and no declared usage restrictions.
 */
using System;

public class LocalizeMe : System.Attribute {
	public LocalizeMe(){}
}
