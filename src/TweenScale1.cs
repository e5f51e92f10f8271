/*
 * An empty MonoBehaviour that adds no fields, callbacks or behaviour to the object it sits on.
 */
using UnityEngine;

public class TweenScale1 : MonoBehaviour {
}
