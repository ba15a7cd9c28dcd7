// Stand-in for the Unity engine: Animator holds its parameters and the state it was told to play; the
// state's time runs with the player loop's clock (nothing is animated).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Animator keeps its bool parameters and the state it was told to play, and the state's time
    /// follows the player loop's clock. Unlike Unity, every state reports a length of one second,
    /// so normalizedTime is the seconds run multiplied by speed, and the layer index is ignored.
    /// </summary>
    public struct AnimatorStateInfo
    {
        internal string name;
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public bool IsName(string name) => name != null && this.name != null && (name == this.name || name.EndsWith("." + this.name));
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private string state;
        private float stateTime, clockAt;

        public float speed { get; set; } = 1f;

        // A state's length is one second: the time it has run is its normalized time.
        private float Elapsed
        {
            get
            {
                if (enabled && gameObject != null && gameObject.activeInHierarchy) stateTime += (Time.time - clockAt) * speed;
                clockAt = Time.time;
                return stateTime;
            }
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
            clockAt = Time.time;
        }
        public void Update(float deltaTime) { stateTime = Elapsed + deltaTime * speed; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            name = state,
            fullPathHash = StringToHash("Base Layer." + state),
            shortNameHash = StringToHash(state ?? ""),
            normalizedTime = Elapsed,
            length = 1f,
            speed = speed,
        };

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b;

        // Unity's name hash: the CRC-32 of the name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }
}
