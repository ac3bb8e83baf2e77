/*
 * Holds the state shared by mahjong card views. This covers the card image, the laizi and pizi
 * marker objects, the id and gang anchor, and runtime position and motion flags that are hidden
 * from the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class MJCardBase : MonoBehaviour {
    [HideInInspector]
    public bool Choose = false;
    public NMJCard follow;
    [HideInInspector]
    public MJPlayer player;
    public UnityEngine.UI.Image card;
    public GameObject Laizi;
    public GameObject pizi;
    public int cardId;
    public Transform gang;
    [HideInInspector]
    public Vector3 stPos;
    [HideInInspector]
    public Vector3 worldV3;
    [HideInInspector]
    public Vector3 st;
    [HideInInspector]
    public bool down;
    [HideInInspector]
    public bool up;
    [HideInInspector]
    public bool to;

    private float downspeed = -180f;
}
