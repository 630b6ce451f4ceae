/*
 * Declares a component whose OnEnable handler contains no code.
 */
using UnityEngine;

public class HideHelp : MonoBehaviour {

	void OnEnable () {
	}
}
