using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// What to do if the tween group is disabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, the default for an unset field.
        /// </summary>
        DoNothing,
        EnableThenPlay,
    }

    /// <summary>
    /// Tween group's behaviour when it finishes.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Signs match Direction: -1 is reverse, 1 is forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    };

    /// <summary>
    /// Tween playback direction.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Same sign convention as DisableCondition, so the two can be compared directly.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
