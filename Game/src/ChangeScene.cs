using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    [SerializeField]
    string SceneName;

    public void SetUpNextScene()
    {
        // The "Game" scene needs at least one ticket: with 0 tickets, 0-1 = -1 < 0, so nothing
        // happens.
        if(SceneName == "Game" && Player.Instance.PlayerRaceTickets-1 < 0)
        {
            return;
        }
        Game.Instance.SceneName = SceneName;
        Menu.Instance.TransitionKeys("ReloadScreen", TransitionState.In, null);
    }
}
