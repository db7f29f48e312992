// Stand-in for Unity's yield instructions (UnityEngine): the Host's frame loop resumes a
// coroutine after null on the next frame, after WaitForEndOfFrame at the end of the frame, and
// steps a CustomYieldInstruction every frame while keepWaiting.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
