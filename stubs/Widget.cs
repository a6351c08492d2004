// Stand-in for the eeGames widget system (eeGames.Widget): a stack of panels made from the prefabs at Resources "Widgets/<name>".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle, OutletsTipPanel, RemoveAdTipPanel, DailyBonusPanel, FirstPurchasePanel }

    public class Widget : MonoBehaviour
    {
        public UnityEvent OnHide = new UnityEvent();
        internal WidgetName widgetName;

        protected virtual void Awake() { }

        /// <summary>Takes the widget off the stack (widgets call it when destroyed).</summary>
        public void DestroyWidget()
        {
            WidgetManager.Instance.stack.Remove(this);
        }
    }

    public class WidgetManager
    {
        static WidgetManager instance;
        internal readonly List<Widget> stack = new List<Widget>();

        public static WidgetManager Instance
        {
            get { return instance ?? (instance = new WidgetManager()); }
        }

        public int nowStackSize
        {
            get
            {
                stack.RemoveAll(w => w == null);
                return stack.Count;
            }
        }

        public void Push(WidgetName widgetName, bool hidePrevious = true, bool playTween = true, bool flag3 = false, bool flag4 = false)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("Widgets/" + widgetName));
            go.name = widgetName.ToString();
            go.SetActive(true);
            Widget w = go.GetComponent<Widget>();
            w.widgetName = widgetName;
            stack.Add(w);
        }

        public Widget GetWidget(WidgetName widgetName)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i] != null && stack[i].widgetName == widgetName)
                    return stack[i];
            }
            return null;
        }

        /// <summary>Hides the top widget, invokes its OnHide and destroys it.</summary>
        public void Pop(bool playTween = true)
        {
            if (nowStackSize == 0)
                return;
            Widget w = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            w.gameObject.SetActive(false);
            w.OnHide.Invoke();
            Object.Destroy(w.gameObject);
        }
    }
}
