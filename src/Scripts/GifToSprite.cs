/*
 * An empty component that declares no fields or methods, so adding it changes nothing at runtime.
 */
using UnityEngine;

public class GifToSprite : MonoBehaviour {
}
