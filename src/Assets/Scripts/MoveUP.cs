/*
 * Every frame this moves the object to the end of its sibling list, so it draws above its
 * siblings.
 */
using UnityEngine;

/// <summary>
/// 飞回去的筹码挂上它：开着的时候每帧移到同级最上层，压在桌上其它筹码上面；MoveTo到达时关掉
/// </summary>
public class MoveUP : MonoBehaviour
{
    void Update()
    {
        transform.SetAsLastSibling();
    }
}
