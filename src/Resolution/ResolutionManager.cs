/*
 * Parses a resolver string into a ResolutionDictionary in one forward pass. Resolve removes the
 * moniker prefix with a regex, and SplitFacts cuts the rest into facts at each ';' that lies
 * outside XML. Each fact is split at its first '=' into a trimmed key and value, which ToEntry
 * converts. SplitFacts walks the text one character at a time and hands each '<' that opens markup
 * to SkipMarkup. SkipMarkup jumps over comments, CDATA, processing instructions and tags, and
 * tracks element depth through a ref counter. Malformed text raises ArgumentException, and invalid
 * XML for a type key raises InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.XLANGs.BaseTypes;

namespace ESB.Extensions.Resolution
{
    /// <summary>
    /// Turns a resolver string, <c>MONIKER:\\key=value;key=value;</c>, into a ResolutionDictionary.
    /// A key naming a class of ESB.Extensions.Resolutions holds that object as XML and is stored
    /// deserialized; any other key is stored as its string. Values may be XML containing ';' and '=':
    /// facts are split only outside XML markup.
    /// </summary>
    public static class ResolutionManager
    {
        private const string ResolutionsNamespace = "ESB.Extensions.Resolutions";
        /// <summary>
        /// Error messages cut quoted text to this many characters, followed by '...'.
        /// </summary>
        private const int QuoteLength = 60;

        /// <summary>
        /// The moniker must start with a letter, followed by letters, digits, '_', '.' or '-', then
        /// a colon and two backslashes; leading whitespace is allowed. For example, 'STATIC:\\a=1;'
        /// matches with length 9.
        /// </summary>
        private static readonly Regex MonikerPrefix = new Regex(@"^\s*([A-Za-z][A-Za-z0-9_.-]*):\\\\", RegexOptions.CultureInvariant);

        public static ResolutionDictionary Resolve(XLANGMessage message, string resolver)
        {
            if (string.IsNullOrWhiteSpace(resolver))
                throw new ArgumentException("The resolver is empty; expected 'MONIKER:\\\\key=value;...'.", nameof(resolver));

            Match prefix = MonikerPrefix.Match(resolver);
            if (!prefix.Success)
                throw new ArgumentException("The resolver '" + Quote(resolver) + "' does not start with a moniker prefix such as 'STATIC:\\\\'.", nameof(resolver));

            ResolutionDictionary dictionary = new ResolutionDictionary();
            // Taking the substring at the match length works because the regex is anchored at ^,
            // so the match begins at index 0.
            foreach (string fact in SplitFacts(resolver.Substring(prefix.Length)))
            {
                // Blank pieces are skipped, so a trailing ';' or ';;' adds nothing.
                if (fact.Trim().Length == 0)
                    continue;

                // The first '=' splits key from value, so the value may itself contain '='. For
                // example, 'a=b=c' gives key 'a' and value 'b=c'.
                int equals = fact.IndexOf('=');
                if (equals < 0)
                    throw new ArgumentException("The fact '" + Quote(fact.Trim()) + "' of the resolver has no '=' between key and value.", nameof(resolver));

                string key = fact.Substring(0, equals).Trim();
                string value = fact.Substring(equals + 1).Trim();
                if (key.Length == 0)
                    throw new ArgumentException("The fact '" + Quote(fact.Trim()) + "' of the resolver has an empty key.", nameof(resolver));

                // A repeated key throws ArgumentException from ResolutionDictionary.Add.
                dictionary.Add(key, ToEntry(key, value));
            }
            return dictionary;
        }

        /// <summary>The value of a fact: a deserialized resolution object for a type key, else the string.</summary>
        private static object ToEntry(string key, string value)
        {
            // Only classes of this assembly whose namespace is exactly ESB.Extensions.Resolutions
            // are deserialized. A key such as 'ESB.Extensions.Resolutions.Go' becomes a Go object,
            // while a key such as 'BatchId' stays a string.
            Type type = typeof(ResolutionManager).Assembly.GetType(key, false);
            if (type == null || type.Namespace != ResolutionsNamespace || !type.IsClass)
                return value;

            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (StringReader reader = new StringReader(value))
                {
                    object result = serializer.Deserialize(reader);
                    if (result == null)
                        throw new InvalidOperationException("the XML holds no object");
                    return result;
                }
            }
            catch (InvalidOperationException e)
            {
                // XmlSerializer reports the parse error as its InnerException, so both messages
                // are joined. The null-result exception thrown above is caught and wrapped here as
                // well.
                string reason = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
                throw new InvalidOperationException("The value of the fact '" + key + "' is not a valid " + type.Name + " in XML ('" + Quote(value) + "'): " + reason, e);
            }
        }

        /// <summary>
        /// Splits the text after the moniker at each ';' that is outside XML markup: not inside a tag,
        /// processing instruction, comment or CDATA section, and at element depth 0.
        /// </summary>
        private static List<string> SplitFacts(string facts)
        {
            List<string> result = new List<string>();
            // depth counts the elements that are open. Only a ';' seen at depth 0 and outside
            // markup ends a fact.
            int depth = 0;
            int start = 0;
            int i = 0;
            while (i < facts.Length)
            {
                char c = facts[i];
                // A '<' that is not followed by a name start, '/', '?' or '!' is plain text, so
                // 'a<3;b' still splits into two facts.
                if (c == '<' && IsMarkupStart(facts, i))
                {
                    // SkipMarkup returns the index after the markup, so a ';' inside a tag or
                    // attribute never splits a fact.
                    i = SkipMarkup(facts, i, start, ref depth);
                    continue;
                }
                if (c == ';' && depth == 0)
                {
                    result.Add(facts.Substring(start, i - start));
                    start = i + 1;
                }
                i++;
            }
            // An element still open at the end throws. For example, 'k=<a>x;y' is not split at the
            // ';' and is rejected.
            if (depth > 0)
                throw new ArgumentException("The fact '" + Quote(facts.Substring(start).Trim()) + "' of the resolver has an XML element that is not closed.", "resolver");
            // The text after the last ';' is always added, even when it is empty, and Resolve
            // skips it when it is blank.
            result.Add(facts.Substring(start));
            return result;
        }

        private static bool IsMarkupStart(string text, int index)
        {
            // A '<' as the last character is plain text.
            if (index + 1 >= text.Length)
                return false;
            char next = text[index + 1];
            return char.IsLetter(next) || next == '_' || next == ':' || next == '/' || next == '?' || next == '!';
        }

        /// <summary>Skips the markup that starts at '&lt;' and returns the index just after it.</summary>
        private static int SkipMarkup(string text, int index, int factStart, ref int depth)
        {
            int end;
            // Comments, CDATA sections and processing instructions are skipped whole and leave
            // depth unchanged.
            if (string.CompareOrdinal(text, index, "<!--", 0, 4) == 0)
                end = EndOf(text, index + 4, "-->");
            else if (string.CompareOrdinal(text, index, "<![CDATA[", 0, 9) == 0)
                end = EndOf(text, index + 9, "]]>");
            else if (text[index + 1] == '?')
                end = EndOf(text, index + 2, "?>");
            else
            {
                end = EndOfTag(text, index + 1);
                if (end >= 0)
                {
                    // An end tag lowers depth. An end tag with no open element, as in 'k=</a>',
                    // throws.
                    if (text[index + 1] == '/')
                    {
                        depth--;
                        if (depth < 0)
                            throw new ArgumentException("The fact '" + Quote(text.Substring(factStart).Trim()) + "' of the resolver has an XML end tag without a start tag.", "resolver");
                    }
                    else if (text[index + 1] != '!' && text[end - 2] != '/')
                    {
                        // Declarations such as '<!DOCTYPE ...>' and self-closing tags such as
                        // '<a/>' do not raise depth; for '<a/>', end - 2 is the '/'.
                        depth++;
                    }
                }
            }
            // end is -1 when no terminator or closing '>' is found, whatever the kind of markup.
            if (end < 0)
                throw new ArgumentException("The XML markup '" + Quote(text.Substring(index)) + "' in the resolver is not closed.", "resolver");
            return end;
        }

        /// <summary>The index just after the first occurrence of a terminator, or -1.</summary>
        private static int EndOf(string text, int from, string terminator)
        {
            int at = text.IndexOf(terminator, from, StringComparison.Ordinal);
            return at < 0 ? -1 : at + terminator.Length;
        }

        /// <summary>The index just after the '&gt;' that closes a tag, skipping quoted attribute values; or -1.</summary>
        private static int EndOfTag(string text, int from)
        {
            // quote holds the open quote character, or '\0' outside quotes. A '>' inside a quoted
            // value does not end the tag, so '<a b="x>y">' ends after its last '>'.
            char quote = '\0';
            for (int i = from; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '>')
                {
                    return i + 1;
                }
            }
            return -1;
        }

        private static string Quote(string text)
        {
            // With QuoteLength 60, a text of 75 characters becomes its first 60 characters
            // followed by '...'.
            return text.Length <= QuoteLength ? text : text.Substring(0, QuoteLength) + "...";
        }
    }
}
