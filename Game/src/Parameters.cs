/*
 * Inspector-set holder for one string, int, float, bool and object reference.
 */
using UnityEngine;

public class Parameters : MonoBehaviour {

	public string _string;
	public int _int;
	public float _float;
	public bool _boolean;
	public Object _gameObject;
}
