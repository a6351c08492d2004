/*
 * Displays one car in the buy-car scroller and, when tapped, scrolls that cell into place and then
 * passes its car number to the garage. SetData stores the car record before refreshing, because
 * RefreshCellView reads the lock flag, icon path and gift marker from it.
 */
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

public class BuyCarItemView : EnhancedScrollerCellView
{
    private GameDataEditor.GDECarData _data;

    public Image view;
    public GameObject lockObj;
    public GameObject   giftImage;

    public Garage garage;
    public int number;

    private int _number;
    public void SetData(GameDataEditor.GDECarData data)
    {
        _data = data;

        RefreshCellView();
    }

    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);
        
        view.overrideSprite = Resources.Load<Sprite>("Icon/CarIcons/"+_data.iconPath);
        view.SetNativeSize();
        
        if(_data.buycarneedrealmoney == "gift"){
            giftImage.SetActive(true);
        }else{
            giftImage.SetActive(false);
        }
    }

    public void SetLock(bool isLock = true){
        lockObj.SetActive(isLock);
    }

    public void OnClick(){
        // Offset the data index back by centerNumber, wrapping negatives by the cell count:
        // dataIndex 1, centerNumber 2 and 12 cells give -1, then 11.
        int cell_i = this.dataIndex - this.parentEnhancedScroller.centerNumber;
        if(cell_i < 0){
            cell_i = this.dataIndex - this.parentEnhancedScroller.centerNumber + this.parentEnhancedScroller.NumberOfCells;
        }
        // Copied at click time so JumpOver, which runs when the 0.2 s tween ends, reports the
        // tapped car even if the cell is reused before then.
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
        garage.BuyCarDragEnd(_number);
    }

}
