namespace ESB.Extensions.Schemas.EsbBatchDb
{
    /// <summary>The batch database's answer to sp_MergeBatchSequence: the number of sequences registered for the batch.</summary>
    [System.SerializableAttribute()]
    public class sp_MergeBatchSequenceResponse
    {
        public int ReturnValue { get; set; }
    }
}
