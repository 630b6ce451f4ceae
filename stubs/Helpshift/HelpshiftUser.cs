// Stand-in for Helpshift.HelpshiftUser and its Builder (support service's Unity SDK): the user the
// game logs in to support with.
namespace Helpshift
{
	public class HelpshiftUser
	{
		string identifier, email, name;

		public override string ToString()
		{
			return "identifier=" + identifier + " email=" + email + " name=" + name;
		}

		public class Builder
		{
			readonly HelpshiftUser user = new HelpshiftUser();

			public Builder(string identifier, string email)
			{
				user.identifier = identifier;
				user.email = email;
			}

			public Builder setName(string name)
			{
				user.name = name;
				return this;
			}

			public HelpshiftUser build()
			{
				return user;
			}
		}
	}
}
