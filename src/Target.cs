/*
 * A collectible that reacts when a collider tagged "cam" enters its trigger. It updates generated
 * zones, plays two sounds, adds the car type's reward to money, then counts and saves the
 * collected target and destroys itself. Poles ignore triggers.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    public int ScoreNumber = 1;
    public bool isPole;

    void OnCollisionEnter(Collision col)
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if(isPole)
        {
            return;
        }

        if (col.gameObject.tag.Equals("cam"))
        {
            GenerateRessources.Instance.ValidateNewGeneratedZones(transform);

            SoundController.Instance.Play("coin_add", false, 1);
            SoundController.Instance.Play("item", false, 1);

            GlobalStats.MoneyValue += GlobalObserver.inst.GetRANDO(MainController.instance.car.thisRANDOType).Revard;

            MainController.GetInstance().countTargets++;
            MainController.GetInstance().addTarget();

            // Saved after the increment, so the stored total includes this target.
            PlayerPrefs.SetInt("alltarget", MainController.GetInstance().countTargets);
            Destroy(gameObject);
        }
    }
}
