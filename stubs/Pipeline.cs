// Stand-in for the XLANG pipeline manager (Microsoft.XLANGs.Pipeline) and BizTalk's four default
// pipelines (Microsoft.BizTalk.DefaultPipelines). A pipeline here works on XML documents only, and each
// output keeps the context of the input it came from. The real pipeline engine can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.BizTalk.PipelineOM;
using Microsoft.XLANGs.BaseTypes;

namespace Microsoft.BizTalk.PipelineOM
{
    public abstract class ReceivePipeline
    {
        /// <summary>The documents one input document becomes.</summary>
        public abstract IEnumerable<XmlDocument> Disassemble(XmlDocument input);
    }

    public abstract class SendPipeline
    {
        /// <summary>The one document the input documents become.</summary>
        public abstract XmlDocument Assemble(IList<XmlDocument> inputs);
    }
}

namespace Microsoft.BizTalk.DefaultPipelines
{
    /// <summary>The message as it is.</summary>
    public sealed class PassThruReceive : ReceivePipeline
    {
        public override IEnumerable<XmlDocument> Disassemble(XmlDocument input)
        {
            yield return input;
        }
    }

    /// <summary>The document element is an envelope: one message for each of its child elements.</summary>
    public sealed class XMLReceive : ReceivePipeline
    {
        public override IEnumerable<XmlDocument> Disassemble(XmlDocument input)
        {
            foreach (XmlElement element in input.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                XmlDocument output = new XmlDocument();
                output.AppendChild(output.ImportNode(element, true));
                yield return output;
            }
        }
    }

    /// <summary>The first input as it is.</summary>
    public sealed class PassThruTransmit : SendPipeline
    {
        public override XmlDocument Assemble(IList<XmlDocument> inputs)
        {
            return inputs[0];
        }
    }

    /// <summary>One document whose element Messages holds each input's document element, in order.</summary>
    public sealed class XMLTransmit : SendPipeline
    {
        public override XmlDocument Assemble(IList<XmlDocument> inputs)
        {
            XmlDocument output = new XmlDocument();
            XmlElement messages = output.CreateElement("Messages");
            output.AppendChild(messages);
            foreach (XmlDocument input in inputs)
                messages.AppendChild(output.ImportNode(input.DocumentElement, true));
            return output;
        }
    }
}

namespace Microsoft.XLANGs.Pipeline
{
    public static class XLANGPipelineManager
    {
        public static ReceivePipelineOutputMessages ExecuteReceivePipeline(Type pipelineType, XLANGMessage input)
        {
            ReceivePipeline pipeline = (ReceivePipeline)Activator.CreateInstance(pipelineType);
            return new ReceivePipelineOutputMessages(input, pipeline.Disassemble(Body(input)).ToList());
        }

        /// <summary>Runs a send pipeline over the inputs; the output gets the first input's context.</summary>
        public static void ExecuteSendPipeline(Type pipelineType, SendPipelineInputMessages inputs, XLANGMessage output)
        {
            SendPipeline pipeline = (SendPipeline)Activator.CreateInstance(pipelineType);
            XmlDocument document = pipeline.Assemble(inputs.Messages.Select(Body).ToList());
            if (inputs.Messages.Count > 0)
                output.CopyFrom(inputs.Messages[0]);
            output[0].LoadFrom(document);
        }

        internal static XmlDocument Body(XLANGMessage message)
        {
            return (XmlDocument)message[0].RetrieveAs(typeof(XmlDocument));
        }
    }

    [Serializable]
    public sealed class SendPipelineInputMessages
    {
        internal List<XLANGMessage> Messages { get; } = new List<XLANGMessage>();

        public void Add(XLANGMessage message)
        {
            Messages.Add(message);
        }
    }

    public sealed class ReceivePipelineOutputMessages
    {
        private readonly XLANGMessage _input;
        private readonly IEnumerator<XmlDocument> _outputs;

        internal ReceivePipelineOutputMessages(XLANGMessage input, IEnumerable<XmlDocument> outputs)
        {
            _input = input;
            _outputs = outputs.GetEnumerator();
        }

        public bool MoveNext() => _outputs.MoveNext();

        /// <summary>Makes the target the current output: the input's context with the output document.</summary>
        public void GetCurrent(XLANGMessage target)
        {
            target.CopyFrom(_input);
            target[0].LoadFrom(_outputs.Current);
        }
    }
}
