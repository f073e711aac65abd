// Stand-in for the NotificationCenter script (not the original): observers by notification name; posting sends the Notification to each live observer by SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component aSender, string aName, Hashtable aData = null)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }

    static NotificationCenter defaultCenter;
    static NotificationCenter() { EngineHost.WorldReset += Forget; }
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null) defaultCenter = new NotificationCenter();
            return defaultCenter;
        }
    }

    static void Forget()
    {
        defaultCenter = null;
    }

    public void AddObserver(Component observer, string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData = null)
    {
        Notification aNotification = new Notification(aSender, aName, aData);
        List<Component> list;
        if (string.IsNullOrEmpty(aNotification.name) || !observers.TryGetValue(aNotification.name, out list)) return;
        list.RemoveAll(o => o == null);
        foreach (Component o in list.ToArray())
            if (o != null) o.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
    }
}
