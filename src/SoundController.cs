/// <summary>
/// The callers' way into SoundManager, which plays sounds by object name; a third argument of 1
/// restarts a sound that is already playing.
/// </summary>
public class SoundController
{
    public static readonly SoundController Instance = new SoundController();

    public void Play(string name, bool loop = false, int restartIfPlaying = 1)
    {
        SoundManager.Play(name, loop, restartIfPlaying == 1);
    }

    public void Stopall()
    {
        SoundManager.StopAll();
    }
}
