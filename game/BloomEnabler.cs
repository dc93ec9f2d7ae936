/*
 * At start, turns on HDR for the camera tagged MainCamera and enables the attached FastBloom, but
 * only when the graphics shader level is at least 30.
 */
using UnityEngine;

[System.Serializable]
public class BloomEnabler : MonoBehaviour {
	public FastBloom fastBloom;
	public Camera gameCamera;

	public void Start () {
		fastBloom = (FastBloom)GetComponent(typeof(FastBloom));
		
		gameCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		
		if (SystemInfo.graphicsShaderLevel >= 30) {
			gameCamera.hdr = true;
			fastBloom.enabled = true;
		}
	}
	
	public void Update () {	
	}
	
	public void Main (){}
}
