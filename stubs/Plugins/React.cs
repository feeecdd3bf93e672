// Stand-in for React (behaviour trees): the result a tree node's coroutine yields.
namespace React
{
    public enum NodeResult { Success, Failure, Continue }
}
