/*
 * Stand-in for the GeckoFX browser engine, which no registry serves and which is a renderer, not
 * rebuilt here. It holds only what EventCreator calls and what lets a caller see the result: a
 * browser with a document and a window, elements that keep listeners by event type, and events
 * that are created, initialised and dispatched as a DOM does. Nothing is loaded or drawn.
 */
using System;
using System.Collections.Generic;

namespace Gecko
{
    /// <summary>Marks a native object that a WebIDL wrapper can be built over.</summary>
    public interface nsISupports
    {
    }

    /// <summary>The native event object: its type and flags, set once by InitEvent.</summary>
    public class NativeEvent : nsISupports
    {
        public string Type { get; internal set; }
        public bool Bubbles { get; internal set; }
        public bool Cancelable { get; internal set; }
        public bool Initialized { get; internal set; }
    }

    /// <summary>What GeckoDomDocument.CreateEvent returns: a handle on one native event.</summary>
    public class GeckoEvent
    {
        public GeckoEvent(NativeEvent domEvent)
        {
            DomEvent = domEvent;
        }

        public NativeEvent DomEvent { get; }
    }

    /// <summary>A node that keeps listeners by event type and hands events to them.</summary>
    public class DomEventTarget
    {
        readonly Dictionary<string, List<Action<GeckoEvent>>> listeners = new Dictionary<string, List<Action<GeckoEvent>>>();

        public void AddEventListener(string type, Action<GeckoEvent> listener)
        {
            if (!listeners.TryGetValue(type, out var list))
            {
                listeners[type] = list = new List<Action<GeckoEvent>>();
            }
            list.Add(listener);
        }

        /// <summary>Calls the listeners of the event's type; an event never initialised is refused.</summary>
        public bool DispatchEvent(GeckoEvent evt)
        {
            if (!evt.DomEvent.Initialized)
            {
                throw new InvalidOperationException("The event has not been initialised");
            }
            if (listeners.TryGetValue(evt.DomEvent.Type, out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    listener(evt);
                }
            }
            return true;
        }
    }

    public class GeckoDomDocument : DomEventTarget
    {
        public GeckoEvent CreateEvent(string kind)
        {
            return new GeckoEvent(new NativeEvent());
        }
    }

    public class GeckoWindow
    {
        /// <summary>The window object that WebIDL wrappers are bound to.</summary>
        public object DomWindow { get; } = new object();
    }

    public class GeckoWebBrowser
    {
        public GeckoDomDocument Document { get; } = new GeckoDomDocument();
        public GeckoWindow Window { get; } = new GeckoWindow();
    }
}

namespace Gecko.DOM
{
    /// <summary>An element of the page: a target that events are dispatched to.</summary>
    public class GeckoHtmlElement : DomEventTarget
    {
    }
}

namespace Gecko.WebIDL
{
    /// <summary>WebIDL view of a native event, sharing that same object.</summary>
    public class Event
    {
        readonly NativeEvent native;

        public Event(object window, nsISupports thisObject)
        {
            native = (NativeEvent)thisObject;
        }

        public void InitEvent(string type, bool bubbles, bool cancelable)
        {
            native.Type = type;
            native.Bubbles = bubbles;
            native.Cancelable = cancelable;
            native.Initialized = true;
        }
    }
}
