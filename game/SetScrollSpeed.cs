/*
 * Advances a timer by speed per second, reversed when flipDirection is set, and passes it each
 * frame to the material's _EnvTimer property.
 */
using UnityEngine;

[System.Serializable]
public class SetScrollSpeed : MonoBehaviour {
    public bool flipDirection;
    public float speed;
	
	private float timer;
	
	// Update is called once per frame
	public void Update () {
		timer += !flipDirection ? Time.deltaTime * speed : Time.deltaTime * -speed;
		renderer.material.SetFloat("_EnvTimer", timer);
	}
	
	public void  Main (){}
}
