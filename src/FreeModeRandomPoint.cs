/*
 * Keeps a set of active task points drawn at random from a pool. Points move between points, the
 * inactive pool, and usingPoins, the active set, and are switched on or off as they move. Start
 * draws totalPoints of them. Each removal returns a point to the pool, and once changePointsNumber
 * removals have been counted, the next removal first draws that many new points.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeModeRandomPoint : MonoBehaviour {

    public List<GameObject> points;

    public List<GameObject> usingPoins;

    [Header("一次出现的任务点")]
    public int totalPoints=10;
    [Header("每过n个任务点后生成n个任务点")]
    public int changePointsNumber= 3;
    public int num;

    public Transform startPoint;
    // Use this for initialization
    void Start () {
        startRandomPoint();
    }
	
	public void startRandomPoint()
    {
        // Each pick is removed from points, so no point is drawn twice.
        for (int i = 0; i < totalPoints; i++)
        {
            int rvalue = Random.Range(0, points.Count);
            Debug.Log("int i--." + i + "num-->" + num);
            Debug.Log(points[rvalue].name);
            usingPoins.Add(points[rvalue]);
            points.RemoveAt(rvalue);
            usingPoins[usingPoins.Count - 1].SetActive(true);
        }
    }

    public void reverseRandomPoint()
    {
        for (int i = 0; i < changePointsNumber; i++)
        {
            int rvalue = Random.Range(0, points.Count);
            usingPoins.Add(points[rvalue]);
            points.RemoveAt(rvalue);
            usingPoins[usingPoins.Count - 1].SetActive(true);
        }
    }

    public void removePoint(GameObject obj)
    {
        Debug.Log("remove");
        // num counts removals since the last refill. With a value of 3, the fourth removal first
        // adds 3 points, resets num to 0, and then counts itself, leaving num at 1.
        if (num >= changePointsNumber)
        {
            reverseRandomPoint();
            num = 0;
        }
        // The refill runs before the removed point goes back into the pool, so that point cannot
        // be redrawn in the same call.
        points.Add(obj);
        usingPoins.Remove(obj);
        obj.SetActive(false);
        num++;
    }
}
