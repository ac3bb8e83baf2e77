/*
 * Spawns, pools and tracks fish and net objects for the fish game. Awake builds enemyTypes in a
 * fixed order, so a fish's numeric type indexes that list directly. ResSwanpFish places each fish
 * from server data, reusing an inactive pooled instance of the same type or creating a new one.
 * Live fish stay in enemys until a bomb or death response removes them. Nets are pooled the same
 * way in wangs, and the ice and fire skills act on every active pooled fish.
 */
using UnityEngine;
using System.Collections.Generic;


public class SwanpEnemy : MonoBehaviour
{
    public Enemy chaifeie;
    public Enemy haima;
    public Enemy jinqiangyu;
    public Enemy lanyu;
    public Enemy longxia;
    public Enemy qingwa;
    public Enemy wugui;
    public Enemy xiaoyu;
    public Enemy xiaoyu2;
    public Enemy dalanyu;
    public Enemy dajingyu;
    public Enemy daeyu;
    public Enemy meirenyu;

    public BulletNet wang;

    /// <summary>
    /// The order set in Awake maps type number to prefab: type 0 is xiaoyu, type 12 is meirenyu.
    /// Reordering the Add calls changes which prefab each type spawns.
    /// </summary>
    public List<Enemy> enemyTypes = new List<Enemy>();
    /// <summary>
    /// Every fish ever instantiated, active or not. Entries are never removed, and inactive ones
    /// are handed out again by CreateEnemy.
    /// </summary>
    public List<Enemy> enemyPrefabs = new List<Enemy>();
    /// <summary>
    /// Only fish currently in play. Bomb and death responses remove them from here, while they stay
    /// in enemyPrefabs.
    /// </summary>
    public List<Enemy> enemys = new List<Enemy>();
    public List<BulletNet> wangs = new List<BulletNet>();


    void Awake()
    {
        enemyTypes.Clear();
        enemyTypes.Add(xiaoyu);
        enemyTypes.Add(xiaoyu2);
        enemyTypes.Add(longxia);
        enemyTypes.Add(qingwa);
        enemyTypes.Add(haima);
        enemyTypes.Add(wugui);
        enemyTypes.Add(chaifeie);
        enemyTypes.Add(jinqiangyu);
        enemyTypes.Add(lanyu);
        enemyTypes.Add(dalanyu);
        enemyTypes.Add(dajingyu);
        enemyTypes.Add(daeyu);
        enemyTypes.Add(meirenyu);

        if (wang==null)
        {
            wang = transform.Find("wanggrid").Find("wang").GetComponent<BulletNet>();
        }
    }


    public void ResLivingFishs(FishLivingFishsInfo info)
    {
        foreach(var item in info.livingFishs)
        {
            ResSwanpFish(item);
        }
    }

    public void ResSwanpFish(FishInfo info)
    {
        Enemy enemy = CreateEnemy(info.type);
        enemy.gameObject.SetActive(true);
        enemy.transform.localPosition = info.v3;
        Quaternion rotation = Quaternion.LookRotation(Vector3.forward,info.angle);
        enemy.transform.rotation = rotation;

        enemy.SetFish(info);
        enemys.Add(enemy);

        // The argument is twice the gap between the room's FID and the fish's FID. For example,
        // room FID 10 and fish FID 7 give 6.
        enemy.Move((FishGameController.UI.roomInfo.FID - info.FID) * 2);
    }

    private Enemy CreateEnemy(int index)
    {
        // A pooled fish is reused only if it is inactive and its last fishInfo.type matches.
        // Otherwise a new copy of enemyTypes[index] is made, so index must lie within that list's
        // 13 entries.
        Enemy e= enemyPrefabs.Find(go => go.fishInfo.type == index&&!go.gameObject.activeSelf);
        if (e==null)
        {
            e = Instantiate(enemyTypes[index]);
            e.transform.SetParent(FishGameController.UI.fishgrid);
            // As first sibling it is drawn before, and so behind, the other objects under the fish
            // grid.
            e.transform.SetAsFirstSibling();
            enemyPrefabs.Add(e);
        }
        e.transform.localScale = Vector3.one;

        return e;
    }

    public void CreateNet(Vector3 v3, long uid, long index)
    {
        BulletNet wang = CreateWang();
        wang.gameObject.SetActive(true);
        wang.GetComponent<BoxCollider2D>().enabled = true;
        wang.transform.position = v3 ;
        wang.SetNet(uid,index);
    }

    private BulletNet CreateWang()
    {
        // Nets have no type, so any inactive pooled net is reused.
        BulletNet e = wangs.Find(go => go.gameObject.activeSelf==false);
        if (e==null)
        {
            e = Instantiate(wang);
            e.transform.SetParent(FishGameController.UI.wanggrid);
            e.transform.SetAsFirstSibling();
            wangs.Add(e);
        }
        e.transform.localScale = Vector3.one;
        return e;
    }


    public void FishAddSpeed()
    {
        foreach (var item in enemys)
        {
            // Speed is multiplied in place, so repeated calls compound: two calls make each fish
            // 25 times faster.
            item.fishInfo.speed *= 5;
        }
    }

    public void ResBulletBomb(FishBulletBombInfo info)
    {
        for (int i = 0; i < info.fishs.Count; i++)
        {
            // scores is paired with fishs by position, so scores[i] goes to the fish whose CID is
            // fishs[i].
            Enemy enemy = enemys.Find(go => go.fishInfo.CID == info.fishs[i]);
            enemy.BulletBomb(info.uid, info.scores[i]);
            enemys.Remove(enemy);
        }
    }

    public void ResFishDie(FishDieInfo info)
    {
        for (int i = 0; i < info.cids.Count; i++)
        {
            Enemy enemy = enemys.Find(go => go.fishInfo.CID == info.cids[i]);
            // Dead fish are only deactivated, which returns them to the pool that CreateEnemy
            // draws from.
            enemy.gameObject.SetActive(false);
            enemys.Remove(enemy);
        }

    }

    public void Ice()
    {
        // Iterates the pool and filters by activeSelf instead of using enemys.
        foreach (var item in enemyPrefabs)
        {
            if (item.gameObject.activeSelf)
            {
                item.SkillIce();
            }
            
        }
    }

    public void Fire()
    {
        foreach (var item in enemyPrefabs)
        {
            if (item.gameObject.activeSelf)
            {
                item.SkillFire();
            }
        }
    }
}
