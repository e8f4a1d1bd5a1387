/*
 * Tests ResolutionManager.Resolve on resolver strings of the form moniker:\\key=value;... . Keys
 * naming ESB.Extensions.Resolutions types must be deserialized into those objects, while other
 * keys stay strings. Semicolons must split facts only outside XML markup, and missing keys must
 * read as null. Malformed input must throw ArgumentException, or InvalidOperationException for bad
 * typed XML, with a message saying what is wrong.
 */
using System;
using ESB.Extensions.Resolution;
using ESB.Extensions.Resolutions;
using Xunit;

namespace ESB.Extensions.Services.Tests
{
    public class ResolutionManagerTests
    {
        /// <summary>
        /// The itinerary is full of semicolons, equals signs and an escaped nested resolver in
        /// attributes and text. It must come back from the AsXml fact unchanged, which shows that
        /// none of them split it.
        /// </summary>
        private const string Itinerary =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Itinerary name=\"a=b;c\" xmlns=\"http://schemas.example.org/itinerary\">" +
            "<Services><Service name=\"Send\" resolver=\"STATIC:\\\\x=1;y=2;\" />" +
            "<Resolver>&lt;Go&gt;&lt;BatchId&gt;B;1&lt;/BatchId&gt;&lt;/Go&gt;; k=v</Resolver></Services>" +
            "</Itinerary>";

        /// <summary>
        /// BatchTimeout gives days, hours, minutes and seconds as attributes, so 0, 1, 2 and 5 must
        /// read back as 1 h 2 min 5 s.
        /// </summary>
        private const string SendResolution =
            "<SendPipelineServiceResolution>" +
            "<SendPipelineType>System.Xml.XmlDocument, System.Xml</SendPipelineType>" +
            "<BatchTimeout days=\"0\" hours=\"1\" minutes=\"2\" seconds=\"5\" />" +
            "<XLANGMessageComparer>Some.Comparer, Some.Assembly</XLANGMessageComparer>" +
            "</SendPipelineServiceResolution>";

        [Fact]
        public void Resolve_ParsesTypedAndStringFacts()
        {
            // Spaces around keys, the equals sign and values are trimmed, as in "
            // ESB.Extensions.Resolutions.Go = " and "Plain = some value ", and the last fact needs
            // no closing semicolon.
            string resolver = "STATIC:\\\\ ESB.Extensions.Resolutions.Go = <Go><BatchId>B1</BatchId><SequenceId>2</SequenceId></Go>;" +
                "ESB.Extensions.Resolutions.SendPipelineServiceResolution=" + SendResolution + ";" +
                "Microsoft.Practices.ESB.Itinerary.AsXml=" + Itinerary + ";" +
                "Plain = some value ";

            // Every call in these tests passes null as the first argument; only the resolver
            // string varies.
            ResolutionDictionary dictionary = ResolutionManager.Resolve(null, resolver);

            Go go = Assert.IsType<Go>(dictionary.GetValue("ESB.Extensions.Resolutions.Go"));
            Assert.Equal("B1", go.BatchId);
            Assert.Equal(2, go.SequenceId);

            SendPipelineServiceResolution send = Assert.IsType<SendPipelineServiceResolution>(
                dictionary.GetValue("ESB.Extensions.Resolutions.SendPipelineServiceResolution"));
            // The assembly-qualified type name is loaded into a Type, while the comparer stays a
            // plain type name string.
            Assert.Equal(typeof(System.Xml.XmlDocument), send.SendPipelineType);
            Assert.Equal(new TimeSpan(0, 1, 2, 5), send.BatchTimeout.ToTimeSpan());
            Assert.Equal("Some.Comparer, Some.Assembly", send.XLANGMessageComparerTypeName);

            Assert.Equal(Itinerary, dictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml"));
            Assert.Equal("some value", dictionary.GetString("Plain"));
        }

        [Fact]
        public void Resolve_SplitsSemicolonsOnlyOutsideXml()
        {
            // The value has a semicolon and a > inside a quoted attribute, a self-closing element,
            // p;q=r in text, and a semicolon in a nested element. Splitting happens only after the
            // outer </x> closes, so q never becomes a key, and B splits on its first '=' only,
            // keeping "b=c".
            ResolutionDictionary dictionary = ResolutionManager.Resolve(null,
                "BRE:\\\\A=<x a=\"1;2>\"><y/>p;q=r<z>;</z></x>;B=b=c");

            Assert.Equal("<x a=\"1;2>\"><y/>p;q=r<z>;</z></x>", dictionary.GetString("A"));
            Assert.Equal("b=c", dictionary.GetString("B"));
            Assert.Null(dictionary.GetValue("q"));
        }

        [Fact]
        public void MissingKey_GivesNull()
        {
            ResolutionDictionary dictionary = ResolutionManager.Resolve(null, "STATIC:\\\\A=1;");

            Assert.Null(dictionary.GetValue("ESB.Extensions.Resolutions.Go"));
            Assert.Null(dictionary.GetString("ESB.Extensions.Resolutions.Go"));
        }

        /// <summary>
        /// Each case pairs a bad resolver with a word its message must contain. A null resolver is
        /// empty, and a missing moniker or missing \\ after it is a moniker error. A fact without
        /// '=' is named in the message, a blank key is rejected, and an unclosed element is
        /// reported as not closed.
        /// </summary>
        [Theory]
        [InlineData(null, "empty")]
        [InlineData("A=1;B=2", "moniker")]
        [InlineData("STATIC:A=1", "moniker")]
        [InlineData("STATIC:\\\\A=1;NoEquals;", "NoEquals")]
        [InlineData("STATIC:\\\\ =1", "empty key")]
        [InlineData("STATIC:\\\\A=<x><y></x>", "not closed")]
        public void Resolve_MalformedResolver_ThrowsSayingWhy(string resolver, string reason)
        {
            ArgumentException e = Assert.Throws<ArgumentException>(() => ResolutionManager.Resolve(null, resolver));

            Assert.Contains(reason, e.Message);
        }

        [Fact]
        public void Resolve_InvalidTypedXml_ThrowsNamingTheFact()
        {
            // The typed key gets XML with the wrong root element, so deserialization fails, and
            // the message must name the fact's key.
            InvalidOperationException e = Assert.Throws<InvalidOperationException>(
                () => ResolutionManager.Resolve(null, "STATIC:\\\\ESB.Extensions.Resolutions.Go=<Stop><BatchId>B1</BatchId></Stop>"));

            Assert.Contains("ESB.Extensions.Resolutions.Go", e.Message);
        }
    }
}
