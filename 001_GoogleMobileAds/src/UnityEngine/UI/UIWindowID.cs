/*
 * Identifiers for UI windows, with None and Custom beside named ones.
 */
using UnityEngine.UI.Tweens;

namespace UnityEngine.UI
{
    public enum UIWindowID
    {
        None,
        Custom,
        Character,
        Spellbook,
        Settings,
        GameMenu
    }
}
