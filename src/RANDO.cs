using System;

namespace Brasavik.Game.Shared
{
    /// <summary>
    /// A car's reward type; GlobalObserver tells what a target pays a car of that type.
    /// </summary>
    public enum RANDOType { Small, Medium, Large, Huge }

    [Serializable]
    public class RANDO
    {
        public RANDOType type;
        public int Revard;
    }
}
