/*
 * Runs the shop panel. Awake wires every button to a handler, and the three Show methods pick
 * which sub-panel is visible: the normal panel with gift and diamond tabs, the special gift offer,
 * or the Nos packs. Purchases go either to StoreClass by product ID or to a local trade of tickets
 * for coins, and the gift flags on PlayerManager decide which buy buttons are enabled. The
 * rewarded video runs across several calls: ShowShopNomalPanel sets AdVedioCallBack.callbackType
 * to 2, Update then polls the video icon area each frame, and VideoCallBack_4 grants tickets and
 * raises updateFlag so that the next Update redraws the counters.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopView : PanelBase<ShopView>
{

    public Button btnBack;
    public Button btnShopItem0;
    public Button btnShopItem1;
    public Button btnShopItem2;
    public Button btnShopItem3;
    public Button btnShopItem4;

    public Button btnShopItem5;
    public Button btnShopItem6;
    public Button btnShopItem7;
    public Button btnShopItem8;
    public Button btnShopItem9;

    public Button btnCloseShop;

    public Button btnBuy;
 
    public Button btnGift0;
    public Button btnGift1;
    public Button btnGift2;
    public Button btnClose;

    public Button btnNos0;
    public Button btnNos1;
    public Button btnNos2;
    public Button btnGetFreeNos;

    public Button btnSpecial0;
    public Button btnSpecial1;
    public Button btnSpecial2;
    public Button btnGetFree;

    public Button btnShowGift;
    public Button btnShowDiamond;

    public Image imgNos;
    public Image imgNomal;//这是商店界面分为两个按，Gift和Tickets
    public Image imgShopGift;
    public Image imgShopDiamond;
    public Image imgSpecial;//这个是特殊界面
    public Image imgSpecialItem;//这个是图片
    public Image imgDes;//这个是下方具体文字描述
    public Image imgGift0,imgGift1,imgGift2;

    public Text txtPlayerTickets;
    public Text txtPlayerCoins;
    public Text txtPlayerNos;
    public Text txtPlayerStars;
    public Text txtPrice;

    /// <summary>
    /// A gift whose PlayerManager flag is set shows nobuy and has its button disabled; a gift not
    /// yet held shows buy.
    /// </summary>
    public Sprite nobuy;
    public Sprite buy;

    /// <summary>
    /// ShowGift and ShowDiamond swap these sprites so that only one tab looks selected.
    /// </summary>
    public Sprite showDiamondSelected;
    public Sprite showDiamondNoselected;
    public Sprite showGiftSelected;
    public Sprite showGiftNoselected;

    /// <summary>
    /// Both arrays are indexed by specialIndex, so each needs at least three entries to cover the 0
    /// to 2 range used by UpdateSpecialInfo.
    /// </summary>
    public Sprite[] specials;//商店里左右侧显示
    public Sprite[] specialDes;//商店下方显示

    /// <summary>
    /// Hidden while any shop sub-panel is open, and shown again by HidePanel.
    /// </summary>
    public GameObject CarPos;
    /// <summary>
    /// The selected special gift, from 0 to 2. OnBtnBuyClick buys this gift, and UpdateShopInfo
    /// re-applies it.
    /// </summary>
    int specialIndex = 0;
    /// <summary>
    /// Static, so a callback can request a counter refresh without a ShopView reference. Update
    /// consumes the request by clearing the flag and then redrawing.
    /// </summary>
    public static bool updateFlag = false;
    /// <summary>
    /// Three buttons (btnBack, btnCloseShop and btnClose) all close the shop. Each indexed button
    /// passes its own slot number to a handler shared by its group.
    /// </summary>
    public override void Awake()
    {
        base.Awake();



        RegisterBtn(btnBack, HidePanel);
        RegisterBtn(btnCloseShop, HidePanel);

        RegisterBtn(btnShopItem0, OnBtnShopItem, 0);
        RegisterBtn(btnShopItem1, OnBtnShopItem, 1);
        RegisterBtn(btnShopItem2, OnBtnShopItem, 2);
        RegisterBtn(btnShopItem3, OnBtnShopItem, 3);
        RegisterBtn(btnShopItem4, OnBtnShopItem, 4);
        RegisterBtn(btnShopItem5, OnBtnShopItem, 5);
        RegisterBtn(btnShopItem6, OnBtnShopItem, 6);
        RegisterBtn(btnShopItem7, OnBtnShopItem, 7);
        RegisterBtn(btnShopItem8, OnBtnShopItem, 8);
        RegisterBtn(btnShopItem9, OnBtnShopItem, 9);


        RegisterBtn(btnGift0, OnBtnGiftClick, 0);
        RegisterBtn(btnGift1, OnBtnGiftClick, 1);
        RegisterBtn(btnGift2, OnBtnGiftClick, 2);
        // The special buttons only select an offer; btnBuy makes the purchase for whichever offer
        // is selected.
        RegisterBtn(btnSpecial0, UpdateSpecialInfo, 0);
        RegisterBtn(btnSpecial1, UpdateSpecialInfo, 1);
        RegisterBtn(btnSpecial2, UpdateSpecialInfo, 2);

        RegisterBtn(btnNos0, OnBtnNosClick, 0);
        RegisterBtn(btnNos1, OnBtnNosClick, 1);
        RegisterBtn(btnNos2, OnBtnNosClick, 2);
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);

        RegisterBtn(btnBuy, OnBtnBuyClick);

        RegisterBtn(btnShowGift, ShowGift);
        RegisterBtn(btnShowDiamond, ShowDiamond);

        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);
    }

    /// <summary>
    /// Starts the free-coin ad flow. It differs from OnBtnGetFreeNosClick only in the videoType
    /// value and the AdGetType set before the shared GameManager.GetFreeCoint call.
    /// </summary>
    void OnBtnGetFreeCoinsClick() 
    {
        Debug.Log("+++ Coin_4");
        AdVedioCallBack.videoType = 4;
        GameMgr.gt = AdGetType.Coins;
        GameManager.GetFreeCoint();
    }

    void OnBtnGetFreeNosClick() 
    {
        Debug.Log("+++ Nos_4");
        AdVedioCallBack.videoType = 9;
        GameMgr.gt = AdGetType.Nos;
        GameManager.GetFreeCoint();
    }

    /// <summary>
    /// Slots 0 and 4 are local trades: 5 tickets for 2500 coins, and 10 tickets for 5000 coins.
    /// Every other slot from 1 to 9 starts a store purchase by product ID, and an index outside 0
    /// to 9 does nothing.
    /// </summary>
    void OnBtnShopItem(int i) 
    {
        switch (i)
        {
            case 0:
                TradeTicketsForCoins(5, 2500);
                break;
            case 1:
                StoreClass.storeClass.DoIapPurchase("100.diamonds");
                break;
            case 2:
                StoreClass.storeClass.DoIapPurchase("210.diamonds");
                break;
            case 3:
                StoreClass.storeClass.DoIapPurchase("340.diamonds");
                break;
        
        
        
            case 4:
                TradeTicketsForCoins(10, 5000);
                break;
            case 5:
                StoreClass.storeClass.DoIapPurchase("600.diamonds");
                break;
            case 6:
                StoreClass.storeClass.DoIapPurchase("950.diamonds");
                break;
            case 7:
                StoreClass.storeClass.DoIapPurchase("2000.diamonds");
                break;
            case 8:
                StoreClass.storeClass.DoIapPurchase("3500.diamonds");
                break;
            case 9:
                StoreClass.storeClass.DoIapPurchase("7500.diamonds");
                break;

        }
    }

    /// <summary>
    /// Both tab methods also hide the Nos panel and swap the two tab sprites so that exactly one
    /// tab appears selected.
    /// </summary>
    void ShowGift() 
    {
        imgShopGift.gameObject.SetActive(true);
        imgShopDiamond.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        btnShowDiamond.image.sprite = showDiamondNoselected;
        btnShowGift.image.sprite = showGiftSelected;
    }

    void ShowDiamond() 
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);
        btnShowGift.image.sprite = showGiftNoselected;
        btnShowDiamond.image.sprite = showDiamondSelected;
    }

    /// <summary>
    /// Maps the three Nos pack buttons to product IDs; any other index does nothing.
    /// </summary>
    void OnBtnNosClick(int i) 
    {
        switch (i) 
        {
            case 0:
                StoreClass.storeClass.DoIapPurchase("30.nos");
                break;
            case 1:
                StoreClass.storeClass.DoIapPurchase("75.nos");
                break;
            case 2:
                StoreClass.storeClass.DoIapPurchase("150.nos");
                break;
        }
    }

    /// <summary>
    /// The slot index is ignored, so all three gift buttons make the same BuyGift call.
    /// </summary>
    void OnBtnGiftClick(int i) 
    {
        Adunion4Unity.Instance.BuyGift();
    }

    /// <summary>
    /// Buys the special gift chosen through UpdateSpecialInfo, with specialIndex 0, 1 and 2 mapping
    /// to gift1, gift2 and gift3.
    /// </summary>
    void OnBtnBuyClick() 
    {
        switch (specialIndex)
        {
            case 0:
                StoreClass.storeClass.DoIapPurchase("gift1");
                break;
            case 1:
                StoreClass.storeClass.DoIapPurchase("gift2");
                break;
            case 2:
                StoreClass.storeClass.DoIapPurchase("gift3");
                break;
        }
    }

    /// <summary>
    /// Selects special gift i and redraws the special panel. The chosen button is tinted grey
    /// (81/255 is about 0.32 per channel, with alpha 183/255, about 0.72), and btnBuy is enabled
    /// only if the player does not already hold that gift. For example, i = 1 disables buying when
    /// Gift1 is true, and shows specials[1], specialDes[1] and giftprices[1] followed by a dollar
    /// sign.
    /// </summary>
    void UpdateSpecialInfo(int i) 
    {
        specialIndex = i;
        // All three buttons are reset before tinting, so a button selected earlier does not stay
        // grey.
        btnSpecial0.image.color = Color.white;
        btnSpecial1.image.color = Color.white;
        btnSpecial2.image.color = Color.white;
        switch (specialIndex)
        {
            case 0:
                btnBuy.interactable = !PlayerManager.Instance.Gift0;
                btnSpecial0.image.color = new Color(81.0f/255.0f,81.0f/255.0f,81.0f/255.0f,183.0f/255.0f);
                break;
            case 1:
                btnBuy.interactable = !PlayerManager.Instance.Gift1;
                btnSpecial1.image.color = new Color(81.0f / 255.0f, 81.0f / 255.0f, 81.0f / 255.0f, 183.0f / 255.0f);
                break;
            case 2:
                btnBuy.interactable = !PlayerManager.Instance.Gift2;
                btnSpecial2.image.color = new Color(81.0f / 255.0f, 81.0f / 255.0f, 81.0f / 255.0f, 183.0f / 255.0f);
                break;
        }
        imgSpecialItem.sprite = specials[specialIndex];
        imgDes.sprite = specialDes[specialIndex];
        // Gives the description image the size of the sprite just assigned.
        imgDes.SetNativeSize();
        txtPrice.text = GameData.giftprices[specialIndex] + "$";
    }
    
    /// <summary>
    /// Coins are added and the counters redrawn only when GetTickets(dia) returns true. When it
    /// returns false, the player sees a message and no coins are added. For example, (5, 2500)
    /// gives 2500 coins only if the 5-ticket check passes.
    /// </summary>
    void TradeTicketsForCoins(int dia,int coin) 
    {
        if (PlayerManager.Instance.GetTickets(dia))
        {
            PlayerManager.Instance.AddCoins(coin);
            UpdateTopTexts();
        }
        else
        {
            MessageWindow.Instance.ShowMessage("NOT Enough Tickets");
		}
    }

    /// <summary>
    /// Opens the normal shop on the diamond tab for i = 0, or on the gift tab for i = 1; any other
    /// i leaves the tab objects as they were. It also shows the video icon and sets callbackType to
    /// 2, which is what makes Update start polling the icon area.
    /// </summary>
    public void ShowShopNomalPanel(int i)
    {
        Debug.Log("+++ ShowPanel");
        Adunion4Unity.Instance.ShowVideoIcon("diamond_icon", "14", 57, 10, 0, 0, true);
        AdVedioCallBack.callbackType = 2;
        UIGameObject.SetActive(true);
        imgNomal.gameObject.SetActive(true);
        UpdateTopTexts();

        // A gift the player already holds gets the nobuy sprite and a disabled button.
        // UpdateShopInfo repeats this same check.
        if (PlayerManager.Instance.Gift0)
        {
            imgGift0.sprite = nobuy;
            btnGift0.interactable = false;
        }
        else
        {
            imgGift0.sprite = buy;
            btnGift0.interactable = true;
        }
        if (PlayerManager.Instance.Gift1)
        {
            imgGift1.sprite = nobuy;
            btnGift1.interactable = false;
        }
        else
        {
            imgGift1.sprite = buy;
            btnGift1.interactable = true;
        }
        if (PlayerManager.Instance.Gift2)
        {
            imgGift2.sprite = nobuy;
            btnGift2.interactable = false;
        }
        else
        {
            imgGift2.sprite = buy;
            btnGift2.interactable = true;
        }
        // Hides the special panel, the car display, and the map and car views so that only the
        // shop stays visible.
        imgSpecial.gameObject.SetActive(false);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();

        if (i == 0)
        {
            ShowDiamond();
        }
        else if (i == 1)
        {
            ShowGift();
        }
    }
    
    /// <summary>
    /// Opens the special-offer panel. Unlike the normal panel, it neither shows the video icon nor
    /// sets callbackType.
    /// </summary>
    public void ShowShopimgSpecialPanel()
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        imgNomal.gameObject.SetActive(false);
        imgSpecial.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
        // With int arguments, Random.Range excludes its upper bound, so the offer picked is 0, 1
        // or 2, matching the three special buttons and sprite arrays.
        UpdateSpecialInfo(Random.Range(0, 3));
    }

    /// <summary>
    /// Opens the Nos pack panel and hides the normal panel, the special panel and the car views.
    /// </summary>
    public void ShowShopNosPanel() 
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        imgNomal.gameObject.SetActive(false);
        imgSpecial.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
    }

    /// <summary>
    /// Closes the shop by hiding the video icon and the shop UI, then restores CarPos and CarsView.
    /// </summary>
    public void HidePanel()
    {
        Debug.Log("+++ HidePanel");
        Adunion4Unity.Instance.HiddenVideoIcon();
        UIGameObject.SetActive(false);
        CarPos.gameObject.SetActive(true);
        CarsView.Instance.ShowPanel();
        
    }

    /// <summary>
    /// Copies the four PlayerManager counters into the header texts. Trades, the update flag and
    /// every Show method all redraw through this method.
    /// </summary>
    void UpdateTopTexts()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();
    }


    /// <summary>
    /// Refreshes whichever sub-panel is active: the gift buttons on the normal panel, or the
    /// current special offer through UpdateSpecialInfo. The Nos panel needs only the header
    /// counters.
    /// </summary>
    public void UpdateShopInfo()
    {
        UpdateTopTexts();
        if (imgNomal.gameObject.activeSelf == true)
        {
            if (PlayerManager.Instance.Gift0)
            {
                imgGift0.sprite = nobuy;
                btnGift0.interactable = false;
            }
            else
            {
                imgGift0.sprite = buy;
                btnGift0.interactable = true;
            }
            if (PlayerManager.Instance.Gift1)
            {
                imgGift1.sprite = nobuy;
                btnGift1.interactable = false;
            }
            else
            {
                imgGift1.sprite = buy;
                btnGift1.interactable = true;
            }
            if (PlayerManager.Instance.Gift2)
            {
                imgGift2.sprite = nobuy;
                btnGift2.interactable = false;
            }
            else
            {
                imgGift2.sprite = buy;
                btnGift2.interactable = true;
            }
        }
        else if (imgSpecial.gameObject.activeSelf == true)
        {
            UpdateSpecialInfo(specialIndex);
        }
    }


	
	// Update is called once per frame
	public void Update ()
    {

        // The flag is cleared before redrawing, so one request produces one refresh.
        if (updateFlag == true)
        {
            updateFlag = false;
            UpdateTopTexts();
        }
        
		// Polled every frame while callbackType is 2. A hit on the icon area plays video "14" and
		// registers VideoCallBack_4 as the reward handler.
		if( AdVedioCallBack.callbackType == 2 )
		{
            if( Adunion4Unity.Instance.CheckInVideoIconArea() == true)
            {
                Adunion4Unity.Instance.ShowVideoAd("14");
                AdVedioCallBack.Instance.SetCallback(VideoCallBack_4);
            }
		}
		
	
	}

    /// <summary>
    /// Reward for the shop video: adds 10 tickets, which the player is told are diamonds. It sets
    /// updateFlag rather than redrawing directly, which leaves the refresh to the next Update.
    /// </summary>
    public void VideoCallBack_4()
    {
        PlayerManager.Instance.AddTickets(10);
        MessageWindow.Instance.ShowMessage("Got 10 Diamond.");
        updateFlag = true;
    }
}
