using UnityEngine;

public class PoolObj : MonoBehaviour
{
    public static PoolObj inst;
    public GameObject template;
    public int size = 20;
    private GOStack stack;

    private void Awake()
    {
        inst = this;
    }

    public void StartPool()
    {
        if (stack == null)
            stack = new GOStack(gameObject, template, size);
    }

    /// <summary>
    /// Returns every pooled object; a reset before the first game has nothing to return.
    /// </summary>
    public void Destroy()
    {
        if (stack != null)
            stack.Reset();
    }
}
