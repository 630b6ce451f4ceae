using UnityEngine;
using System.Collections;

public class PauseController : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] pauseObjs;
	[SerializeField]
	private GameObject confirmObj;
	private bool isAnimating;
	[SerializeField]
	private BoxCollider2D[] buttonsCollider;
	[SerializeField]
	private GameObject postObj;
	[SerializeField]
	private PostGameController postgamecontroller;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void EnableBoxCollider(){
		for (int i=0; i<buttonsCollider.Length; i++){
			if(isAnimating){
				buttonsCollider[i].enabled = false;
				
                } else {
				buttonsCollider[i].enabled = true;
                }
		}
	}
	
	public void ShowPostGame(){
		GameSceneSelection.normalEnd = false;
		if(postgamecontroller){
			postgamecontroller.isQuit = true;
		}
		postObj.SetActive(true);
		GameSoundAndMusicManager.PlaySFX(GameSFX.fanfare);
	}
	
	public void AnimatePauseObj(bool isExit){
		if (isAnimating){
			return;
		}
		isAnimating = true;
		EnableBoxCollider();
		StartCoroutine(delayAnimatePauseObj(isExit));
	}
	
	IEnumerator delayAnimatePauseObj(bool isExit){
		if(isExit){
			for (int i=0; i<pauseObjs.Length; i++){
				TweenPosition.Begin(pauseObjs[i], 0.2f, new Vector3(-2000, 0, 0));
				yield return new WaitForSeconds(0.2f);
			}
			confirmObj.SetActive(true);		
			TweenPosition.Begin(confirmObj, 0.3f, new Vector3(0, 0, 0));
				} else {
			TweenPosition.Begin(confirmObj, 0.3f, new Vector3(2000, 0, 0));
			for (int i=pauseObjs.Length-1; i>=0; i--){
				yield return new WaitForSeconds(0.2f);
				TweenPosition.Begin(pauseObjs[i], 0.2f, new Vector3(0, 0, 0));
			}
			confirmObj.SetActive(false);
		}
		isAnimating = false;	
		EnableBoxCollider();		
	}	
	
	public void ShowCameraScreen(){
		#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8 && !UNITY_EDITOR
		Singleton<Menu>.Instance.TransitionKeys("CameraScreen", TransitionState.In);
		#endif
	}
	
	public void HideCameraScreen(){
		#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8 && !UNITY_EDITOR
		Singleton<Menu>.Instance.TransitionKeys("CameraScreen", TransitionState.Out);
		#endif
	}
	
}
