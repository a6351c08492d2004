using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using System.Linq;
using eeGames.Widget;

/// <summary>
/// Delegate for a looping car scroller, which holds the garage's car list repeated dataNumberMuti
/// times so the strip can wrap around.
/// </summary>
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Holds garage.cars repeated dataNumberMuti times. With 5 cars and a multiplier of 3 it holds
    /// 15 entries, and entries 0, 5 and 10 are the same car.
    /// </summary>
    private SmallList<GameDataEditor.GDECarData> _data;

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    // This just tells the scroller how large the cell views should be
    public float CellViewSize = 113f;

    public Garage garage;

    public int startNumber = 2;

    // Use this for initialization
    void Start()
    {
        // Tell the Scroller that this script will be its delegate
        scroller.Delegate = this;

        // this tells the scroller to reload its data
        LoadData();
    }

    /// <summary>
    /// Jumps straight to item_i. The offset of -2 lines the chosen car up with the centred slot. If
    /// no data has been built yet, the list is loaded first, so the index is always worked out from
    /// a filled list.
    /// </summary>
    public void JumpTo(int item_i){
        Debug.Log("==========1========="+"JumpTo:"+item_i);
        if(_data != null)
        {
            Debug.Log("==========2========="+"JumpTo:"+item_i);
            // With 15 entries and item_i 1, the target index is 15 - 2 + 1 = 14.
            scroller.JumpToDataIndex(_data.Count - 2 + item_i,
                                    0,
                                     0,
                                     true,
                                    EnhancedScroller.TweenType.immediate,
                                     0);
        }else{
            LoadData();
            scroller.JumpToDataIndex( _data.Count - 2 + item_i,
                                0,
                                0,
                                true,
                                EnhancedScroller.TweenType.immediate,
                                0);
        }
    }

    /// <summary>
    /// Rebuilds the repeated list from garage.cars and then asks the scroller to reload. It must
    /// run after scroller.Delegate is set, because ReloadData calls back into GetNumberOfCells.
    /// </summary>
    public void LoadData()
    {
        // create some data
        _data = new SmallList<GameDataEditor.GDECarData>();
        
        for (var j = 0; j < scroller.dataNumberMuti; j++){
            for (var i = 0; i < garage.cars.Count; ++i)
            {
                _data.Add( garage.cars[i]);
            }
        }

        // tell the scroller to reload now that we have the data
        scroller.ReloadData();
    }

    /// <summary>
    /// Refills the list in place. The scroller only rebuilds its cell layout when reloadData is
    /// true; otherwise the cells that are already visible are just re-bound to the new data. If
    /// nothing has been loaded yet, this does nothing.
    /// </summary>
    public void freshData(bool reloadData){
        if(_data != null){
            _data.Clear();
            
            for (var j = 0; j < scroller.dataNumberMuti; j++){
                for (var i = 0; i < garage.cars.Count; ++i)
                {
                    _data.Add( garage.cars[i]);
                }
            }
            if(reloadData){
                scroller.ReloadData();
            }

            scroller.RefreshActiveCellViews();
        }
    }

    /// <summary>
    /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
    /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
    /// cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return CellViewSize;
    }

    /// <summary>
    /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
    /// Some examples of this would be headers, footers, and other grouping cells.
    /// </summary>
    /// <param name="scroller">The scroller requesting teh cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // first, we get a cell from the scroller by passing a prefab.
        // if the scroller finds one it can recycle it will do so, otherwise
        // it will create a new cell.
        BuyCarItemView cellView = scroller.GetCellView(cellViewPrefab) as BuyCarItemView;
        // The cell's number is its position within one copy of the list. With 15 entries, a
        // multiplier of 3 and dataIndex 12, it is 12 % 5 = 2. If garage.cars is empty, the divisor
        // here is zero.
        cellView.name = "Cell_" + dataIndex + "_" + (dataIndex % (_data.Count/ scroller.dataNumberMuti));
        cellView.number = dataIndex % (_data.Count/ scroller.dataNumberMuti) ;
        // set the name of the game object to the cell's index.
        // this is optional, but it helps up debug the objects in 
        // the scene hierarchy.
        cellView.parentEnhancedScroller = scroller;
        cellView.garage = garage;
        // tell the cell view from system
        cellView.SetData(_data[dataIndex]);

        // return the cell to the scroller
        return cellView;
    }

}
