/*
 * Routes a named api call, with untyped arguments, to whatever the method identifier resolves to.
 */
namespace Helpshift
{
	public interface IWorkerMethodDispatcher
	{
		
		
		
		
		
		void resolveAndCallApi(string methodIdentifier, string api, object[] args);
	}
}
