namespace ESB.Extensions.Components
{
    using System;
    using System.Collections.Generic;
    using ESB.Extensions.Schemas;
    using Microsoft.XLANGs.BaseTypes;

    /// <summary>
    /// Orders messages by their SequenceId property, as numbers. A message without one comes before
    /// those that have one.
    /// </summary>
    public class XLANGMessageSequenceIdComparer : IComparer<XLANGMessage>
    {
        public int Compare(XLANGMessage x, XLANGMessage y)
        {
            object left = x.GetPropertyValue(typeof(SequenceId));
            object right = y.GetPropertyValue(typeof(SequenceId));
            if (left == null || right == null)
                return (left == null ? 0 : 1) - (right == null ? 0 : 1);
            return Convert.ToInt64(left).CompareTo(Convert.ToInt64(right));
        }
    }
}
