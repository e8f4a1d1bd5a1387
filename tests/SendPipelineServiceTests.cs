/*
 * Checks how the SendPipelineService step batches messages. Messages of one batch are held until
 * one flagged IsLastMessageInBatch arrives or the resolved timeout ends the batch. They are then
 * joined in SequenceId order into one message for the next step. Record builds such messages for
 * batch B3 with a promoted int SequenceId.
 */
using System.Linq;
using System.Xml;
using ESB.Extensions.Example;
using ESB.Extensions.Schemas;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;
using Xunit;
using static ESB.Extensions.Services.Tests.Itineraries;

namespace ESB.Extensions.Services.Tests
{
    public class SendPipelineServiceTests
    {
        /// <summary>
        /// A 30 second timeout with the sequence id comparer, and Archive as the step that receives
        /// the joined batch.
        /// </summary>
        private static readonly string SendItinerary = Itinerary(
            Service("SendPipelineService", "Orchestration", Resolver(SendPipeline(30))),
            Service("Archive", "Messaging"));

        private static XLANGMessage Record(int sequenceId, bool last = false)
        {
            XLANGMessage message = Host.CreateMessage("<Record><SequenceId>" + sequenceId + "</SequenceId></Record>", SendItinerary, "B3");
            // The comparer works from this promoted property, not from the SequenceId inside the
            // body.
            message.SetPropertyValue(typeof(SequenceId), sequenceId);
            if (last)
                message.SetPropertyValue(typeof(IsLastMessageInBatch), true);
            return message;
        }

        [Fact]
        public void TheLastMessageClosesTheBatch_AndTheBatchIsJoinedInSequenceOrder()
        {
            Host host = new Host();
            // Sent as 2, 3, 1 with the last flag on 1. The batch closes on the flagged message
            // whatever its sequence, and the join reorders the records to 1, 2, 3.
            host.Run(Record(2), Record(3), Record(1, last: true));

            XLANGMessage output = Assert.Single(host.Session.Undelivered);
            Assert.Equal("Archive", ServiceNameOf(output));
            Assert.Equal("B3", output.GetPropertyValue(typeof(BatchId)));
            Assert.Equal(new[] { "1", "2", "3" }, Host.Body(output).DocumentElement.ChildNodes.Cast<XmlElement>().Select(e => e.InnerText));
            Assert.Equal(ServiceStatus.Completed, Instance(host, "SendPipelineService").Status);
        }

        [Fact]
        public void TheBatchTimeoutClosesTheBatch_TheSampleEndsAtTheMessagingStep()
        {
            // The batch timeout closes this batch, yet all three records still end up in one
            // output for BatchArchive, and every instance, the split and send steps alike,
            // completes.
            Host host = Run(Batch, Sample("itinerary.xml"), "B42");

            XLANGMessage output = Assert.Single(host.Session.Undelivered);
            Assert.Equal("BatchArchive", ServiceNameOf(output));
            Assert.Equal("B42", output.GetPropertyValue(typeof(BatchId)));
            Assert.Equal(3, Host.Body(output).DocumentElement.ChildNodes.Count);
            Assert.All(host.Session.Instances, i => Assert.Equal(ServiceStatus.Completed, i.Status));
        }

        [Fact]
        public void ANewItineraryFromTheResolverGoesOnTheBatch()
        {
            // Two records without sequence ids, the second flagged last. One message must be
            // routed to Elsewhere by the resolver's new itinerary, while two messages still reach
            // Archive.
            string itinerary = Itinerary(Service("SendPipelineService", "Orchestration", Resolver(SendPipeline(30), NewItinerary("Elsewhere"))), Service("Archive", "Messaging"));
            XLANGMessage last = Host.CreateMessage("<Record/>", itinerary, "B4");
            last.SetPropertyValue(typeof(IsLastMessageInBatch), true);
            Host host = new Host();
            host.Run(Host.CreateMessage("<Record/>", itinerary, "B4"), last);

            Assert.Single(host.Session.Undelivered, m => ServiceNameOf(m) == "Elsewhere");
            Assert.Equal(2, host.Session.Undelivered.Count(m => ServiceNameOf(m) == "Archive"));
        }
    }
}
