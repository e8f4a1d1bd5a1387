using System;

namespace ESB.Extensions.Resolutions
{
    /// <summary>Marks a message of a batch as ready to go on: the batch and the message's place in it.</summary>
    [Serializable]
    public class Go
    {
        public string BatchId { get; set; }

        public int SequenceId { get; set; }
    }
}
