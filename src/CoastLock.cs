using System;

namespace Brasavik.Game.Shared
{
    /// <summary>
    /// A truck's price class; GlobalObserver tells what it costs to unlock.
    /// </summary>
    public enum CoastLockType { Free, Cheap, Middle, Expensive }

    [Serializable]
    public class CoastLock
    {
        public CoastLockType type;
        public int value;
    }
}
