/*
 * Keeps a static table of states for a pad-style button set and maps keyboard keys onto those
 * buttons. Create spawns one InputManager GameObject if none exists, Awake records it, and Start
 * builds the keyboard map. CheckKey then polls each mapped key and writes Down, Hold, Up or None
 * through SetKey. GetKey and isKey read the table from anywhere, and a button that was never
 * written reads as None.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EVNEVAN
{
    public class InputManager : MonoBehaviour
    {
        public enum InputKeyType
    {
        Right = 0,
        Down,
        Up,
        Left,
        A,
        B,
        X,
        Y,
        L,
        R,
        Start,
        Select
    }

    public enum KeyStats
    {
        None = 0,
        Down,
        Hold,
        Up
    }

        public static void Create()
        {
            if (ME == null)
            {
                // Creating the GameObject with this component type runs Awake at once, so ME is
                // already set when Create returns, and a second call makes no duplicate.
                new GameObject("InputManager", typeof(InputManager));
            }
        }

        void Awake()
        {
            ME = this;
        }

        private static InputManager ME;
        /// <summary>
        /// Static, so button states are shared by all callers and outlive any single InputManager
        /// instance.
        /// </summary>
        private static Dictionary<InputKeyType, KeyStats> keystatus = new Dictionary<InputKeyType, KeyStats>();

        public static KeyStats GetKey(InputKeyType key)
        {
            if (keystatus.ContainsKey(key))
            {
                return keystatus[key];
            }
            return KeyStats.None;
        }

        public static void SetKey(InputKeyType key, KeyStats stats)
        {
            if (!keystatus.ContainsKey(key))
            {
                keystatus.Add(key, stats);
            }
            else
            {
                keystatus[key] = stats;
            }
        }

        public static bool isKey(InputKeyType key)
        {
            if (keystatus.ContainsKey(key))
            {
                // True both on the press frame and on the frames while the button stays held.
                return keystatus[key] == KeyStats.Down ||
                keystatus[key] == KeyStats.Hold;
            }
            return false;
        }

        private Dictionary<KeyCode, InputKeyType> keyMap;
        void Start()
        {
            // keyMap exists only after Start, and CheckKey needs it. Dictionary.Add throws on a
            // repeated key, so each KeyCode can map only once.
            keyMap = new Dictionary<KeyCode, InputKeyType>();

            keyMap.Add(KeyCode.UpArrow, InputKeyType.Up);
            keyMap.Add(KeyCode.DownArrow, InputKeyType.Down);
            keyMap.Add(KeyCode.LeftArrow, InputKeyType.Left);
            keyMap.Add(KeyCode.RightArrow, InputKeyType.Right);

            keyMap.Add(KeyCode.D, InputKeyType.A);
            keyMap.Add(KeyCode.S, InputKeyType.B);
            keyMap.Add(KeyCode.W, InputKeyType.X);
            keyMap.Add(KeyCode.A, InputKeyType.Y);

            keyMap.Add(KeyCode.Q, InputKeyType.L);
            keyMap.Add(KeyCode.E, InputKeyType.R);

            keyMap.Add(KeyCode.Z, InputKeyType.Start);
            keyMap.Add(KeyCode.C, InputKeyType.Select);
        }


        public bool CheckPadState()
        {
            return false;
        }

        //----CheckKey Map Code ----
        private void CheckKey()
        {
            foreach (KeyCode key in keyMap.Keys)
            {
                // The order of checks matters: a key pressed this frame reads Down even though
                // GetKey is also true. Holding D gives button A as Down on the first frame, Hold
                // on later frames, Up on the release frame, and None after that.
                if (Input.GetKeyDown(key))
                {
                    SetKey(keyMap[key], KeyStats.Down);
                }
                else if (Input.GetKeyUp(key))
                {
                    SetKey(keyMap[key], KeyStats.Up);
                }
                else if (Input.GetKey(key))
                {
                    SetKey(keyMap[key], KeyStats.Hold);
                }
                else
                {
                    SetKey(keyMap[key], KeyStats.None);
                }
            }
        }

    }
}
