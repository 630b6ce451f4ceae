/*
 * Displays one news entry in a list and opens the news popup when it is clicked.
 */
using UnityEngine;

public class NewsViewItem : MonoBehaviour
{
	//LocalVar
    [SerializeField] GameObject videoIcon = null; 
    [SerializeField] GameObject redAlert= null; 

	[SerializeField] UILabel HeadLabel = null; 
	[SerializeField] UILabel contentLabel = null;

	NewsInfoController newsinfocontroller = null; 

	private string title ; 
	private string content ;
	private bool isVideo ;
	private bool isRead = true; 

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Expects title, content, a video flag, a read flag and a NewsInfoController, in that order.
	/// Each flag is parsed as an integer, where 1 means true.
	/// </summary>
	public void SetUpNews(object[] setObj)
	{
		title = setObj[0].ToString() ; 
		content = setObj[1].ToString() ;
		isVideo = int.Parse(setObj[2].ToString()) == 1 ?  true : false;
		isRead = int.Parse(setObj[3].ToString()) == 1 ?  true : false; 

		newsinfocontroller = setObj[4] as NewsInfoController ; 

		videoIcon.SetActive(false); 
		if (isVideo) 
		{
			videoIcon.SetActive(true);
		}

		redAlert.SetActive(true); 
		if (isRead)
		{
			redAlert.SetActive(false);
		}

		HeadLabel.text = title;
		contentLabel.text = content;
	}

   


	/// <summary>
	/// Sets a SecurePrefs flag, clears the unread marker and hands the title to the controller
	/// before opening the popup.
	/// </summary>
	void OnClick()
	{
        SecurePrefs.SetInt("worldchampionship2015", 1);
		redAlert.SetActive(false); 
		newsinfocontroller.header = title ; 

		Singleton<Menu>.Instance.TransitionKeys("NewsInfoPopUp", TransitionState.In, null);
    }
}
