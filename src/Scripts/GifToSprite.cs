using LitJson;
using UnityEngine;

public class GifToSprite : MonoBehaviour {
}
