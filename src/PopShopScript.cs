/*
 * Drives a shop popup with two pages, one for diamond packs and one for items. Opening slides the
 * panel in and fades in the backdrop. Exit reverses that, resumes battle actions and kills the
 * popup once the slide-out has finished. ChangePage switches which page and matching content root
 * are active; the first visit to a page runs its one-time setup, and later visits only flip
 * visibility, which the isDiamondDone and isItemDone flags track. A separate product grid is built
 * from a fixed table of eight GameCharacter entries, whose cost, hp and attack fields are shown as
 * price, diamond amount and bonus percent.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

using System.Collections.Generic;

using AssemblyCSharp;

using DataObject;

public class PopShopScript : MonoBehaviour {


    //BG
    public RectTransform Movable;
    public RectTransform HalfBlack;
    public InAppPurchaseManager inAppManager;

    //hb
    public Transform ProductBoard;
    public PopShopController popShopController;
    public PopShopDiaController popShopDiaController;

    //For switching between diamond and item pages
    public GameObject Diamond_movable;
    public GameObject Item_movable;

    //list
    private List<GameObject> Product_list = new List<GameObject>();
    /// <summary>
    /// Keyed by product id 1 to 8 as filled by createProducts; setupUpProduct looks entries up by
    /// these keys, so grid slot i maps to id i + 1.
    /// </summary>
    private Dictionary<int, GameCharacter> Diamond_list = new Dictionary<int, GameCharacter>(); //represent the character

    //prefab
    public GameObject Product_prefab;
    public GameObject shop;
    public GameObject item;


    // Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Shows the diamond page and its shop root, hides the item side and runs the in-app controller
    /// setup, then marks the page as done so ChangePage later only toggles visibility.
    /// </summary>
    public void Setup_Diamond()
    {
        currentPage = DIAMOND_PAGE;
        Diamond_movable.SetActive(true);
        Item_movable.SetActive(false);

        popShopDiaController.Setup(inAppManager);

        shop.SetActive(true);
        item.SetActive(false);

        isDiamondDone = true;
    }

    /// <summary>
    /// Mirrors Setup_Diamond for the item page; isItemDone makes later visits skip
    /// popShopController.Setup.
    /// </summary>
    public void Setup_Item ()
    {
        currentPage = ITEM_PAGE;
        Item_movable.SetActive(true);
        Diamond_movable.SetActive(false);

        popShopController.Setup();
        
        shop.SetActive(false);
        item.SetActive(true);

        isItemDone = true;
    }
    private bool isDiamondDone = false;
    private bool isItemDone = false;

    /// <summary>
    /// Call this when opening the box(with a nice LeanTween animation)
    /// </summary>
    public void Opening ()
    {
        // After a short delay the backdrop fades from transparent to about two-thirds opacity,
        // while the panel is first placed 600 units above and then springs down to the origin with
        // an elastic overshoot.
        LeanTween.alpha(HalfBlack, 0.6666667f , 0.3f).setDelay(0.06f).setFrom(0);
        Movable.anchoredPosition3D = new Vector3(0, 600, 0);
        LeanTween.move(Movable, Vector3.zero, 0.8f).setEase(LeanTweenType.easeOutElastic);
    }

    private string currentPage;

    private void OnDestroy()
    {
        inAppManager = null;
    }

    private const string DIAMOND_PAGE = "Diamond";
    private const string ITEM_PAGE = "Item";
    /// <summary>
    /// Switch between Diamond and item pages data
    /// </summary>
    /// <param name="PageName"></param>
    public void ChangePage (string PageName)
    {
        // A page name matching neither constant changes nothing, but the sound at the end still
        // plays.
        if(PageName == DIAMOND_PAGE)
        {
            if(!isDiamondDone)
            {
                Setup_Diamond();
            }
            else
            {
                // Already set up, so only visibility is swapped and the existing page content is
                // kept as it was.
                Item_movable.SetActive(false);
                Diamond_movable.SetActive(true);
                shop.SetActive(true);
                item.SetActive(false);
            }
        }

        if (PageName == ITEM_PAGE)
        {
            if (!isItemDone)
            {
                Setup_Item();
            }
            else
            {
                Item_movable.SetActive(true);
                Diamond_movable.SetActive(false);
                shop.SetActive(false);
                item.SetActive(true);
            }
        }

        SoundFXManager.GetInstance().PlayChangeEquip();
    }

    public void Exit()
    {
        SoundFXManager.GetInstance().PlaySwitchPage();

        LeanTween.alpha(HalfBlack, 0, 0.4f);
        LeanTween.move(Movable, new Vector3(0, 1000, 0), 0.5f).setEase(LeanTweenType.easeInCubic);

        // The kill runs 0.05 s after the 0.5 s slide-out ends, so the panel is off screen before
        // the popup is removed.
        StaticHelper.DispatchAfter(this, delegate
        {
            PopUpBoardScript.KillPopShop();
        }, 0.55f);

        // Battle actions resume right away, not after the delayed kill.
        BattleManager.GetInstance().ResumeAllAction();
    }


    /// <summary>
    /// The function to spawn the diamond board
    /// </summary>
    void onBoardProducts()
    {
        // The prefab is enabled only while cloning so the copies start active, then disabled again
        // so the template itself stays hidden.
        Product_prefab.SetActive(true);
        // Builds the grid once; later calls see a non-empty Product_list and only toggle the
        // prefab. Diamond_list must already be filled by createProducts, or no boards are made.
        if (Product_list.Count == 0)
        {
            for (int i = 0; i < Diamond_list.Count; i++)
            {


                GameObject go = Instantiate(Product_prefab) as GameObject;
                go.transform.parent = ProductBoard;
                go.GetComponent<RectTransform>().localScale = Vector3.one;
                // Four columns 240 apart centred on zero (x of -360, -120, 120, 360) and rows 300
                // apart starting at y 175; for example i = 5 gives column 1 and row 1, so (-120,
                // -125).
                go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(i % 4 * 240 - 360, 175 - (int)(i/4f)*300, 1);
                setupUpProduct(i + 1, go);

                Product_list.Add(go);
            }
        }

        Product_prefab.SetActive(false);
    }

    /// <summary>
    /// Setup the product data into each board item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="_go"></param>
    void setupUpProduct(int index, GameObject _go)
    {
        ChildRedirector childRedirector = _go.GetComponent<ChildRedirector>();
        TextInputter textInputter = _go.GetComponent<TextInputter>();
        GameCharacter go = Diamond_list[index];
        // Sprites are 0-based, so id 1 uses sprite 0.
        childRedirector.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite(index - 1);
        // Id 8 is the recovery entry, which has no price, amount or bonus set, so it shows the
        // recovery label and hides child 1. Any other id shows all three values; id 2, for
        // example, shows "$ 1.99", 200 with the diamond text, and "+24%".
        if (index != 8)
        {
            textInputter.PutText(1, "$ " + go.getBaseCost());
            textInputter.PutText(0, go.getHp() + GameText.getInstance().Tournament_PrizeDiamond);
            childRedirector.GetObject(1).SetActive(true);
            textInputter.PutText(2, "+" + go.getAttack() + "%");
        }
        else
        {
            textInputter.PutText(0, string.Empty);
            textInputter.PutText(1, "$ " + GameText.getInstance().Common_Recovery);
            childRedirector.GetObject(1).SetActive(false);
        }
    }

    /// <summary>
    /// Create the static data of products
    /// </summary>
    void createProducts()
    {
        // Cleared first so that repeated calls rebuild the table instead of throwing on duplicate
        // keys from Dictionary.Add.
        Diamond_list.Clear();

        GameCharacter temp = new GameCharacter();
        temp.setCharacterId(1);
        temp.setBaseCost(0.99);
        temp.setHp(80.0);
        temp.setAttack(1);
        // The display name is the amount followed by the localized diamond word, so GameText must
        // be loaded before this runs.
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(2);
        temp.setBaseCost(1.99);
        temp.setHp(200);
        temp.setAttack(24);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(3);
        temp.setBaseCost(4.99);
        temp.setHp(550);
        temp.setAttack(48);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(4);
        temp.setBaseCost(9.99);
        temp.setHp(1300);
        temp.setAttack(61);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(5);
        temp.setBaseCost(19.99);
        temp.setHp(3000);
        temp.setAttack(86);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(6);
        temp.setBaseCost(39.99);
        temp.setHp(7000);
        temp.setAttack(110);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);

        temp = new GameCharacter();
        temp.setCharacterId(7);
        temp.setBaseCost(98.99);
        temp.setHp(18000);
        temp.setAttack(125);
        temp.setCharacterDisplayName(temp.getHp() + " " + GameText.getInstance().Diamond_diamond);
        Diamond_list.Add(temp.getCharacterId(), temp);



        temp = new GameCharacter();
        temp.setCharacterId(8);
        // Entry 8 only gets an id and a name; setupUpProduct never reads its cost, hp or attack.
        temp.setCharacterDisplayName(GameText.getInstance().Common_RecoveryPurchase);
        Diamond_list.Add(temp.getCharacterId(), temp);
    }
}
