/*
 * When a collider tagged "cam" enters the trigger, reports the pickup, plays "fuel", counts the
 * target and oil, then destroys itself.
 */
using UnityEngine;

public class TargetOil : MonoBehaviour {
	public int ScoreNumber = 1;
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals ("cam")) {
			GenerateRessources.Instance.ValidateNewGeneratedZonesOIL (gameObject.transform);
			SoundController.Instance.Play ("fuel");

			MainController.GetInstance ().addTargetOIL ();

			MainController.GetInstance ().OIL.AddOilValue ();

			Destroy (gameObject);
		} 
	}
}
