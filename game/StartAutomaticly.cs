/*
 * Loads a named scene after a set delay once this object starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class StartAutomaticly : MonoBehaviour {
	
	[SerializeField]
	private string _sceneToLoad ="MainMenu";
	[SerializeField]
	private float _waitTime = 2;
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so waiting doesn't block frames.
	/// </summary>
	IEnumerator Start()
	{
		yield return new WaitForSeconds(_waitTime);
		Application.LoadLevel(_sceneToLoad);
	}
}
