using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Named notifications between components. An observer's method named like the notification is
/// called with a Notification (or with nothing); observers destroyed with their scene are dropped.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component aSender, string aName, Hashtable aData)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }

    private static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        list.Add(observer);
    }

    /// <summary>
    /// The handler's own name is the notification name.
    /// </summary>
    public void AddObserver(Component observer, System.Action<Notification> handler)
    {
        AddObserver(observer, handler.Method.Name);
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list))
        {
            return;
        }
        list.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName, aData);
        // A copy, so handlers may add observers while this one is sent.
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(aName, note, SendMessageOptions.DontRequireReceiver);
        }
    }
}
