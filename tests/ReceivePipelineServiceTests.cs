/*
 * Runs the example host with itineraries whose ReceivePipelineService step resolves a receive
 * pipeline, and checks what reaches the session. Each pipeline output must go on to the next step
 * with the batch id kept. A new itinerary from a resolver must replace the route on every output.
 * The inbound message must be advanced only when a next step exists. Go facts must add messages,
 * and repeated batch registrations must leave one database row.
 */
using System.Linq;
using ESB.Extensions.Schemas;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;
using Xunit;
using static ESB.Extensions.Services.Tests.Itineraries;

namespace ESB.Extensions.Services.Tests
{
    public class ReceivePipelineServiceTests
    {
        [Fact]
        public void EachOutputOfTheResolvedPipelineGoesOnToTheNextStep()
        {
            Example.Host host = Run(Batch, Sample("receive-itinerary.xml"));

            // The sample's pipeline splits the batch into its three Records, which arrive in
            // document order.
            Assert.Equal(new[] { "1", "2", "3" }, host.Session.Undelivered.Select(m => Example.Host.Body(m).DocumentElement["SequenceId"].InnerText));
            Assert.All(host.Session.Undelivered, m => Assert.Equal("RecordArchive", ServiceNameOf(m)));
            Assert.All(host.Session.Undelivered, m => Assert.Equal("B1", m.GetPropertyValue(typeof(BatchId))));
            Assert.Equal(ServiceStatus.Completed, Instance(host, "ReceivePipelineService").Status);
        }

        [Fact]
        public void ANewItineraryGoesOnEveryOutput_AndTheInboundMessageIsAdvancedFirst()
        {
            // The split Records must reach RecordArchive while the whole inbound Batch goes to
            // InboundArchive, so both root names appear among the undelivered messages.
            Example.Host host = Run(Batch, Sample("new-itinerary.xml"));

            XLANGMessage[] outputs = host.Session.Undelivered.Where(m => ServiceNameOf(m) == "RecordArchive").ToArray();
            Assert.Equal(3, outputs.Length);
            XLANGMessage inbound = Assert.Single(host.Session.Undelivered, m => ServiceNameOf(m) == "InboundArchive");
            Assert.Equal("Batch", Example.Host.Body(inbound).DocumentElement.LocalName);
            Assert.All(outputs, m => Assert.Equal("Record", Example.Host.Body(m).DocumentElement.LocalName));
        }

        [Fact]
        public void WithoutANextStep_TheInboundMessageIsNotAdvanced()
        {
            // No service follows ReceivePipelineService, so no AdvanceItinerary instance runs, and
            // the single PassThruReceive output is routed to Elsewhere by the new itinerary.
            Example.Host host = Run(Batch, Itinerary(
                Service("ReceivePipelineService", "Orchestration", Resolver(ReceivePipeline("PassThruReceive"), NewItinerary("Elsewhere")))));

            XLANGMessage output = Assert.Single(host.Session.Undelivered);
            Assert.Equal("Elsewhere", ServiceNameOf(output));
            Assert.DoesNotContain(host.Session.Instances, i => i.Name == "AdvanceItinerary");
        }

        [Fact]
        public void ASecondResolverAppliesItsOwnItineraryAndGoToEachOutput()
        {
            // The second resolver names no pipeline. Its new itinerary takes over from the first
            // one's on all three outputs, and its Go fact adds one Go message per output, three in
            // all.
            Example.Host host = Run(Batch, Itinerary(
                Service("ReceivePipelineService", "Orchestration",
                    Resolver(ReceivePipeline("XMLReceive"), NewItinerary("First")),
                    Resolver(NewItinerary("Second"), Go("B7", 4))),
                Service("Archive", "Messaging")));

            Assert.Equal(3, host.Session.Undelivered.Count(m => ServiceNameOf(m) == "Second"));
            Assert.DoesNotContain(host.Session.Undelivered, m => ServiceNameOf(m) == "First");
            Assert.Equal(3, host.Session.Undelivered.Count(m => BodyOf(m).StartsWith("<Go")));
        }

        [Fact]
        public void AGoResolutionIsPublishedWithItsBatchAndSequencePromoted()
        {
            // PassThruReceive keeps the batch whole, so exactly one Go message is expected,
            // carrying BatchId B9 and SequenceId 12.
            Example.Host host = Run(Batch, Itinerary(
                Service("ReceivePipelineService", "Orchestration", Resolver(ReceivePipeline("PassThruReceive"), Go("B9", 12))),
                Service("Archive", "Messaging")));

            XLANGMessage go = Assert.Single(host.Session.Undelivered, m => BodyOf(m).StartsWith("<Go"));
            Assert.Equal("B9", go.GetPropertyValue(typeof(BatchId)));
            // The sequence id is promoted as the int 12 and also stays in the body text.
            Assert.Equal(12, go.GetPropertyValue(typeof(SequenceId)));
            Assert.Contains("<SequenceId>12</SequenceId>", BodyOf(go));
        }

        [Fact]
        public void ABatchRegistrationIsMergedIntoTheBatchDatabaseOnce()
        {
            // The same merge fact appears in both resolvers. Four RegisterBatch runs complete, yet
            // the database holds only the one B5/2 row, so registering the same batch and sequence
            // again merges instead of adding a row.
            string merge = MergeBatchSequence("B5", 2);
            Example.Host host = Run(Batch, Itinerary(
                Service("ReceivePipelineService", "Orchestration",
                    Resolver(ReceivePipeline("XMLReceive"), merge),
                    Resolver(merge)),
                Service("Archive", "Messaging")));

            Assert.Equal(4, host.Session.Instances.Count(i => i.Name == "RegisterBatch" && i.Status == ServiceStatus.Completed));
            Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<string, int>("B5", 2) }, host.BatchDb.Rows);
        }
    }
}
