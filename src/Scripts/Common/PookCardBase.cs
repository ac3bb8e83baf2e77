/*
 * Abstract Unity component base that ties a card's numeric id to the player who owns it.
 */
using UnityEngine;


public abstract class PookCardBase : MonoBehaviour
{
    public int cardId;
    public PlayerBase player;
}
