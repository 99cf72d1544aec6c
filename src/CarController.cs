using Brasavik.Game.Shared;
using UnityEngine;

namespace ValreVik
{
    public class CarController : MonoBehaviour
    {
        public GameObject LightTruck;
        public GameObject actualBody;
        public RANDOType thisRANDOType;
        public float maxSpeed = 20;
        public float maxSteerAngle = 60;

        /// <summary>
        /// Signed: negative while backing up.
        /// </summary>
        public float CurrentSpeed { get; private set; }

        /// <summary>
        /// Called each physics step with steering and acceleration from -1 to 1.
        /// </summary>
        public void Move(float steering, float accel)
        {
            CurrentSpeed = accel * maxSpeed;
            // The car turns only while it rolls, and the other way round when it backs up.
            transform.Rotate(new Vector3(0, steering * maxSteerAngle * accel * Time.deltaTime, 0));
            transform.position += transform.forward * CurrentSpeed * Time.deltaTime;
        }
    }
}
