// Stand-in for the result interfaces of the sign-in service's Unity SDK (Facebook.Unity): every
// answer carries the raw JSON text and an error text (null when the call succeeded).
namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppRequestResult : IResult
	{
	}

	class Result : ILoginResult, IGraphResult, IAppRequestResult
	{
		public string Error { get; private set; }
		public string RawResult { get; private set; }

		public Result(string rawResult, string error)
		{
			RawResult = rawResult;
			Error = error;
		}

		public override string ToString()
		{
			return Error ?? RawResult;
		}
	}
}
