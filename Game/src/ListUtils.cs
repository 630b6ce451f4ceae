/*
 * Extension methods that turn a parsed list of dictionaries into typed entries, appending one
 * entry per dictionary to the list they extend and returning that same list so calls can chain.
 */
using System.Collections.Generic;


	public static class ListUtils
	{
		public static List<RankList> RankListExt ( this List<RankList> thisList, List<object> list)
		{
			// Each element must be a Dictionary<string, object>; any other element type makes the
			// foreach cast throw.
			foreach ( Dictionary<string, object> dict in list)
			{
				thisList.Add(new RankList(dict));
			}
			
			return thisList;
		}
		
		public static List<InvitableFriends> InvitableFriendsExt ( this List<InvitableFriends> thisList, List<object> list)
		{
			foreach ( Dictionary<string, object> dict in list)
			{
				thisList.Add(new InvitableFriends(dict));
			}
			
			return thisList;
		}

        public static List<DivisionListEntry> DivisionListExt(this List<DivisionListEntry> thisList, List<object> list)
        {
            foreach (Dictionary<string, object> dict in list)
            {
                thisList.Add(new DivisionListEntry(dict));
            }

            return thisList;
        }
    }
