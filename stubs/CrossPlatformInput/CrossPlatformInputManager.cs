// Stand-in for Unity's cross-platform input assets: virtual axes, and an on-screen joystick that sets them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0f; }

		public static void SetAxis(string name, float value) { axes[name] = value; }
	}

	public class Joystick : MonoBehaviour
	{
		public bool hasJumped;

		/// <summary>
		/// Sets the axes as given, unclamped; the asset's joystick computes them from the pointer.
		/// </summary>
		public void OnDrag(float horizontal, float vertical)
		{
			CrossPlatformInputManager.SetAxis("Horizontal", horizontal);
			CrossPlatformInputManager.SetAxis("Vertical", vertical);
		}

		public void OnPointerUp()
		{
			OnDrag(0f, 0f);
			hasJumped = false;
		}
	}
}
