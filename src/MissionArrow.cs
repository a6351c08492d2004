using UnityEngine;

/// <summary>
/// The mission arrow: turns flat towards lookTarget and hides its model while there is none.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;
    public Renderer model;

    void Update()
    {
        model.gameObject.SetActive(lookTarget != null);
        if (lookTarget == null)
            return;
        Vector3 direction = lookTarget.position - transform.position;
        direction.y = 0;
        if (direction.sqrMagnitude > 0)
        {
            transform.forward = direction;
        }
    }

    public void ChangeColor(Color color)
    {
        model.material.color = color;
    }
}
