/*
 * Groups the drive-control and screen-state enums as types nested in Enums.
 */
namespace Brasavik.Game.UI
{
    public class Enums
    {
        public enum DriveType { Wheel, Acc, Arrows }

        public enum ScreenState { StartScreen, ChooseScreen, GameScreen }
    }
}
