/// <summary>
/// Kind of an inbox message, numbered as the server's message_type_id (SocialFeats maps the ids
/// one by one; ids without a kind read as Normal).
/// </summary>
public enum InboxMessageType
{
	Normal = 1,
	ChallengeInvitation = 2,
	ChallengeRejected = 3,
	ChallengeAccepted = 4,
	Reward = 5,
	Leaderboard = 6,
	TournamentReward = 7,
	ChallengeFinished = 9,
	FWCSeason = 10,
	FWCRound = 11,
	HackerNotification = 14,
	DivisionPromotion = 15,
	DivisionRelegation = 16,
	BikesOnSale = 17,
	PaddockClubJoin = 20,
	Generic = 25
}
