/*
 * Stores building definitions as a list in a Unity asset that can be created from the editor's
 * Create menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BuildingDB", menuName = "Elveria/Buildings/BuildingDB")]
public partial class BuildingDB : ScriptableObject
{
    public List<BuildingDef> defs = new();
}
