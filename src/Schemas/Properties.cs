namespace ESB.Extensions.Schemas
{
    using Microsoft.XLANGs.BaseTypes;

    /// <summary>The batch a message belongs to (a string).</summary>
    [System.SerializableAttribute()]
    public sealed class BatchId : Microsoft.XLANGs.BaseTypes.PropertyBase
    {
    }

    /// <summary>The position of a message in its batch (a number).</summary>
    [System.SerializableAttribute()]
    public sealed class SequenceId : Microsoft.XLANGs.BaseTypes.PropertyBase
    {
    }

    /// <summary>True on the message that closes its batch.</summary>
    [System.SerializableAttribute()]
    public sealed class IsLastMessageInBatch : Microsoft.XLANGs.BaseTypes.PropertyBase
    {
    }
}
