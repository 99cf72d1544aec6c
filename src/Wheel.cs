/*
 * A UI steering wheel that follows the pointer's angle around the image, clamped to ±180 degrees,
 * and snaps back to zero on release. GetRotation returns the angle divided by 5; GetRotationNorm
 * returns it in the range -1 to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Wheel : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler{
    private Image bgImg;
    private float startRot;
    private float lastAngle;
    private float currentAngle;
    void Start()
    {
        bgImg = GetComponent<Image>();
    }
    public void OnPointerDown(PointerEventData pos){
        startRot = angleBetweenPoints(bgImg.transform.position, pos.position);
        OnDrag(pos);
    }
    public void OnPointerUp(PointerEventData pos) {
        bgImg.transform.rotation = Quaternion.identity;
        lastAngle= 0;
        currentAngle = 0;
    }
    public void OnDrag(PointerEventData pos){ // rotate on
        Vector2 point;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, pos.position, pos.pressEventCamera, out point))
        {
            float pivotRot = angleBetweenPoints(bgImg.transform.position, pos.position);
            float dif = pivotRot - startRot;
            // DeltaAngle wraps across 0/360: lastAngle 350 and dif 10 adds -20. The image gets
            // -currentAngle, so it turns the way the finger moves.
            currentAngle += Mathf.DeltaAngle(dif, lastAngle);
            currentAngle = Mathf.Clamp(currentAngle, -180, 180);
            bgImg.transform.rotation = Quaternion.Euler(0, 0, -currentAngle);
            lastAngle = dif;
        }
    }
    /// <summary>
    /// Returns 0 to 360 degrees counterclockwise from +x; a point straight below gives 270, because
    /// the cross z is positive for negative y.
    /// </summary>
    private float angleBetweenPoints(Vector2 position1, Vector2 position2){
        Vector2 difference = position2 - position1;
        float angle = Vector2.Angle(difference, Vector2.right);
        if (Vector3.Cross(difference, Vector2.right).z > 0)
            angle = 360 - angle;
        return angle;
    }

    public float GetRotation()
    {
        return currentAngle / 5;
    }
    public float GetRotationNorm()
    {
        return currentAngle / 180;
    }
}
