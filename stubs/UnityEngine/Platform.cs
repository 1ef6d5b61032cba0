// Stand-in for the Unity 4.3 engine (UnityEngine): Debug, Application, Screen, Input, SystemInfo, Security, Caching, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// Each of these writes one line to standard error with a level prefix, where Unity writes
        /// to its own log with a stack trace.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, Korean = 23 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public sealed class Application
    {
        /// <summary>
        /// These are fixed values here, where Unity reports the platform actually running, whether
        /// it is the editor, and the device's network state.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isWebPlayer => false;
        public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) { Scene.pendingLevel = name; Scene.pendingOp = null; }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Scene.pendingLevel = levelName; Scene.pendingOp = op;
            return op;
        }
        public static void OpenURL(string url) => Console.Error.WriteLine("Application.OpenURL: " + url);
        public static void Quit() => EngineHost.QuitRequested = true;
        public static void ExternalCall(string functionName, params object[] args) { }
    }

    public sealed class Screen
    {
        public static int width => 960;
        public static int height => 640;
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, KeypadEnter = 271 }

    public struct Touch
    {
        Vector2 m_Position;
        internal Touch(Vector2 position) { m_Position = position; }
        public Vector2 position => m_Position;
    }

    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_now = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_pendingButtons = new HashSet<int>(), s_nowButtons = new HashSet<int>();
        internal static void BeginFrame()
        {
            s_now.Clear();
            s_now.UnionWith(s_pending);
            s_pending.Clear();
            s_nowButtons.Clear();
            s_nowButtons.UnionWith(s_pendingButtons);
            s_pendingButtons.Clear();
        }
        public static bool GetKeyDown(KeyCode key) => s_now.Contains(key);
        /// <summary>
        /// This reads the same set as GetKeyDown, so a key the host pressed for this frame counts
        /// as both down and up; Unity reports a key up only in the frame it is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => s_now.Contains(key);
        public static bool GetMouseButtonDown(int button) => s_nowButtons.Contains(button);
        internal static Touch[] s_touches = new Touch[0];   // the fingers on the screen, as the host last set them
        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];
    }

    public sealed class SystemInfo
    {
        static string s_id;
        // A stable id of this machine (hash of /etc/machine-id, else of the host name).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id != null) return s_id;
                string seed = Environment.MachineName;
                try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); } catch { }
                return s_id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
            }
        }
    }

    public sealed class Security
    {
        /// <summary>
        /// This always gives true without touching the network and ignores its arguments, where
        /// Unity fetches the policy from the given host and port.
        /// </summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout) => true;
    }

    public sealed class Caching
    {
        public static bool ready => true;
    }

    // No Java here: calls do nothing; a call or field giving a Java object gives another such do-nothing object, others their default.
    // But the game's plug-in answers GetGCMRegID as on a phone: it sends the object named in its Init SetRegistrationId, with a push id of this device's own.
    public class AndroidJavaObject : IDisposable
    {
        string receiver;
        public AndroidJavaObject(string className, params object[] args) { }
        public void Dispose() { }
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "Init") receiver = args[0] as string;
            else if (methodName == "GetGCMRegID" && receiver != null && GameObject.Find(receiver) is GameObject go)
                go.SendMessage("SetRegistrationId", "gcm-" + SystemInfo.deviceUniqueIdentifier, SendMessageOptions.DontRequireReceiver);
        }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Nothing<ReturnType>();
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Nothing<ReturnType>();
        public FieldType Get<FieldType>(string fieldName) => Nothing<FieldType>();
        public FieldType GetStatic<FieldType>(string fieldName) => Nothing<FieldType>();
        static T Nothing<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public sealed class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
    }
}
