using UnityEngine;

/// <summary>
/// Weapon types
/// </summary>
public enum WeaponType
{
    Projectile,
    Raycast,
    Beam
}

/// <summary>
/// Bullet hole decalling types that are possible
/// </summary>
public enum BulletHoleSystem
{
    /// <summary>
    /// Selects what picks the bullet hole decal: the hit object's tag, material or physic material.
    /// </summary>
    Tag,
    Material,
    Physic_Material
}

/// <summary>
/// Firing modes
/// </summary>
public enum Auto
{
    Full,
    Semi
}

/// <summary>
/// Damage types
/// </summary>
public enum DamageType
{
    Direct,
    Explosion
}

/// <summary>
/// Projectile types
/// </summary>
public enum ProjectileType
{
    Standard,
    Seeker,
    ClusterBomb
}
