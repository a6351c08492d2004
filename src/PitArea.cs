using UnityEngine;

/// <summary>
/// The ore held by a pit, the truck's bed or the loader's shovel: value runs from 0 (empty) to 1
/// (full) and the ore model shows while there is any.
/// </summary>
public class PitArea : MonoBehaviour
{
    public float value;
    public GameObject ore;

    /// <summary>0 empties the pit, 1 fills it.</summary>
    public void ForceSetState(int state)
    {
        FreshValue(state);
    }

    public void FreshValue(float newValue)
    {
        value = Mathf.Clamp01(newValue);
        ore.SetActive(value > 0);
    }
}
