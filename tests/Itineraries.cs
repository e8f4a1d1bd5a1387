/*
 * Builds the itinerary and resolver strings that the tests feed to the example host, and wraps a
 * single run of it. Itinerary and Service nest service elements, each marked Pending. Each
 * resolver string is a STATIC moniker followed by key=value facts, where a typed fact uses a type
 * name as its key and resolution XML as its value. Run creates one message from a body, an
 * itinerary and a batch id and runs the host on it, and the remaining helpers read results back
 * from the session.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ESB.Extensions.Example;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.Practices.ESB.Itinerary.Schemas;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;

namespace ESB.Extensions.Services.Tests
{
    /// <summary>Itineraries and resolvers for the tests, written as the example's sample files are.</summary>
    internal static class Itineraries
    {
        /// <summary>
        /// Three Records with SequenceId 1, 2 and 3, so tests that split the batch expect three
        /// outputs in that order.
        /// </summary>
        public const string Batch = "<Batch><Record><SequenceId>1</SequenceId></Record><Record><SequenceId>2</SequenceId></Record><Record><SequenceId>3</SequenceId></Record></Batch>";

        /// <summary>
        /// Samples are read from a samples folder under the application base directory, so they
        /// have to be present beside the test binaries.
        /// </summary>
        public static string Sample(string name) => File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples", name));

        public static string Itinerary(params string[] services) => "<Itinerary>" + string.Concat(services) + "</Itinerary>";

        public static string Service(string name, string type, params string[] resolvers) =>
            "<Service name=\"" + name + "\" type=\"" + type + "\" state=\"Pending\" isRequestResponse=\"false\">" +
            string.Concat(resolvers.Select(r => "<Resolver>" + new XmlDocument().CreateTextNode(r).OuterXml + "</Resolver>")) + "</Service>";

        /// <summary>
        /// Resolver("A=1", "B=2") gives STATIC:\\A=1;B=2;, with a semicolon after the last fact as
        /// well.
        /// </summary>
        public static string Resolver(params string[] facts) => "STATIC:\\\\" + string.Join(";", facts) + ";";

        /// <summary>
        /// The pipeline name is qualified with the Microsoft.BizTalk.DefaultPipelines namespace in
        /// the ESB.Extensions.Stubs assembly.
        /// </summary>
        public static string ReceivePipeline(string pipeline) =>
            "ESB.Extensions.Resolutions.ReceivePipelineServiceResolution=<ReceivePipelineServiceResolution><ReceivePipelineType>Microsoft.BizTalk.DefaultPipelines." +
            pipeline + ", ESB.Extensions.Stubs</ReceivePipelineType></ReceivePipelineServiceResolution>";

        /// <summary>
        /// The resolution names the sequence id comparer, so batches built with it are joined in
        /// SequenceId order.
        /// </summary>
        public static string SendPipeline(int timeoutSeconds) =>
            "ESB.Extensions.Resolutions.SendPipelineServiceResolution=<SendPipelineServiceResolution><SendPipelineType>Microsoft.BizTalk.DefaultPipelines.XMLTransmit, ESB.Extensions.Stubs</SendPipelineType>" +
            "<BatchTimeout seconds=\"" + timeoutSeconds + "\" /><XLANGMessageComparer>ESB.Extensions.Components.XLANGMessageSequenceIdComparer, ESB.Extensions.Services</XLANGMessageComparer></SendPipelineServiceResolution>";

        /// <summary>
        /// Wraps a one-service Messaging itinerary as the AsXml fact, so outputs are routed on to
        /// serviceName.
        /// </summary>
        public static string NewItinerary(string serviceName) =>
            "Microsoft.Practices.ESB.Itinerary.AsXml=" + Itinerary(Service(serviceName, "Messaging"));

        public static string Go(string batchId, int sequenceId) =>
            "ESB.Extensions.Resolutions.Go=<Go><BatchId>" + batchId + "</BatchId><SequenceId>" + sequenceId + "</SequenceId></Go>";

        public static string MergeBatchSequence(string batchId, int sequenceId) =>
            "ESB.Extensions.Resolutions.sp_MergeBatchSequence=<sp_MergeBatchSequence><BatchId>" + batchId + "</BatchId><SequenceId>" + sequenceId + "</SequenceId></sp_MergeBatchSequence>";

        /// <summary>The host of the example, run on one message.</summary>
        public static Host Run(string body, string itinerary, string batchId = "B1")
        {
            Host host = new Host();
            host.Run(Host.CreateMessage(body, itinerary, batchId));
            return host;
        }

        public static string ServiceNameOf(XLANGMessage message) => (string)message.GetPropertyValue(typeof(ServiceName));

        public static string BodyOf(XLANGMessage message) => Host.Body(message).DocumentElement.OuterXml;

        /// <summary>
        /// Single throws unless exactly one instance has the name, so every use also asserts that
        /// the service ran once.
        /// </summary>
        public static Service Instance(Host host, string name) => host.Session.Instances.Single(i => i.Name == name);
    }
}
