namespace ESB.Extensions.Components
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.XLANGs.BaseTypes;

    /// <summary>The messages of a batch, in the order they were added until sorted.</summary>
    [Serializable]
    public class XLANGMessageList
    {
        private List<XLANGMessage> _messages = new List<XLANGMessage>();

        public int Count
        {
            get { return _messages.Count; }
        }

        public void Add(XLANGMessage message)
        {
            _messages.Add(message);
        }

        /// <summary>Sorts the messages; messages the comparer finds equal keep their order.</summary>
        public void Sort(IComparer<XLANGMessage> comparer)
        {
            _messages = _messages.OrderBy(message => message, comparer).ToList();
        }

        public XLANGMessageEnumerator GetXLANGMessageEnumerator()
        {
            return new XLANGMessageEnumerator(_messages);
        }
    }
}
