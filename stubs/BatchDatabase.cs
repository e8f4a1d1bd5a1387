// Stand-in for the batch database behind the MergeBatchSequence port (its stored procedure
// sp_MergeBatchSequence), which can't be had here: an in-memory table of (BatchId, SequenceId) rows.
// The host binds MergeBatchSequence to the port by name.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace EsbBatchDb
{
    public sealed class BatchDatabase
    {
        private readonly List<KeyValuePair<string, int>> _rows = new List<KeyValuePair<string, int>>();

        /// <summary>The registered rows, in the order they were first merged.</summary>
        public IList<KeyValuePair<string, int>> Rows => _rows.AsReadOnly();

        /// <summary>
        /// Merges the request's (BatchId, SequenceId) row, a repeat not added twice, and answers with
        /// ReturnValue, the number of sequences now registered for that batch.
        /// </summary>
        public XmlDocument MergeBatchSequence(XmlDocument request)
        {
            XmlElement root = request.DocumentElement;
            KeyValuePair<string, int> row = new KeyValuePair<string, int>(
                root["BatchId"].InnerText, XmlConvert.ToInt32(root["SequenceId"].InnerText));
            if (!_rows.Contains(row))
                _rows.Add(row);
            XmlDocument response = new XmlDocument();
            response.LoadXml("<sp_MergeBatchSequenceResponse><ReturnValue>" + _rows.Count(r => r.Key == row.Key) + "</ReturnValue></sp_MergeBatchSequenceResponse>");
            return response;
        }
    }
}
