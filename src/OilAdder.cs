using UnityEngine;

/// <summary>
/// The player's fuel ("life") in percent of a tank; a reward adds to it, up to a full tank.
/// </summary>
public class OilAdder
{
    static OilAdder sington;
    public int playerLife;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            sington = new OilAdder();
        }
        return sington;
    }

    public void WatchADsdPlayerLife(int percent)
    {
        playerLife = Mathf.Min(100, playerLife + percent);
        Debug.Log("Fuel " + playerLife + "%");
    }
}
