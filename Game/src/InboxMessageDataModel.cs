/// <summary>
/// Holds the older numbering of inbox message kinds, which InboxItemView compares with a message's
/// kind number.
/// </summary>
public class InboxMessageDataModel
{
	public enum MESSAGETYPE
	{
		system_messages,
		map_sent
	}
}
