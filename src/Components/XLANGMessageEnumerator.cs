namespace ESB.Extensions.Components
{
    using System;
    using System.Collections.Generic;
    using Microsoft.XLANGs.BaseTypes;

    /// <summary>Reads the messages of a list one at a time; MoveNext comes before the first Current.</summary>
    [Serializable]
    public class XLANGMessageEnumerator
    {
        private readonly List<XLANGMessage> _messages;
        private int _position = -1;

        public XLANGMessageEnumerator(IEnumerable<XLANGMessage> messages)
        {
            _messages = new List<XLANGMessage>(messages);
        }

        public XLANGMessage Current
        {
            get { return _messages[_position]; }
        }

        public bool MoveNext()
        {
            if (_position + 1 >= _messages.Count)
                return false;
            _position++;
            return true;
        }
    }
}
