/*
 * Holds only a public Text reference, filled in by the scene setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScanTarget : MonoBehaviour
{
    public Text ActualCount;
}
