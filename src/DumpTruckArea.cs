using UnityEngine;

/// <summary>
/// The truck's bed. While transfer is on, a loader shovel inside pours its ore into the bed over
/// transferTime; the game rule is told whether the shovel touches the truck.
/// </summary>
public class DumpTruckArea : MonoBehaviour
{
    public PitArea pitArea;
    public bool transfer;
    public float transferTime = 2f;
    LoaderArea shovel;

    public void ToggleTransfer(bool flag)
    {
        transfer = flag;
    }

    void OnTriggerEnter(Collider other)
    {
        LoaderArea area = other.GetComponent<LoaderArea>();
        if (area != null)
        {
            shovel = area;
            CarParkGameRule.single.loaderIsTriggerTruck = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<LoaderArea>() != null)
        {
            shovel = null;
            CarParkGameRule.single.loaderIsTriggerTruck = false;
        }
    }

    void Update()
    {
        if (!transfer || shovel == null || shovel.pitArea.value <= 0)
            return;
        float amount = Mathf.Min(shovel.pitArea.value, Time.deltaTime / transferTime);
        shovel.pitArea.FreshValue(shovel.pitArea.value - amount);
        pitArea.FreshValue(pitArea.value + amount);
    }
}
