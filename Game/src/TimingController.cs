/*
 * Pops a timing label in from below, keeps it up for about 3.5 seconds and slides it back down,
 * with a colour picked by index.
 */
using UnityEngine;
using System.Collections;

public class TimingController : MonoBehaviour {

	[SerializeField]
	private GameObject go;

	[SerializeField]
	private UISprite[] sprite;

	[SerializeField]
	private Color[] color;

	[SerializeField]
	private UILabel label;

	private UIWidget widget;

	private Vector3 origPos, newPos;

	// Use this for initialization
	void Start () {
		// Both positions keep the starting x and z; the hidden position is y -500 and the shown
		// position is y 0. entranceTiming relies on Start having set them.
		origPos = go.transform.localPosition;
		origPos.y = -500;
		newPos = go.transform.localPosition;
		newPos.y = 0;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
	}

	public void changeTimingColor(int index)
	{
		// Out-of-range indexes fall back to the first colour. For example, with 3 colours, index 5
		// uses color[0].
		if(index > (color.Length-1))
			index = 0;

		label.color = color[index];
	}

	public void entranceTiming()
	{
		go.SetActive(true);
		if (!widget) {
			widget = go.GetComponent<UIWidget>();
		}
		if (widget) {
			widget.alpha = 1f;
		}
		go.transform.localPosition = origPos;
		TweenPosition tp = TweenPosition.Begin(go,0.1f,newPos);
		tp.delay = 0;
		StartCoroutine(delaypos());
	}
	
	IEnumerator delaypos()
	{
		yield return new WaitForSeconds(0.1f);
		// Replaces the entry tween on the same object: after a 3.5 s delay, it slides back down in
		// 0.1 s.
		TweenPosition tp = TweenPosition.Begin(go,0.1f,origPos);
		tp.delay = 3.5f;
	}


	public void exitTiming()
	{
		// Zero duration sends the object back to the hidden position without easing.
		TweenPosition tp = TweenPosition.Begin(go,0f,origPos);
		tp.delay = 0;
	}

}
