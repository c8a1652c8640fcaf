/*
 * An easing enumeration whose only member is Linear.
 */
namespace UnityEngine.UI.Tweens
{
    public enum TweenEasing
    {
        Linear
    }
}
