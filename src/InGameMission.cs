using UnityEngine;
using GameDataEditor;

/// <summary>
/// The targets the mission arrow leads to: the active MissionNodes of the level, main ones or the
/// other ones.
/// </summary>
public class InGameMission : MonoBehaviour
{
    /// <summary>The targets are the scene's MissionNodes; the level data adds none.</summary>
    public void InitData(GDELevelDataData data)
    {
    }

    /// <summary>The nearest active node of the asked kind, or null if none is left.</summary>
    public Transform GetNearestTarget(Transform from, bool other)
    {
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (MissionNode node in FindObjectsOfType<MissionNode>())
        {
            if (!node.isActive || node.isOther != other)
                continue;
            float distance = (node.transform.position - from.position).sqrMagnitude;
            if (distance < best)
            {
                best = distance;
                nearest = node.transform;
            }
        }
        return nearest;
    }
}
