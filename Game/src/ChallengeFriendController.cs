using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Challenge-a-friend panel after a race: lists the friends that can be challenged with the score
/// to beat. Picking a row (ChallengeFriendItem.OnPick) copies the opponent into
/// OpponentPorperties and prefabIndex; the other rows then drop their outline through
/// updateOutline. SendChallenge sends the challenge.
/// </summary>
public class ChallengeFriendController : MonoBehaviour {
	public delegate void UpdateOutline(int indexPrefab);
	public static event UpdateOutline updateOutline;

	public class OpponentProperties {
		public int circuitId;
		public int oppenentUserId;
		public int score;
		public string name;
	}

	[SerializeField]
	private GameObject friendPrefab;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UILabel circuitLabel;

	public OpponentProperties OpponentPorperties = new OpponentProperties();
	public int prefabIndex = -1;

	private int outlinedIndex = -1;
	private List<GameObject> rows = new List<GameObject>();

	void Update() {
		if (prefabIndex != outlinedIndex) {
			outlinedIndex = prefabIndex;
			if (updateOutline != null) {
				updateOutline(prefabIndex);
			}
		}
	}

	/// <summary>
	/// Rebuilds the rows from the server's challenge friend list, each offering the given score.
	/// </summary>
	public void OpenChallenge(int score, string circuitName) {
		circuitLabel.text = circuitName;
		prefabIndex = -1;
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.GetChallengeFriendsList(() => {
			ClearRows();
			List<MenuFriendsList> friends = Singleton<SocialFeats>.Instance.challengeFriendsList;
			for (int i = 0; i < friends.Count; i++) {
				GameObject row = NGUITools.AddChild(grid.gameObject, friendPrefab);
				row.GetComponent<ChallengeFriendItem>().SetChallengeFriend(new object[] { friends[i], this, i, score });
				rows.Add(row);
			}
			grid.Reposition();
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		}, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
	}

	/// <summary>
	/// Does nothing until a friend is picked.
	/// </summary>
	public void SendChallenge() {
		if (prefabIndex == -1) {
			return;
		}
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.ChallengeFriend(OpponentPorperties.circuitId, OpponentPorperties.oppenentUserId, OpponentPorperties.score, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
			Singleton<Menu>.Instance.TransitionKeys("ChallengeFriend", TransitionState.Out);
		}, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
	}

	private void ClearRows() {
		for (int i = 0; i < rows.Count; i++) {
			Destroy(rows[i]);
		}
		rows.Clear();
	}
}
