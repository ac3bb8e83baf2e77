/*
 * Option panel whose setters only store round count, base score and play choices, with Awake
 * presetting 10 rounds and base score 5. It never calls FindGetChild, so the shared toggles and
 * cost text are not set up by this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateNN : CreateBase
{
    private int qianzhuangbeishu = 1;
    private int playMethod = 1;
    private int tuizhu;
    private int fanbeiMethod = 1;
    private int bankerMethod = 1;

    public void SetDifen(int dif)
    {
        difen = dif;
    }

    public void OnClickmaxRound(int x)
    {
        maxRound = x;
    }

    public void OnClickqianzhuangbeishu(int x)
    {
        qianzhuangbeishu = x;
    }

    public void OnClickplayMethod(int x)
    {
        playMethod = x;
    }

    public void OnClicktuizhu(int x)
    {
        tuizhu = x;
    }

    public void OnClickfanbeiMethod(int x)
    {
        fanbeiMethod = x;
    }

    private void Awake()
    {
        maxRound = 10;
        difen = 5;
    }
}
