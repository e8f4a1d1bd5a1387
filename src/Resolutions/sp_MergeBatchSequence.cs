using System;

namespace ESB.Extensions.Resolutions
{
    /// <summary>The request that records a message's sequence number in its batch.</summary>
    [Serializable]
    public class sp_MergeBatchSequence
    {
        public string BatchId { get; set; }

        public int SequenceId { get; set; }
    }
}
