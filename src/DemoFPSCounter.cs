/*
 * Tracks frames per second from the last frame's length; a 0.02 s frame gives 50.
 */
using UnityEngine;

public class DemoFPSCounter : MonoBehaviour
{
    public static DemoFPSCounter Instance;
    public float fps = 60;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        fps = 1f / Time.deltaTime;
    }
}
