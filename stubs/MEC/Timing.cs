// Replacement for the MEC coroutine library (More Effective Coroutines): coroutines that run each
// frame on scaled time; a yielded value is the time to resume at (0: the next frame).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal int Id;
    }

    public class Timing : MonoBehaviour
    {
        static Timing _instance;
        static int _lastId;
        readonly Dictionary<int, KeyValuePair<IEnumerator<float>, float>> _routines = new Dictionary<int, KeyValuePair<IEnumerator<float>, float>>();

        static Timing Instance
        {
            get
            {
                if (_instance == null) _instance = new GameObject("Timing").AddComponent<Timing>();
                return _instance;
            }
        }

        /// <summary>
        /// Only the Update segment exists here. MEC's overloads that take a Segment or a tag are
        /// absent, so every routine steps in Timing's Update.
        /// </summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> routine)
        {
            var handle = new CoroutineHandle { Id = ++_lastId };
            Instance.Step(handle.Id, routine);
            return handle;
        }

        public static float WaitForSeconds(float seconds)
        {
            return Time.time + seconds;
        }

        public static void KillCoroutines(CoroutineHandle handle)
        {
            Instance._routines.Remove(handle.Id);
        }

        void Update()
        {
            foreach (var routine in _routines.ToList())
                if (routine.Value.Value <= Time.time && _routines.ContainsKey(routine.Key))
                    Step(routine.Key, routine.Value.Key);
        }

        void Step(int id, IEnumerator<float> routine)
        {
            _routines.Remove(id);
            if (routine.MoveNext())
                _routines[id] = new KeyValuePair<IEnumerator<float>, float>(routine, routine.Current);
        }
    }
}
