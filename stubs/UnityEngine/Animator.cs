// Stand-in for Unity's Animator and StateMachineBehaviour (UnityEngine). No controller asset is
// modelled: the host feeds the controller's behaviours (`behaviours`), the states' length
// (`stateLength`) and a running transition's user name (`transitionUserNameHash`). Play and
// CrossFade call OnStateEnter; Host.Frame advances state and transition time and calls
// OnStateUpdate and OnAnimatorIK(0). Parameters and IK goals keep their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
        public float normalizedTime;
    }

    public struct AnimatorTransitionInfo
    {
        public int userNameHash;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Every behaviour in the list gets every state's callbacks, unlike Unity, where a
        /// behaviour hears only the state it is attached to. There is no OnStateExit here, so a
        /// behaviour never learns that a state ended.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public class Animator : Behaviour
    {
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        public float stateLength = 1;
        public int transitionUserNameHash;
        public float lookAtWeight;
        public Vector3 lookAtPosition;
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Vector3[] ikPosition = new Vector3[4];
        readonly Quaternion[] ikRotation = new Quaternion[4];
        readonly float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
        int state, next;
        float stateTime, nextTime, transitionTime, transitionLength;
        bool inTransition;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name)
                    hash = (hash ^ ch) * 16777619;
                return hash;
            }
        }

        public bool isInitialized => gameObject.activeInHierarchy;

        public void Play(string stateName)
        {
            state = StringToHash(stateName);
            stateTime = 0;
            inTransition = false;
            // OnStateEnter runs inside Play itself, whereas Unity calls it on the Animator's next
            // update.
            Enter(state);
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            next = StringToHash(stateName);
            nextTime = transitionTime = 0;
            transitionLength = transitionDuration;
            inTransition = true;
            Enter(next);
        }

        void Enter(int hash)
        {
            var info = new AnimatorStateInfo { shortNameHash = hash };
            foreach (var b in behaviours)
                b.OnStateEnter(this, info, 0);
        }

        internal void Advance(float dt)
        {
            stateTime += dt;
            if (inTransition)
            {
                nextTime += dt;
                if ((transitionTime += dt) >= transitionLength)
                {
                    state = next;
                    stateTime = nextTime;
                    inTransition = false;
                }
            }
            foreach (var b in behaviours)
                b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
            // OnAnimatorIK goes to every enabled MonoBehaviour on each frame. Unity calls it only
            // for layers that have the IK pass turned on.
            foreach (var b in GetComponents<MonoBehaviour>())
                if (b.enabled)
                    Host.Call(b, "OnAnimatorIK", 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { shortNameHash = state, normalizedTime = stateTime / stateLength };

        public bool IsInTransition(int layerIndex) => inTransition;

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) =>
            new AnimatorTransitionInfo { userNameHash = inTransition ? transitionUserNameHash : 0 };

        public T GetBehaviour<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().FirstOrDefault();
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().ToArray();

        T Get<T>(int id) => parameters.TryGetValue(id, out var v) ? (T)v : default;
        public void SetTrigger(int id) => parameters[id] = true;
        /// <summary>
        /// Any id can be set and is created on first use. Unity warns and ignores parameters the
        /// controller does not define, and reading an unset one gives the type's default here.
        /// </summary>
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(int id) => Get<bool>(id);
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(int id) => Get<int>(id);
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(int id) => Get<float>(id);

        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikPositionWeight[(int)goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ikPosition[(int)goal] = goalPosition;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ikRotationWeight[(int)goal] = value;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => ikRotation[(int)goal] = goalRotation;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPosition[(int)goal];
    }
}
