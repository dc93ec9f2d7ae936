/*
 * Spins the object by speed degrees per second, after a random starting turn of up to one full
 * speed step.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {
    public Vector3 speed;
	public void Start (){
        transform.Rotate(speed * Random.Range(0, 1f));
    }
    public void Update () {
        transform.Rotate (speed * Time.deltaTime);
    }
    public void Main () {}
}
