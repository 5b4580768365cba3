using System;

/// <summary>
/// The signed-in account's profile; sign-in is not available here, so DataStorage never holds one
/// </summary>
[Serializable]
public class PlayerProfile
{
}
