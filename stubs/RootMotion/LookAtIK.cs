// Plain stand-in for the RootMotion FinalIK library: keeps the values the scripts set and solves nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();
    }

    public class IKSolverLookAt
    {
        public Transform target;
        public float IKPositionWeight;
        public LookAtBone head = new LookAtBone();
    }

    public class LookAtBone
    {
        public Transform transform;
    }
}
