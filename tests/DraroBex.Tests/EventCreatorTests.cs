/*
 * Checks that EventCreator.Create delivers exactly one event of the named type to the target,
 * flagged to bubble and be cancelable, while listeners for other types on the same target are
 * never called.
 */
using System.Collections.Generic;
using FireRunner;
using Gecko;
using Gecko.DOM;
using Xunit;

namespace DraroBex.Tests
{
    public class EventCreatorTests
    {
        [Fact]
        public void Create_DispatchesAnInitialisedEventOfThatTypeToItsListenersOnly()
        {
            var browser = new GeckoWebBrowser();
            var target = new GeckoHtmlElement();
            var received = new List<NativeEvent>();
            var clicks = 0;
            target.AddEventListener("mousedown", e => received.Add(e.DomEvent));
            // This counter stays at zero unless Create reaches the click listeners, which the last
            // assertion checks.
            target.AddEventListener("click", e => clicks++);

            EventCreator.Create(browser, target, "mousedown");

            var evt = Assert.Single(received);
            Assert.Equal("mousedown", evt.Type);
            Assert.True(evt.Bubbles);
            Assert.True(evt.Cancelable);
            Assert.Equal(0, clicks);
        }
    }
}
