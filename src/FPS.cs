using UnityEngine;

public class FPS : MonoBehaviour
{
	public static float GetFPS() {
		return 0;
	}
}
