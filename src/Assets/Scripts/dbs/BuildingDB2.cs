using UnityEngine;

public class BuildingDB2
{
}
