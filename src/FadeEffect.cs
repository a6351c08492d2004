using UnityEngine;

/// <summary>
/// A screen fade: out over time, hold, back in over time. When the screen is dark (after time) the
/// message is sent to the receiver; a null receiver or empty message only fades.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    private GameObject receiver;
    private string message;

    public static void DoFade(float time, GameObject receiver, string message, float hold)
    {
        FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
        fade.receiver = receiver;
        fade.message = message;
        fade.Invoke("SendToReceiver", time);
        Destroy(fade.gameObject, time * 2 + hold);
    }

    void SendToReceiver()
    {
        if (receiver != null && !string.IsNullOrEmpty(message))
        {
            receiver.SendMessage(message);
        }
    }
}
