/*
 * Checks that XLANGMessageSequenceIdComparer, used through XLANGMessageList.Sort, orders messages
 * by their promoted SequenceId. The id may be held as a string or an int, messages without one
 * come first, and equal ids keep their insertion order.
 */
using System.Linq;
using ESB.Extensions.Components;
using ESB.Extensions.Schemas;
using Microsoft.XLANGs.BaseTypes;
using Xunit;

namespace ESB.Extensions.Services.Tests
{
    public class ComponentsTests
    {
        private static XLANGMessage WithSequence(string name, object sequenceId)
        {
            XLANGMessage message = new XLANGMessage(name);
            // A null id means no SequenceId property is set at all, which is the case the expected
            // order puts first.
            if (sequenceId != null)
                message.SetPropertyValue(typeof(SequenceId), sequenceId);
            return message;
        }

        [Fact]
        public void TheSequenceComparerOrdersNumerically_MissingFirst_EqualsKeepTheirOrder()
        {
            XLANGMessageList list = new XLANGMessageList();
            // The ids mix strings and ints. A text comparison would put "10" before 9, so the
            // expected order shows the comparer compares numerically.
            foreach (XLANGMessage message in new[] { WithSequence("ten", "10"), WithSequence("nine", 9), WithSequence("none", null), WithSequence("two-a", 2), WithSequence("two-b", "2") })
                list.Add(message);

            list.Sort(new XLANGMessageSequenceIdComparer());

            XLANGMessageEnumerator sorted = list.GetXLANGMessageEnumerator();
            var names = new System.Collections.Generic.List<string>();
            while (sorted.MoveNext())
                names.Add(sorted.Current.Name);
            Assert.Equal(new[] { "none", "two-a", "two-b", "nine", "ten" }, names);
        }
    }
}
