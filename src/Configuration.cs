using UnityEngine;

public class Configuration : MonoBehaviour
{
	public bool getBool(string pKey)
	{
		return false;
	}
}
