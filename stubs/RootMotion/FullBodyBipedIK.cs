// Plain stand-in for the RootMotion FinalIK library: keeps the values the scripts set and solves nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot }

    public class IKEffector
    {
        public Transform target;
        public float positionWeight, rotationWeight;
    }

    public class FBIKChain
    {
        public float pull = 1, reach, push, pushParent;
    }

    public class IKMappingHead
    {
        public float maintainRotationWeight;
    }

    public class IKSolverFullBodyBiped
    {
        public int iterations = 4;
        public IKMappingHead headMapping = new IKMappingHead();
        public IKEffector[] effectors = new IKEffector[9];
        public FBIKChain[] chain = new FBIKChain[5];

        public IKSolverFullBodyBiped()
        {
            for (int i = 0; i < effectors.Length; i++) effectors[i] = new IKEffector();
            for (int i = 0; i < chain.Length; i++) chain[i] = new FBIKChain();
        }

        public IKEffector GetEffector(FullBodyBipedEffector e) => effectors[(int)e];

        public FBIKChain GetChain(FullBodyBipedEffector e)
        {
            switch (e)
            {
                case FullBodyBipedEffector.LeftShoulder: case FullBodyBipedEffector.LeftHand: return chain[1];
                case FullBodyBipedEffector.RightShoulder: case FullBodyBipedEffector.RightHand: return chain[2];
                case FullBodyBipedEffector.LeftThigh: case FullBodyBipedEffector.LeftFoot: return chain[3];
                case FullBodyBipedEffector.RightThigh: case FullBodyBipedEffector.RightFoot: return chain[4];
                default: return chain[0];
            }
        }
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public BipedReferences references = new BipedReferences();
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();

        /// <summary>
        /// This stub only stores the references and ignores rootNode. Unlike FinalIK, it sets up no
        /// solver, so no bone is ever moved.
        /// </summary>
        public void SetReferences(BipedReferences references, Transform rootNode) { this.references = references; }
    }
}
