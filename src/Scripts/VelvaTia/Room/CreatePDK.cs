/*
 * Option panel for game type 5: wires the shared toggles, then sets defaults with base cost 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatePDK : CreateBase
{
    public void Init()
    {
        FindGetChild();

        maxRound = 8;
        zuanshi = 3;
        isEachGive = 0;
        canSpeak = 1;
        difen = 1;
    }
}
