/*
 * Asset storing a revision number and a date value; the static instance field starts null.
 */
using UnityEngine;


public class RemoteSyncVersion : ScriptableObject
{
    public int svnRevision;
    public double oaDate;

    static public RemoteSyncVersion instance = null;
}
