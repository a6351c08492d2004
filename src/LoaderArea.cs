using UnityEngine;

/// <summary>
/// The loader's shovel: the ore it holds and the spill shown on a crash.
/// </summary>
public class LoaderArea : MonoBehaviour
{
    public PitArea pitArea;
    public GameObject partices;//撒矿粒子

    /// <summary>The spill shows only if the shovel holds ore.</summary>
    public void isShowPartices()
    {
        partices.SetActive(pitArea.value > 0);
    }
}
