// Stand-in for the outside GoCartMonad library, which no package registry serves here.
// GAnalytics only names the type Maybe<T> in a contract and calls none of its members.
namespace GoCartMonad
{
	public class Maybe<T>
	{
	}
}
