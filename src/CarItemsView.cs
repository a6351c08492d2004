/*
 * Shows one paint or wheel item in a scroller, with the enum field choosing how it is drawn and
 * which garage method it reports to. A tap always posts a change notification. On a locked item, a
 * tap also opens an unlock prompt. BuyYes and WatchBuyOk both mark the record unlocked, hide the
 * lock and post the notification again. Only BuyYes takes the price from the player's money.
 */
using DarkTonic.MasterAudio;
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;



public class CarItemsView : EnhancedScrollerCellView
{

    public enum ItemType{
        wheel,
        paint
    }
    public GameDataEditor.GDEItemData _data;

    public Image view;
    public GameObject lockObj;

    public ItemType type;

    public Garage garage;
    public int number;

    private int _number;
    public void SetData(GameDataEditor.GDEItemData data)
    {
        _data = data;

        RefreshCellView();
    }

    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);
        // Paint items show their colour as the image tint, while wheel items load an icon sprite
        // from Resources under "Icon/".
        if(type == ItemType.paint){
            view.color = _data.paintcolor;
        }else{
            view.overrideSprite = Resources.Load<Sprite>("Icon/"+_data.icon);
        }
    }

    public void SetLock(bool isLock = true){
        lockObj.SetActive(isLock);
    }

    public void OnClick(){
        if(_data.isunlcok){
            WatchAdToUnlockItem.CloseInfo();
        }else{
            if(type == CarItemsView.ItemType.paint){
                // The last two arguments match the names of the BuyYes and WatchBuyOk methods
                // below, which nothing in this class calls directly.
                WatchAdToUnlockItem.AddInfo(this.gameObject,"Do you wanna unlock this paint?",_data.money.ToString(),"BuyYes","WatchBuyOk");
            }
            if(type == CarItemsView.ItemType.wheel){
                WatchAdToUnlockItem.AddInfo(this.gameObject,"Do you wanna unlock this tyre?",_data.money.ToString(),"BuyYes","WatchBuyOk");
            }
        }
        // Posted whether or not the item is unlocked, so the notification also goes out for items
        // still behind the prompt.
        ChangeData();
    }

    private void ChangeData(){
        if(this.type == CarItemsView.ItemType.paint){
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if(this.type == CarItemsView.ItemType.wheel){
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }

    /// <summary>
    /// Unlocks the item without changing the player's money, unlike BuyYes.
    /// </summary>
    void WatchBuyOk(){
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }
    void BuyYes(){
        // Takes _data.money from the player's balance.
        Main.Sington().GetUserData().money -= _data.money;
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    void GoShop(){
        WidgetManager.Instance.Push(WidgetName.ShopPanle,true,false,false,false);
    }

    public void OnClick_Jump(){
        int cell_i = this.dataIndex - this.parentEnhancedScroller.centerNumber;
        if(cell_i < 0){
            cell_i = this.dataIndex - this.parentEnhancedScroller.centerNumber + this.parentEnhancedScroller.NumberOfCells;
        }
        // Saved at click time so JumpOver, run when the 0.2 s tween finishes, passes the tapped
        // item's number to the garage method that matches its type.
        _number = number;
        this.parentEnhancedScroller.JumpToDataIndex(cell_i,
                                    0f,
                                     0f,
                                     true,
                                    EnhancedScroller.TweenType.linear,
                                    0.2f,
                                    JumpOver);
    }

    public void JumpOver(){
        if(type == ItemType.paint){
            garage.PaintDragEnd(_number);
        }
        if(type == ItemType.wheel){
            garage.WheelDragEnd(_number);
        }
    }

}
