/*
 * Attaches to a game object; its Start and Update bodies are empty.
 */
using UnityEngine;

public class ChallengePanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
