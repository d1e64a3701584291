// Stand-in for Unity (UnityEngine): Input, fed by the host program (mouse, buttons, axes, touches).
using System.Collections.Generic;

namespace UnityEngine {
	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		// What the host holds down now
		public static Vector3 mousePosition;
		public static bool mouse;
		public static HashSet<string> held = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool touchSupported;
		public static Touch[] touches = new Touch[0];

		static bool mouseNow, mousePrev;
		static HashSet<string> now = new HashSet<string>(), prev = new HashSet<string>();

		internal static void Reset(){
			mouse = mouseNow = mousePrev = false;
			held.Clear(); axes.Clear(); now.Clear(); prev.Clear();
			touchSupported = false; touches = new Touch[0];
		}
		// A touch is also the mouse, as Unity simulates it by default
		internal static void BeginFrame(){
			if(touches.Length > 0) mousePosition = touches[0].position;
			mouseNow = mouse || touches.Length > 0;
			now = new HashSet<string>(held);
		}
		internal static void EndFrame(){ mousePrev = mouseNow; prev = now; }

		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button){ return button == 0 && mouseNow && !mousePrev; }
		public static bool GetMouseButton(int button){ return button == 0 && mouseNow; }
		public static bool GetButton(string name){ return now.Contains(name); }
		public static bool GetButtonDown(string name){ return now.Contains(name) && !prev.Contains(name); }
		public static float GetAxisRaw(string name){ return axes.TryGetValue(name, out float v) ? v : 0; }
	}
}
