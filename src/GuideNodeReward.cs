/*
 * Collects a guide node when a collider named ParkCube touches it. It spawns the effect, remembers
 * the root object of whatever entered, notifies the game and plays a sound. In free mode the node
 * is handed back to the FreeModeRandomPoint on its parent and the game rule records a reward node.
 * Otherwise a message named by EnterSendMassage is sent upward with the player object.
 * OnTriggerEnter handles only free mode, while BusEnter is a once-only path gated on an active
 * MissionNode.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class GuideNodeReward : MonoBehaviour {
    
    public GameObject eatEffect;
    public GameObject playerObj;
    public bool useRotate;
    public string eatSound = "Checkpoint";
    public string EnterSendMassage = "EnterMessage";
    public bool useArrow=true;
    bool doOnce=true;
    void Start () {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            BusEnterFreeMode(other);
        }
    }

    public void BusEnterFreeMode(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            Instantiate(eatEffect, transform.position, transform.rotation);
            playerObj = other.transform.root.gameObject;

            SendEnterMessage();

            MasterAudio.PlaySound(eatSound);
        }
    }

    /// <summary>
    /// 进入引导节点
    /// </summary>
    public void BusEnter(Collider other)
    {
        // doOnce lets this path fire a single time per node, and only while the MissionNode on
        // this object is active.
        if (other.gameObject.name == "ParkCube"&&GetComponent<MissionNode>().isActive&&doOnce)
        {
            doOnce = false;
            Instantiate(eatEffect,transform.position,transform.rotation);
            playerObj = other.transform.root.gameObject;
           
            SendEnterMessage();
            
            MasterAudio.PlaySound(eatSound);
        }
    }
    public void SendEnterMessage()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            // This requires a FreeModeRandomPoint on the parent; removePoint also deactivates this
            // object.
            transform.parent.GetComponent<FreeModeRandomPoint>().removePoint(gameObject);
            CarParkGameRule.single.FreeModeGetRewardNode();
        }
        else
        {
            // DontRequireReceiver means no error is raised if nothing handles the message.
            gameObject.SendMessageUpwards(EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);

            CarParkGameRule.single.OnFreeModeCheckPointEnter();
        }
    }
}
