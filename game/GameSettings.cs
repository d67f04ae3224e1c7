/*
 * Holds per-platform remote sync base addresses as mutable static fields.
 */
using UnityEngine;

public class GameSettings {
    public static string remoteSyncURL_iOS = "http://cdn.example/SummitX/remotesync/";
    public static string remoteSyncURL_Android = "http://cdn.example/SummitX/remotesync/";
}
