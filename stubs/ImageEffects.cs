// A stand-in for the Unity engine's standard image effects: camera components with nothing to render.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour
	{
	}

	public class EdgeDetection : MonoBehaviour
	{
	}

	public class MotionBlur : MonoBehaviour
	{
	}
}
