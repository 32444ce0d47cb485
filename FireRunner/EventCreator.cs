/*
 * Dispatches a bubbling, cancelable event of the given type at a target in a Gecko page.
 */
using Gecko;
using Gecko.DOM;
using Gecko.WebIDL;

namespace FireRunner
{
    public class EventCreator
    {
        public static void Create(GeckoWebBrowser webbrowser, DomEventTarget target, string type)
        {
            var evt = webbrowser.Document.CreateEvent("MouseEvent");
            // Wraps the created event so InitEvent can set its type before dispatch.
            var headEvent = new Event(webbrowser.Window.DomWindow, (evt.DomEvent as nsISupports));

            headEvent.InitEvent(type, true, true);
            target.DispatchEvent(evt);
        }
    }
}
