using UnityEngine;

/// <summary>
/// Spawns targets and fuel cans around the spot where the last one was picked up.
/// </summary>
public class GenerateRessources : MonoBehaviour
{
    public static GenerateRessources Instance;
    private Vector3 zone, zoneOIL;

    private void Awake()
    {
        Instance = this;
        zone = zoneOIL = transform.position;
    }

    public GameObject Generate(GameObject prefab)
    {
        return Spawn(prefab, zone);
    }

    public GameObject GenerateOIL(GameObject prefab)
    {
        return Spawn(prefab, zoneOIL);
    }

    public void ValidateNewGeneratedZones(Transform picked)
    {
        zone = picked.position;
    }

    public void ValidateNewGeneratedZonesOIL(Transform picked)
    {
        zoneOIL = picked.position;
    }

    private GameObject Spawn(GameObject prefab, Vector3 around)
    {
        // MainController's limits are the range of distances from the zone.
        float distance = Random.Range(MainController.instance.positionMinLimit, MainController.instance.positionLimit);
        Vector3 offset = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward * distance;
        return Instantiate(prefab, around + offset, prefab.transform.rotation);
    }
}
