using UnityEngine;

public class PlatformerAnimation : MonoBehaviour
{
}
