/*
 * Internal interface exposing one read-only boolean property, isSingletonObject.
 */
using UnityEngine;

interface ISingletonMonoBehaviour
{
	bool isSingletonObject {get;}
}
