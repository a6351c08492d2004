using UnityEngine;

/// <summary>
/// The goods on the truck's bed: starts from the level's goods count (Main.GoodsNum) and loses one
/// for each goods piece (tag "Goods") that leaves the trigger, posting GoodChange each time. FenLi
/// separates the goods from the truck, after which leaving pieces no longer count as lost.
/// </summary>
public class GoodTriger : MonoBehaviour
{
    public int totleGoods;
    public bool isFenLi;

    void Start()
    {
        totleGoods = Main.Sington().GoodsNum(Main.Sington().GetUserData().nowlevel);
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }

    public void FenLi()
    {
        isFenLi = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (isFenLi || other.gameObject.tag != "Goods")
            return;
        totleGoods--;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
}
