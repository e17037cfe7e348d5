/*
 * Shows a more-games panel. It copies the shared background textures from the manager, picks up to
 * 12 distinct packages at random and adds one item per pick to the grid. On close it sets the
 * shown flag, notifies the listener given to SetMoreGame and destroys itself.
 */
using System;
using UnityEngine;

public class MoreGameContainer : MonoBehaviour
{
    public GameObject moreGameItemContainerPrefab;

    public UITexture mainBGTexture;
    public UITexture closeBGTexture;
    public UITexture moreBGTexture;
    public UITexture startBGTexture;

    public UIGrid itemGrid;

    private GameObject eventListenerObject;
    private String     listenerFuncName;

    public void SetMoreGame(GameObject eventListenerObject, String listenerFuncName)
    {
        this.eventListenerObject = eventListenerObject;
        this.listenerFuncName = listenerFuncName;

        mainBGTexture.mainTexture  = MoreGameManager.Instance.mainBGTexture;
        closeBGTexture.mainTexture = MoreGameManager.Instance.closeBGTexture;
        moreBGTexture.mainTexture  = MoreGameManager.Instance.moreBGTexture;
        startBGTexture.mainTexture = MoreGameManager.Instance.startBGTexture;

        // One slot per package, capped at 12; with no packages the array is empty and no items are
        // added.
        int[] randomValues;
        if(MoreGameManager.Instance.moreGamePackages.Count >= 12)
            randomValues = new int[12];
        else
            randomValues = new int[MoreGameManager.Instance.moreGamePackages.Count];
        // 중복하지 않도록 랜덤값 생성
        for (int i = 0; i < randomValues.Length; i++)
        {
            // When a draw matches an earlier slot, i is stepped back so the outer loop draws this
            // slot again, which leaves distinct indexes in random order; 5 packages give a
            // shuffled 0 to 4.
            randomValues[i] = UnityEngine.Random.Range(0, MoreGameManager.Instance.moreGamePackages.Count);
            for (int j = 0; j < i; j++)
            {
                if (randomValues[i] == randomValues[j])
                    i--;
            }
        }
        // 생성된 값들은 이용하여 새로 생성 - 순서
        for (int i = 0; i < randomValues.Length; i++)
        {
            // Each item gets this panel and 'OnClose' as its listener.
            GameObject newChild = NGUITools.AddChild(itemGrid.gameObject, moreGameItemContainerPrefab);
            newChild.GetComponent<MoreGameItemContainer>()
                    .SetItem(MoreGameManager.Instance.moreGamePackages[randomValues[i]], gameObject, "OnClose");
        }
        itemGrid.Reposition();
    }

    public void OnClickMore()
    {
        PlatformToolsManager.Instance.OpenMoregame();
    }

    public void OnClose()
    {
        GameManager.Instance.isFirstShowMoreGame = true;
        if (eventListenerObject != null)
        {
            // An empty function name skips the message, and a receiver without that method is
            // ignored.
            if(listenerFuncName != "")
                eventListenerObject.SendMessage(listenerFuncName, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }
}
