/*
 * Logs when this object becomes visible or invisible to any camera, and passes Return on to the
 * linked TrafficCarBehaviour.
 */
using UnityEngine;

namespace VELVADOR {
	public class TrafficAgentHelper : MonoBehaviour {
		public TrafficCarBehaviour Agent;
		float returnSpeed = 1;

		void OnWillRenderObject() {
			if(Camera.current.name == "_GameCamera") {

			}
		}

		void OnBecameVisible() {
			Debug.Log("OnBecameVisible: " + gameObject);
		}

		void OnBecameInvisible() {
			Debug.Log("OnBecameInvisible: " + gameObject);
		}

		void Return(){
			Agent.Return();
		}
	}
}
