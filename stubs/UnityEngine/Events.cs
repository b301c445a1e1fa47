// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [System.Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Holds only runtime listeners, unlike Unity's UnityEvent, which also invokes persistent
        /// calls set in the Inspector.
        /// </summary>
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                try { call(); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
