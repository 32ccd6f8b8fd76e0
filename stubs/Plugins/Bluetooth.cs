// Stand-in for the Android Bluetooth plug-in: a singleton that holds the radio's on/off state and
// calls back when it changes.
using System;
using UnityEngine;

namespace AndroidWrapper
{
    /// <summary>The one instance of T, made on first use.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;
        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<T>(true) ?? new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }

    public class BluetoothWrapper : MonoSingleton<BluetoothWrapper>
    {
        /// <summary>The radio's state; a device starts with it on.</summary>
        public static bool State { get; set; } = true;

        private Action onOn, onOff;

        public void Init(Action onOn, Action onOff) { this.onOn = onOn; this.onOff = onOff; }
        public bool getBlueToothState() { return State; }
        public void openBlueTooth() { State = true; onOn?.Invoke(); }
        public void closeBlueTooth() { State = false; onOff?.Invoke(); }
    }
}
