/*
 * Tween target contract: applies percentage steps, reports duration and easing, validates target,
 * finishes.
 */
namespace UnityEngine.UI.Tweens
{
    internal interface ITweenValue
    {
        void TweenValue(float floatPercentage);

        bool ignoreTimeScale { get; }

        float duration { get; }

        TweenEasing easing { get; }

        bool ValidTarget();

        void Finished();
    }
}
