/*
 * Draws one scroller row of up to three diamond packs and turns taps on them into purchase or
 * recovery calls. Setup caches the row's packs and the purchase manager, then makeList reuses or
 * creates item objects, names each by its slot so upLevel can map a button back to its pack, and
 * fills them through setupUpProduct. The pointer handlers share firstFrame, isDragged and lastPos:
 * upLevel_down resets them, OnDrag sets isDragged, and upLevel buys nothing while isDragged is
 * set.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class PopShopDiaObject : EnhancedScrollerCellView
{
    public GameObject ObjectList;

    public Transform ListParent;

    public GameObject ItemObject_pf;

    /// <summary>
    /// Item objects created for this row, kept across Setup calls and reused by slot.
    /// </summary>
    private List<GameObject> ItemList = new List<GameObject>();

    private List<GameCharacter> casheList;
    private int dataIndex;
    private InAppPurchaseManager inAppManager;

    private bool firstFrame = true;

    private bool isDragged;

    private Vector3 lastPos;

    public void Setup(int i, List<GameCharacter> _gc, InAppPurchaseManager iam)
    {
        Vector3 calcPosition = gameObject.GetComponent<RectTransform>().anchoredPosition3D;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(calcPosition.x, calcPosition.y, 0);


        Debug.Log(_gc.Count);
        casheList = _gc;
        dataIndex = i;
        inAppManager = iam;
        makeList();
    }

    public void upLevel(GameObject button)
    {
        GameProfile localProfile = StaticDataManager.getInstance().GetGameProfile();
        bool levelUpSucceed = false;
        // Button names are the slot numbers set in makeList, so "1" selects the second pack of the
        // row.
        GameCharacter _gc = casheList[System.Convert.ToInt32(button.name)];
        // A press that became a drag ends here without buying or playing the click sound.
        if (isDragged)
        {

            return;
        }
        // Id 8 is the recovery entry; every other id is bought with its diamond amount, price and
        // the row's world position.
        if (_gc.getCharacterId() == 8)
        {
            inAppManager.RecoverLastItem();

        }
        else
        {
            inAppManager.InAppPurchaseRequest(_gc.getCharacterId(), _gc.getHp(), _gc.getBaseCost(), transform.GetComponent<RectTransform>().position);
        }
        SoundFXManager.GetInstance().PlayMenuClick();
    }
    public void upLevel_down()
    {
        // Clears the drag state so the next upLevel buys unless OnDrag runs in between.
        firstFrame = true;
        isDragged = false;
    }

    public void OnDrag()
    {
        // The first drag event only marks the drag and records the pointer; a list overscrolled
        // past 1 or below 0 is pulled back to 0.99 or 0.01.
        if (firstFrame)
        {
            isDragged = true;
            firstFrame = false;
            lastPos = Input.mousePosition;
            if (ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition > 1)
            {
                ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.99f;
            }
            else if (ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition < 0)
            {
                ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.01f;
            }
        }
        else
        {
            float velocity;
            // Later events set the list's velocity from the vertical pointer delta scaled by
            // screen height: a 36-pixel move on a 1080-pixel screen gives 36 / 1080 × 750 = 25,
            // applied as 1250.
            velocity = (Input.mousePosition.y - lastPos.y) / Screen.height * 750f;
            ObjectList.GetComponent<ScrollRect>().velocity = new Vector2(0, velocity * 50);
            lastPos = Input.mousePosition;
        }

    }
    void makeList()
    {
        // The template is switched on while cloning so the clones start active, then switched off
        // again.
        ItemObject_pf.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            if (casheList.Count > i)
            {

                // A slot creates an object only the first time it is needed; later Setup calls
                // reuse it.
                if (ItemList.Count <= i)
                {
                    GameObject _go = Instantiate(ItemObject_pf);
                    _go.transform.parent = ListParent;
                    _go.transform.localScale = Vector3.one;
                    ItemList.Add(_go);

                }
                ItemList[i].name = (i).ToString();
                // Slots 0, 1 and 2 sit at x = -330, 0 and 330.
                ItemList[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(i * 330 - 330, 0, 0);
                setupUpProduct(i, ItemList[i]);
            }
            else
            {
                if (ItemList.Count > i)
                {
                    // Slots without a pack are moved off to x = 2000 rather than destroyed.
                    ItemList[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000f, 0, 0);
                }
            }
        }
        ItemObject_pf.SetActive(false);
    }


    private void setupUpProduct(int index, GameObject _go)
    {
        ChildRedirector childRedirector = _go.GetComponent<ChildRedirector>();
        TextInputter _ti = _go.GetComponent<TextInputter>();
        GameCharacter _gc = casheList[index];
        childRedirector.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite(_gc.getCharacterId() - 1);
        // The recovery entry shows only its label and hides the price and bonus children.
        if (_gc.getCharacterId() == 8) {

            _ti.PutText(0, GameText.getInstance().Common_Recovery); 
            _ti.PutText(1, string.Empty); 

            childRedirector.GetObject(1).SetActive(false);
            childRedirector.GetObject(2).SetActive(false);
            childRedirector.GetObject(3).SetActive(false);

        } else {
            _ti.PutText(1, "$ " + _gc.getBaseCost()); 
            _ti.PutText(0, _gc.getHp().ToString() + " " + GameText.getInstance().Tournament_PrizeDiamond); 

            childRedirector.GetObject(1).SetActive(true);
            childRedirector.GetObject(2).SetActive(true);
            childRedirector.GetObject(3).SetActive(true);

            _ti.PutText(2, "+" + _gc.getAttack() + "%");
            // Pack 1 hides the bonus parts again right after they were shown, so its 1% bonus is
            // never displayed.
            if (_gc.getCharacterId() == 1) {
                childRedirector.GetObject(1).SetActive(false);
                childRedirector.GetObject(2).SetActive(false);
                childRedirector.GetObject(3).SetActive(false);
            }
        }
    }
}
