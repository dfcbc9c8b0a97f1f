using System;

namespace UIFace
{
    /// <summary>
    /// What the shell's player can do, as the shell sends it with PlayerStart.
    /// </summary>
    [Flags]
    public enum PlayerCapacity
    {
        None = 0,
        PlayCapacityHasContinue = 1
    }
}
