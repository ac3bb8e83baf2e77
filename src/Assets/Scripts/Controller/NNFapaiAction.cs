/*
 * Animates card dealing. Fapai stores the game UI and starts a coroutine that walks the data's
 * "all" array one player entry at a time, with a 0.15 second gap between players. For each player
 * it takes cards from a pool at this object's position, flies them to that player's hand slots,
 * then hides them and passes the card values to the player. A hidden card counts as free, so
 * hiding the cards after the deal returns them to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NNFapaiAction : MonoBehaviour {
    List<NNCard> cards = new List<NNCard>();
    public NNCard item;
    NNGameUI gameui;


    /// <summary>
    /// Reuses any inactive pooled card and creates a new child card only when all are active. Every
    /// returned card is reset to 0.4 scale and drawn on top.
    /// </summary>
    NNCard Get() {
        NNCard cd = cards.Find((go) => { return !go.gameObject.activeSelf; });
        if (cd == null) {
            cd = Instantiate(item);
            cd.transform.SetParent(transform);
            cd.transform.localPosition = Vector3.zero;
            cards.Add(cd);
            cd.SetCard(-1, false, null);
        }
        cd.transform.localScale = new Vector3(0.4f, 0.4f);
        cd.gameObject.SetActive(true);
        cd.transform.SetAsLastSibling();
        return cd;
    }

    IEnumerator Wait(JSONObject data) {
        List<JSONObject> all = data.GetField("all").ToArrayJson();

        foreach (JSONObject jp in all) {
            long uid = jp.GetInt("uid");
            List<int> cards = jp.GetField("cards").ToArrayInt();
            NNPlayer np = gameui.GetPlayerByUID(uid);
            List<Vector2> cp = new List<Vector2>();
            for (int i = 0; i < cards.Count; i++) {
                cp.Add(np.handGrid.transform.GetChild(i).transform.position);//应该在grid lauout group设置完后
            }
            List<NNCard> cs = new List<NNCard>();
            SoundManager.PlaySound("sound_nn/SEND_CARD");
            for (int i = 0; i < cards.Count; i++) {
                NNCard nc = Get();
                // Every card first heads for the first hand slot; Wait2 then sends it on to its
                // own slot cp[i].
                nc.gameObject.GetComponent<MoveTo>().Move(transform.position, cp[0], true, 0.5f);
                cs.Add(nc);
                StartCoroutine(Wait2(np, nc, cp[i]));
                yield return new WaitForSeconds(0.02f);
            }
            yield return new WaitForSeconds(0.15f);
            StartCoroutine(Wait3(np, cards, cs));
        }
    }

    IEnumerator Wait2(NNPlayer np, NNCard nc, Vector2 v2) {
        if (np.localIndex == 0) {
            // The local player's cards grow from 0.4 to 1.0 scale in ten steps of 0.06 over 0.2
            // seconds; other players' cards just wait 0.2 seconds.
            for (int i = 0; i < 10; i++) {
                yield return new WaitForSeconds(0.02f);
                nc.transform.localScale += new Vector3(0.06f, 0.06f);
            }
        } else {
            yield return new WaitForSeconds(0.2f);
        }
        nc.GetComponent<MoveTo>().Move(nc.transform.position, v2, false);
    }

    IEnumerator Wait3(NNPlayer np, List<int> cards, List<NNCard> nc) {
        yield return new WaitForSeconds(0.8f);
        foreach (NNCard n in nc) {
            n.gameObject.SetActive(false);
        }
        np.ResGetCard(cards);
    }

    public void Fapai(JSONObject data, NNGameUI gameui) {
        this.gameui = gameui;
        StartCoroutine(Wait(data));

    }
}
