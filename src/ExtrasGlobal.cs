/*
 * Virtual UI height that the layout scripts scale the real screen width against.
 */
using UnityEngine;

public class ExtrasGlobal : MonoBehaviour {
	public static float maxHeight = 720.0f;
}
