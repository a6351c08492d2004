/*
 * Shows one buyable car item (wheel, paint or side rail) and keeps its lock state. LoadData stores
 * the item record and draws it locked or unlocked. OnClick either applies an unlocked item or
 * opens an unlock dialog. The dialog is given this gameObject and the names of BuyYes (pay with
 * coins) and WatchBuyOk (unlock without paying). Both of those set data.isunlcok, redraw with
 * SetUnLock and call ChangeData, which posts a notification that depends on the item type.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using eeGames.Widget;

public class ItemBuyButton : MonoBehaviour {

    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;


    public GameDataEditor.GDEItemData data;
    /// <summary>
    /// Set per button; it chooses the dialog text, the notification name and how the icon is
    /// tinted.
    /// </summary>
    public ItemType type;
  

    public enum ItemType
    {
        wheel,paint,board
    }

    private void Start()
    {
       

    }

    public void LoadData(GameDataEditor.GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();

        }
        else
        {
            SetLock();
        }
    }


    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        // Unlocked items only apply the selection. Locked items change state only through the
        // dialog's two callbacks.
        if (data.isunlcok) {

            ChangeData();
            
            
        } else {
            if (type == ItemType.paint) {
                // The three branches differ only in the dialog text; the price string comes from
                // data.money.
                WatchAdToUnlockItem.AddInfo (gameObject, "Do you wanna unlock this paint?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            
            }
            if (type == ItemType.wheel) {
                WatchAdToUnlockItem.AddInfo (gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), "BuyYes", "WatchBuyOk");

            }
           
            if (type == ItemType.board) {
                WatchAdToUnlockItem.AddInfo (gameObject, "Do you wanna unlock this side rail?", data.money.ToString(), "BuyYes", "WatchBuyOk");

            }
            
        }
    }
	private void WatchBuyOk(){

		// Unlocks the item without touching the coin balance, unlike BuyYes.
		data.isunlcok = true;
		SetUnLock();
		ChangeData();
		MasterAudio.PlaySound("Buy");
	}

    private void ChangeData()
    {
        if(type == ItemType.paint)
        NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        if (type == ItemType.wheel)
        NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        if (type == ItemType.board)
        NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
    }

    private void BuyYes()
    {
        // The coins step takes data.money from the balance.
        Main.Sington().GetUserData().money -= data.money;
        data.isunlcok = true;
        SetUnLock();
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    private void GoShop()
    {

        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
    }


    private void SetLock()
    {
        // Multiplying a Color also scales its alpha: (1, 0.4, 0.2, 1) becomes (0.5, 0.2, 0.1,
        // 0.5). Alpha is therefore set back to 1 before the colour is used.
        Color color  = data.paintcolor * 0.5f;
        
        if (type == ItemType.paint)
        {
            color.a = 1;
           
            paintColor.color = color;
        }

        if (type == ItemType.wheel)
        {
            // Wheels and rails ignore paintcolor and get a mid-grey (0.5, 0.5, 0.5, 1) tint
            // instead.
            color = Color.white * 0.5f;
            
            color.a = 1;
            paintColor.color = color;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }

        if (type == ItemType.board)
        {
			 color = Color.white * 0.5f;
            
            color.a = 1;
            paintColor.color = color;
            paintColor.SetNativeSize();
        }
		 // The frame is dimmed to the same grey for every type, then the lock icon and the price
		 // are shown.
		 color = Color.white * 0.5f;
        
        color.a = 1;
        button.color = color;
        carlock.gameObject.SetActive(true);

        needmoney.text = "" + data.money;
    }

    private void SetUnLock() {
            // Paint items keep their swatch colour. The wheel and rail branches below overwrite it
            // with white and swap the sprite; the rail uses the shared Installed icon.
            paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.board)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);

    }

}
