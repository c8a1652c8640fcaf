using UnityEngine;

/// <summary>
/// Pathfinder types
/// </summary>
public enum PathfinderType
{
    /// <summary>
    /// Unity stores enum fields by number, so reordering changes saved selections.
    /// </summary>
    GridBased,
    WaypointBased
}
