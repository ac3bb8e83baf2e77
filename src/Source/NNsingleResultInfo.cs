/*
 * Per-round result with int flags, plus one nested item per player holding the banker flag, gold
 * won and score won.
 */
using System.Collections.Generic;

//牛牛单局结算
public class NNsingleResultInfo
{
    public int isReConnect;
    public int canContinue;
    public int tongsha; //1庄家通杀 -1庄家通赔
    public List<item> items = new List<item>();

    public class item
    {
        public long uid;
        public int isBanker;
        public long winGold;
        public int winScore;
    }
}
