/*
 * Runs one message through the services of the ESB.Extensions.Services assembly from the command
 * line and prints what is left afterwards. Main builds an inbound message from a body file, an
 * itinerary file and an optional BatchId. Host.Run publishes it into the session Host owns and
 * then runs that session. Print reports the undelivered messages, the service instances and the
 * batch database rows. The constructor must load the services and bind the port before Run
 * publishes anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using EsbBatchDb;
using ESB.Extensions.Components;
using ESB.Extensions.Schemas;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.Practices.ESB.Itinerary.Schemas;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;

namespace ESB.Extensions.Example
{
    /// <summary>
    /// Does the host's part: loads the services of the ESB.Extensions.Services assembly into a
    /// session, binds the batch database to the MergeBatchSequence port, publishes one message with
    /// its itinerary and runs the session until nothing is left to run.
    /// </summary>
    public sealed class Host
    {
        public BTXSession Session { get; } = new BTXSession();

        public BatchDatabase BatchDb { get; } = new BatchDatabase();

        public Host()
        {
            Session.LoadServices(Assembly.Load("ESB.Extensions.Services"));
            // BatchDb is the same instance whose Rows Print lists after the run.
            Session.BindPort("MergeBatchSequencePort", BatchDb.MergeBatchSequence);
        }

        /// <summary>A message with that body, given that itinerary and, when one is given, that BatchId.</summary>
        public static XLANGMessage CreateMessage(string bodyXml, string itineraryXml, string batchId)
        {
            XmlDocument body = new XmlDocument();
            body.LoadXml(bodyXml);
            XLANGPart part = new XLANGPart("Body");
            part.LoadFrom(body);
            XLANGMessage message = new XLANGMessage("InboundMessage", part);
            ItineraryHelper.Initialize(itineraryXml, message);
            // With no BatchId the property stays unset, and Print shows "-" in its place.
            if (batchId != null)
                message.SetPropertyValue(typeof(BatchId), batchId);
            return message;
        }

        public void Run(params XLANGMessage[] messages)
        {
            // Every message is published before the single Run call.
            foreach (XLANGMessage message in messages)
                Session.Publish(message);
            Session.Run();
        }

        /// <summary>
        /// Reads part 0 as an XmlDocument; CreateMessage puts the body in that part.
        /// </summary>
        public static XmlDocument Body(XLANGMessage message) => (XmlDocument)message[0].RetrieveAs(typeof(XmlDocument));

        /// <summary>
        /// An empty document has no DocumentElement, so the null-conditional yields null and the
        /// message counts as not a fault.
        /// </summary>
        public static bool IsFault(XLANGMessage message) => Body(message).DocumentElement?.LocalName == "Fault";

        public void Print(TextWriter output)
        {
            foreach (XLANGMessage message in Session.Undelivered)
            {
                XmlElement root = Body(message).DocumentElement;
                // The fault branch needs FaultCode, FailureCategory, FaultSeverity,
                // FaultDescription and Messages as direct children of the root element. Messages
                // is printed as inner XML, so attached messages appear whole.
                if (IsFault(message))
                    output.WriteLine("Fault {0} ({1}, {2}): {3}; attached: {4}", root["FaultCode"].InnerText, root["FailureCategory"].InnerText,
                        root["FaultSeverity"].InnerText, root["FaultDescription"].InnerText, root["Messages"].InnerXml);
                else
                    output.WriteLine("Message at {0}/{1}, BatchId {2}: {3}", message.GetPropertyValue(typeof(ServiceName)) ?? "-",
                        message.GetPropertyValue(typeof(ServiceState)) ?? "-", message.GetPropertyValue(typeof(BatchId)) ?? "-", root?.OuterXml);
            }
            foreach (Service instance in Session.Instances)
                output.WriteLine("Instance {0}: {1}{2}", instance.Name, instance.Status, instance.Reason == null ? "" : ": " + instance.Reason);
            foreach (KeyValuePair<string, int> row in BatchDb.Rows)
                output.WriteLine("Registered batch {0}, sequence {1}", row.Key, row.Value);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 is returned when the message or itinerary path is missing. A third
            // argument becomes the BatchId, and any further arguments are ignored.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ESB.Extensions.Example <message.xml> <itinerary.xml> [BatchId]");
                return 2;
            }
            Host host = new Host();
            host.Run(Host.CreateMessage(File.ReadAllText(args[0]), File.ReadAllText(args[1]), args.Length > 2 ? args[2] : null));
            host.Print(Console.Out);
            return 0;
        }
    }
}
