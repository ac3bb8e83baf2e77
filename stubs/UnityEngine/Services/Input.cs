// Stand-in for Unity's Input, Touch and LocationService (see README): keys come from the device
// (Input.PressKey); a device click releases the left mouse button (Input.ReleaseMouse), a hold presses it first
// (Input.PressMouse); no touch screen, no location.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>(); // 键 -> 按下时的帧号

        /// <summary>设备按下一个键：GetKeyDown/GetKey 为 true，直到下一帧结束。</summary>
        public static void PressKey(KeyCode key) { lock (pressed) pressed[key] = Time.frameCount; }
        internal static void EndFrame()
        {
            Application.mainThread = Environment.CurrentManagedThreadId;
            lock (pressed) foreach (var k in pressed.Where(p => p.Value != Time.frameCount).Select(p => p.Key).ToList()) pressed.Remove(k);
        }

        static int mouseUpFrame = -2, mouseDownFrame = -2;
        static bool mouseHeld;
        /// <summary>设备按住左键：GetMouseButtonDown(0) 为 true 直到下一帧结束，GetMouseButton(0) 直到松开。</summary>
        public static void PressMouse() { mouseDownFrame = Time.frameCount; mouseHeld = true; }
        /// <summary>设备的一次点击松开了左键：GetMouseButtonUp(0) 为 true，直到下一帧结束。</summary>
        public static void ReleaseMouse() { mouseUpFrame = Time.frameCount; mouseHeld = false; }

        public static bool GetKeyDown(KeyCode key) { lock (pressed) return pressed.ContainsKey(key); }
        /// <summary>
        /// Same as GetKeyDown here, so a held key is not reported after the frames of its press;
        /// Unity's GetKey stays true every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => GetKeyDown(key);

        // 没有鼠标位置和触屏
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// True in the press frame and the frame after it; Unity reports a button down only in the
        /// frame it was pressed.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && (uint)(Time.frameCount - mouseDownFrame) <= 1;
        public static bool GetMouseButtonUp(int button) => button == 0 && (uint)(Time.frameCount - mouseUpFrame) <= 1;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        public static LocationService location { get; } = new LocationService();
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
    }

    // 本机没有定位：用户未开启，Start 之后立即失败
    public class LocationService
    {
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData => default;
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) => status = LocationServiceStatus.Failed;
        public void Stop() => status = LocationServiceStatus.Stopped;
    }
}
