/*
 * Keeps session-wide state in static fields that any script can read or overwrite: the loaded
 * Save, a timestamp, the starter hero, user and authenticated names, an authentication flag and
 * two settings. The properties are bare get/set wrappers with no checks, so the reference fields
 * stay null until some caller assigns them.
 */
using Unity.Services.CloudSave.Models;
using UnityEngine;

public static class DataStorage
{
    static Save _save = null;
        public static Save Save { get => _save; set => _save = value; }

    static double _timeStamp = 0;
        public static double TimeStamp { get => _timeStamp; set => _timeStamp = value; }
    
    static Hero _starterHero = null;
        public static Hero StarterHero { get => _starterHero; set => _starterHero = value; }
    
    static string _username = null;
        public static string Username { get => _username; set => _username = value; }

    static PlayerProfile _playerProfile = null;
        public static PlayerProfile PlayerProfile { get => _playerProfile; set => _playerProfile = value; }

    static string _authenticatedName = null;
        public static string AuthenticatedName { get => _authenticatedName; set => _authenticatedName = value; }

    static bool _authenticated = false;
        public static bool Authenticated { get => _authenticated; set => _authenticated = value; }

    /// <summary>
    /// These two are auto-properties, so they read false and 0 until something sets them.
    /// </summary>
    public static bool SkipOfflineTime { get; set; }
    public static float Volume { get; set; }
}
