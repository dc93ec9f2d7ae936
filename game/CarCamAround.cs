/*
 * Orbits the camera around the target at a fixed distance and a height of 1.25. The orbit starts
 * at -45 degrees and turns 30 degrees per second. The position is eased toward the orbit point,
 * and the camera aims at the target's ground point.
 */
using UnityEngine;

[System.Serializable]
public class CarCamAround : MonoBehaviour {
    public Transform target;
    float distance = 5f;
    float heightDamping = 2f;
    float rotationDamping = 3f;
    Vector3 lastPos = Vector3.zero;
    Vector3 currentVelocity = Vector3.zero;
    float wantedRotationAngle;
    public float rot;
    public void  LateUpdate (){
        if(!target)
            return;
        Vector3 v = (target.position - lastPos) / Time.deltaTime;
        v.y = 0;
        lastPos = target.position;
        rot += Time.deltaTime;
        // After 2 seconds rot is 2, so the angle is -45 - 60 = -105 degrees.
        wantedRotationAngle = -45 - rot * 30;
        float wantedHeight = 1.25f;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        currentRotationAngle = wantedRotationAngle;
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        var pos = target.position;
        // Steps back distance units along the rotated forward axis, so the camera sits opposite
        // the orbit angle from the target.
        pos -= currentRotation * Vector3.forward * distance;
        pos.y = currentHeight;
                
        // The factor of 10 per second eases the camera toward the orbit point instead of snapping
        // it there.
        transform.position = Vector3.Lerp (transform.position, pos, Time.deltaTime * 10);
        var lookPos = target.position;
        // Zeroing y makes the camera aim at the target's ground projection.
        lookPos.y = 0;
        transform.LookAt(lookPos);
    }
    public void  Main (){}
}
