/*
 * Runs the example host with an itinerary whose orchestration step cannot resolve, and checks the
 * outcome. One undelivered fault message must carry fault code 2111, a category and a severity,
 * with the whole inbound batch embedded in it. The service instance must be left Terminated, with
 * a reason naming the resolution failure.
 */
using System.Xml;
using ESB.Extensions.Example;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;
using Xunit;
using static ESB.Extensions.Services.Tests.Itineraries;

namespace ESB.Extensions.Services.Tests
{
    public class FaultPathTests
    {
        [Theory]
        [InlineData("ReceivePipelineService", "There were no resolvers associated with this service config.")]
        [InlineData("SendPipelineService", "No resolvers associated with this service config.")]
        public void AStepWithNoResolvers_SendsAFaultAndTerminates(string serviceName, string reason)
        {
            // The first service gets no resolvers, so resolution fails and the fault ends up as
            // the only undelivered message.
            Host host = Run(Batch, Itinerary(Service(serviceName, "Orchestration"), Service("Archive", "Messaging")));

            XLANGMessage fault = Assert.Single(host.Session.Undelivered);
            XmlElement root = Host.Body(fault).DocumentElement;
            Assert.Equal("2111", root["FaultCode"].InnerText);
            Assert.Equal("Routing Failure", root["FailureCategory"].InnerText);
            Assert.Equal("Critical", root["FaultSeverity"].InnerText);
            // The Messages/Message/Batch path holds the inbound body inside the fault, and its
            // three Record children show the unsplit batch was kept.
            Assert.Equal(3, root["Messages"]["Message"]["Batch"].ChildNodes.Count);
            Service instance = Instance(host, serviceName);
            Assert.Equal(ServiceStatus.Terminated, instance.Status);
            // The reason is a fixed prefix followed by the service-specific text supplied by the
            // InlineData.
            Assert.Equal("An unexpected faulure occured during Resolution process : " + reason, instance.Reason);
        }

        [Fact]
        public void AResolutionWithoutAReceivePipeline_IsCaughtByTheSameFaultPath()
        {
            // A resolver that holds only a Go fact supplies no receive pipeline resolution, and
            // this ends in the same fault and termination as having no resolver.
            Host host = Run(Batch, Itinerary(Service("ReceivePipelineService", "Orchestration", Resolver(Go("B1", 1)))));

            Assert.Single(host.Session.Undelivered, m => Host.IsFault(m));
            Assert.Equal(ServiceStatus.Terminated, Instance(host, "ReceivePipelineService").Status);
        }
    }
}
