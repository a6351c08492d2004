using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Delegate for the looping paint scroller. It lists the paints of the currently selected car
/// (garage.nowCar), repeated dataNumberMuti times.
/// </summary>
public class PaintItemControl : MonoBehaviour,IEnhancedScrollerDelegate
{
    private SmallList<GameDataEditor.GDEItemData> _data;

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    // This just tells the scroller how large the cell views should be
    public float CellViewSize = 113f;

    public Garage garage;

    // Use this for initialization
    void Start()
    {
        // Tell the Scroller that this script will be its delegate
        scroller.Delegate = this;

        // this tells the scroller to reload its data
        LoadData();
    }

    public void LoadData()
    {
        // create some data
        _data = new SmallList<GameDataEditor.GDEItemData>();
        
        // Reads garage.cars[garage.nowCar], so nowCar must be a valid index before Start runs.
        // Call FreshView after changing cars, otherwise the old car's paints stay listed.
        for (var j = 0; j < scroller.dataNumberMuti; j++){
            for (var i = 0; i < garage.cars[garage.nowCar].paint_list.Count ; ++i)
            {
                _data.Add( garage.cars[garage.nowCar].paint_list[i]);
            }
        }

        // tell the scroller to reload now that we have the data
        scroller.ReloadData();
    }

    /// <summary>
    /// Jumps so that item_i sits in the centred slot. The target is placed in the second copy of
    /// the list, so there are copies on both sides to scroll into. With 4 paints and a multiplier
    /// of 3, item 0 maps to 0 - 2 + 4 = 2. If nothing has been loaded yet, this does nothing.
    /// </summary>
    public void JumpTo(int item_i){
        if(_data != null)
        {
            scroller.JumpToDataIndex(item_i - 2 + _data.Count / scroller.dataNumberMuti,
                                    0,
                                        0,
                                    true,
                                        EnhancedScroller.TweenType.immediate,
                                        0);
        }
    }

    /// <summary>
    /// Refills the list for the current car. Pass reloadData when the paint count may have changed,
    /// because RefreshActiveCellViews alone only re-binds the cells that are already shown.
    /// </summary>
    public void FreshView(bool reloadData = false){
        if(_data != null){
            _data.Clear();
            for (var j = 0; j < scroller.dataNumberMuti; j++){
                for (var i = 0; i < garage.cars[garage.nowCar].paint_list.Count ; ++i)
                {
                    _data.Add( garage.cars[garage.nowCar].paint_list[i]);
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
        CarItemsView cellView = scroller.GetCellView(cellViewPrefab) as CarItemsView;
        
        
        // The cell's number is its index within one car's paint list. With 12 entries and a
        // multiplier of 3, dataIndex 9 gives 9 % 4 = 1. An empty paint list makes the divisor
        // zero.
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
