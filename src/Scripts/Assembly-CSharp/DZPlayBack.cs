/*
 * Replays a dealt hand. Starts takes the cards stored in pcards for the players at local seats 0,
 * 1 and 2 and passes them to DZGameController.UI.StartFaPai. It then waits two seconds and starts
 * Play, which waits one more second and shows a completion message.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class DZPlayBack : MonoBehaviour
{
    public static DZPlayBack ins;

    void OnEnable()
    {
        // Each time the component is enabled, the static ins points to this instance and the
        // object moves under the parent of CommonController.UI's transform.
        ins = this;
        transform.SetParent( CommonController.UI.transform.parent );
    }

    /// <summary>
    /// These fields are static, so the stored cards are shared by every instance and persist across
    /// enables.
    /// </summary>
    private static Dictionary<long , List<int>> pcards = new Dictionary<long , List<int>>( );
    private static List<int> playerIDs = new List<int>( ); 
    IEnumerator Starts()
    {
        List<int> pcards1 = new List<int>( );
        List<int> pcards2 = new List<int>( );
        List<int> pcards3 = new List<int>( );

        // Each of the three seats must have an entry in pcards under its player's uid. A missing
        // key makes the dictionary indexer throw KeyNotFoundException.
        long uid1 = DZGameController.UI.players.Find( go => go.localIndex == 0 ).info.uid;
        pcards1 = pcards[uid1];
        long uid2 = DZGameController.UI.players.Find( go => go.localIndex == 1 ).info.uid;
        pcards2 = pcards[uid2];
        long uid3 = DZGameController.UI.players.Find( go => go.localIndex == 2 ).info.uid;
        pcards3 = pcards[uid3];

        Debug.Log( pcards1.Count.ToString( ) + "  " + pcards2.Count.ToString( ) + "  " + pcards3.Count.ToString( ) );
        DZGameController.UI.StartFaPai( pcards1 , pcards2 , pcards3 );

        yield return new WaitForSeconds( 2 );
        Debug.Log( "打牌前操作完成,开始打牌" );
        StartCoroutine( Play( ) );
    }

    IEnumerator Play()
    {

        yield return new WaitForSeconds( 1f );

        Debug.Log( "回放完成" );
        CommonController.ShowMessage( "回放完成" , 2f );
      
    }

    private static LitJson.JsonData pro1;
    private static LitJson.JsonData pro2;
    private static LitJson.JsonData result;

}
